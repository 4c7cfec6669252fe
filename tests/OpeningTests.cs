/*
 * Checks the timed scenes that open and close the game. Two splash screens each load the next
 * level after waitTime. The credits camera turns and then loads the start menu, and escape with
 * the mouse script leaves the credits.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class OpeningTests {
	public OpeningTests() { Engine.Reset(); }

	[Fact]
	public void SplashScreensLoadTheNextLevelOnceTheirTimeHasPassed() {
		SplashScreen1 first = Scene.Make("Splash").AddComponent<SplashScreen1>();
		first.waitTime = 0.3f;
		Engine.Frame(0.02f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		// The wait runs on real time. A 0.02 s frame alone loads nothing, but the same frame after
		// sleeping 300 ms passes the 0.3 s wait.
		Thread.Sleep(300);
		Engine.Frame(0.02f);
		Assert.Equal("FENVIVIKSplash", Application.loadedLevelName);

		Object.Destroy(first.gameObject);
		SplashScreen2 second = Scene.Make("Splash").AddComponent<SplashScreen2>();
		second.waitTime = 0.3f;
		Engine.Frame(0.02f);
		// Until its own wait passes, the second screen leaves the first one's level loaded.
		Assert.Equal("FENVIVIKSplash", Application.loadedLevelName);
		Thread.Sleep(300);
		Engine.Frame(0.02f);
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsWaitPitchDownThenRollThreeTimesAndLoadTheStartMenu() {
		creditsCameraManager credits = Scene.Make("Camera").AddComponent<creditsCameraManager>();
		credits.waitTime = 0.2f;
		credits.speedMultiplier = 90;
		// Scene.RealTime feeds frames as long as the real time between them. At 0.15 s the 0.2 s
		// wait has not ended, so the camera still faces forward.
		Scene.RealTime(0.15f);
		Assert.Equal(0, Vector3.Angle(credits.transform.forward, Vector3.forward), 1.0);

		// By 1.15 s it has pitched down to face straight down, and no level is loaded yet.
		Scene.RealTime(1.15f);
		Assert.Equal(0, Vector3.Angle(credits.transform.forward, -Vector3.up), 6.0);
		Assert.Equal(string.Empty, Application.loadedLevelName);

		// After the rolls the start menu is loaded, and the camera still faces down.
		Scene.RealTime(4.2f);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.Equal(0, Vector3.Angle(credits.transform.forward, -Vector3.up), 6.0);
		// Three rolls of 89.25, 89.5 and 89.5 degrees about the view axis.
		Assert.Equal(360 - 268.25f, Vector3.Angle(credits.transform.up, Vector3.forward), 12.0);
	}

	[Fact]
	public void EscapeLeavesTheCreditsAtOnceAndTheMouseScriptHidesTheCursor() {
		Scene.Make("Camera").AddComponent<creditsCameraManager>().waitTime = 10;
		Scene.Make("Mouse").AddComponent<MouseScript>();
		Engine.Press("escape");
		Engine.Frame(0.02f);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.False(Screen.showCursor);
	}
}
