/*
 * Checks the pause menu. Escape stops time, the music and its clock, shows the cursor and shows a
 * mission text that depends on the loaded level. The menu buttons resume, restart, exit or quit.
 * Each test starts with a playing music source, a door source that is not playing and an
 * objectives counter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseMenuTests {
	readonly AudioSource music, finished;

	public PauseMenuTests() {
		Engine.Reset();
		Scene.Make("Pause").AddComponent<PauseMenu>();
		Scene.Make("Objectives").AddComponent<ManhattanObjectives>();
		music = Scene.Make("Music").AddComponent<AudioSource>();
		music.clip = new AudioClip("music", 10);
		music.Play();
		finished = Scene.Make("Door").AddComponent<AudioSource>();
		Engine.Run(0.1f);
	}

	static void Escape() {
		Engine.Press("escape");
		Engine.Frame(0.02f);
	}

	/// <summary>
	/// Returns the first drawn text that starts with Mission. First throws when none was drawn, so
	/// the call also asserts that the menu is showing.
	/// </summary>
	static string Mission() { return Engine.drawn.First(d => d.text != null && d.text.StartsWith("Mission")).text; }

	[Fact]
	public void EscapePausesEverythingShowsTheMissionAndEscapeResumes() {
		Application.LoadLevel("TutorialStage");
		Escape();
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);
		Assert.True(Screen.showCursor);
		Assert.Contains("training", Mission());
		// While paused, the music's play position does not move even as frames pass.
		float time = music.time;
		Engine.Run(0.1f);
		Assert.Equal(time, music.time);

		Escape();
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
		// Resuming restarts only the paused music; the door source, which never played, stays
		// silent.
		Assert.False(finished.isPlaying);
		Assert.False(Screen.showCursor);
		Assert.DoesNotContain(Engine.drawn, d => d.text == "Resume");
	}

	[Fact]
	public void TheMissionCountsTheNotesWhereTheLevelHasThem() {
		ManhattanObjectives notes = (ManhattanObjectives)Object.FindObjectOfType(typeof(ManhattanObjectives));
		notes.notesCollected = 3;
		Application.LoadLevel("ManhattanStage-Level1");
		Escape();
		Assert.Contains("Oppenheimer", Mission());
		Assert.Contains("3 of 5 collected", Mission());
		Application.LoadLevel("HitlersHouse");
		// The menu stays open across a level load, so a single frame redraws the mission for the
		// new level.
		Engine.Frame(0.02f);
		Assert.Contains("keys", Mission());
		Assert.Contains("3 of 5 collected", Mission());
		Application.LoadLevel("HitlerStage");
		Engine.Frame(0.02f);
		Assert.Contains("3 of 5 duckies collected", Mission());
		notes.notesCollected = 0;
		Engine.Frame(0.02f);
		// With zero notes collected, the HitlerStage text leaves out its count.
		Assert.Equal("Mission:\nYou must find and stop Hitler at all cost!", Mission());
	}

	[Fact]
	public void TheMenuButtonsResumeRestartExitAndQuit() {
		Application.LoadLevel("HitlersHouse");
		Escape();
		Engine.Click("Resume");
		Engine.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.False(Screen.showCursor);

		Escape();
		Engine.Click("Restart Level");
		Engine.Frame(0.02f);
		Assert.Equal("HitlersHouse", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);

		// The first two levels exit to HomeBase and the three Hitler levels exit to HomeBase2;
		// every exit also sets the time scale back to 1.
		string[,] exits = { { "TutorialStage", "HomeBase" }, { "ManhattanStage-Level1", "HomeBase" },
			{ "HitlersHouse", "HomeBase2" }, { "HitlerStage", "HomeBase2" }, { "HitlerStage-2ndFloor", "HomeBase2" } };
		for (int i = 0; i < exits.GetLength(0); i++) {
			Application.LoadLevel(exits[i, 0]);
			Escape();
			Engine.Click("Exit Level");
			Engine.Frame(0.02f);
			Assert.Equal(exits[i, 1], Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}

		Escape();
		Engine.Click("Quit");
		Engine.Frame(0.02f);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		// Quit loads the start menu with the cursor shown and time running.
		Assert.True(Screen.showCursor);
		Assert.Equal(1, Time.timeScale);
	}
}
