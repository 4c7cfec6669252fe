/*
 * Tests the health counter and the HUD bar drawn from it. The constructor resets the engine,
 * builds a player with its HealthGUI through Scene.Player, runs one frame and then looks the
 * HealthGUI up, so each test starts from a fresh scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests {
	readonly HealthGUI health;

	public HealthTests() {
		Engine.Reset();
		Scene.Player();
		Engine.Frame(0.02f);
		health = (HealthGUI)Object.FindObjectOfType(typeof(HealthGUI));
	}

	[Fact]
	public void DamageTakesAPointOnlyWhileThePlayerIsVulnerableAndAtZeroTheGameIsOver() {
		// The second hit lands while the first one's safe time still runs, so only one point is
		// lost and health goes from 5 to 4.
		health.ApplyDamage();
		health.ApplyDamage();
		Assert.Equal(4, health.health);
		// Each pass first waits 2.1 s, past the safe time after a hit, so every hit counts; at
		// lost = 5 health reaches 0, GameOver loads and the cursor shows.
		for (int lost = 2; lost <= 5; lost++) {
			Engine.Run(2.1f);
			health.ApplyDamage();
			Assert.Equal(5 - lost, health.health);
			Assert.Equal(lost == 5 ? "GameOver" : string.Empty, Application.loadedLevelName);
		}
		Assert.True(Screen.showCursor);
	}

	[Fact]
	public void TheHudDrawsThePortraitAndABarAsWideAndColouredAsTheHealth() {
		HUDController hud = Scene.Make("HUD").AddComponent<HUDController>();
		hud.portrait = new Texture2D(1, 1);
		hud.emptyHealthBar = new Texture2D(1, 1);
		hud.healthBar = new Texture2D(1, 1);
		hud.midHealthBar = new Texture2D(1, 1);
		hud.lowHealthBar = new Texture2D(1, 1);
		health.maxHealth = 10;
		// With maxHealth 10 the bar is 20 px per point. Health 6 and above uses the full texture,
		// 5 and 3 the middle one, and 2 the low one.
		int[] healths = { 10, 6, 5, 3, 2 };
		Texture2D[] bars = { hud.healthBar, hud.healthBar, hud.midHealthBar, hud.midHealthBar, hud.lowHealthBar };
		for (int i = 0; i < healths.Length; i++) {
			health.health = healths[i];
			Engine.Frame(0.02f);
			Assert.Same(hud.portrait, Engine.drawn[0].image);
			Assert.Same(hud.emptyHealthBar, Engine.drawn[1].image);
			Assert.Equal(200, Engine.drawn[1].rect.width);
			Assert.Same(bars[i], Engine.drawn[2].image);
			Assert.Equal(20 * healths[i], Engine.drawn[2].rect.width);
		}
	}
}
