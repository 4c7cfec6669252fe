/*
 * Drives the level select and game over menus by clicking buttons by their labels, then reads
 * which level loaded and whether the cursor shows.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	public MenuTests() { Engine.Reset(); }

	/// <summary>
	/// Clicks the labelled button, then runs one frame so the menu's GUI code acts on the click.
	/// </summary>
	static void Click(string text) {
		Engine.Click(text);
		Engine.Frame(0.02f);
	}

	[Fact]
	public void LevelSelectButtonsLoadTheirLevelsAndHideTheCursor() {
		Scene.Make("Menu").AddComponent<LevelSelect>().gSkin = new GUISkin();
		string[,] buttons = {
			{ "TutorialStage", "TutorialStage" }, { "Manhattan", "ManhattanStage-Level1" },
			{ "Hitler's Mansion (Outside)", "HitlersHouse" }, { "Hitler's Mansion (Inside)", "HitlerStage" },
			{ "Hitler Boss", "HitlerBossStage" } };
		for (int i = 0; i < buttons.GetLength(0); i++) {
			// The cursor is shown before each click, so seeing it hidden afterwards proves the
			// button hid it.
			Screen.showCursor = true;
			Click(buttons[i, 0]);
			Assert.Equal(buttons[i, 1], Application.loadedLevelName);
			Assert.False(Screen.showCursor);
		}
		// Back loads the start menu and leaves the cursor shown.
		Screen.showCursor = true;
		Click("Back");
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.True(Screen.showCursor);
	}

	[Fact]
	public void LevelSelectLogsAMissingSkinOnlyWhenThereIsNone() {
		LevelSelect menu = Scene.Make("Menu").AddComponent<LevelSelect>();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured so the log can be read; the finally block puts the old writer
		// back even when an assertion fails.
		Console.SetOut(log);
		try {
			Engine.Frame(0.02f);
			Assert.Contains("GUI Skin object missing", log.ToString());
			menu.gSkin = new GUISkin();
			// Clearing the buffer leaves only the next frame's output, which must be empty once a
			// skin is set.
			log.GetStringBuilder().Clear();
			Engine.Frame(0.02f);
			Assert.Equal(string.Empty, log.ToString());
		} finally {
			Console.SetOut(console);
		}
	}

	[Fact]
	public void GameOverDrawsItsTitleAndItsButtonsLoadTheMenus() {
		Scene.Make("GameOver").AddComponent<GameOverScript>();
		Engine.Frame(0.02f);
		Assert.True(Scene.Drew("GAMEOVER :("));
		// Drawing the screen loads no level; only the clicks do.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Click("LevelSelect");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Click("Main Menu");
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}
}
