// The start: the host's part for the game's opening, as Unity would load it. Each splash screen
// is a GameObject with its script; frames run until the next level loads, and each level is printed.
using System;
using System.Threading;
using UnityEngine;

static class Program {
	static void Main() {
		Engine.Reset();
		SplashScreen1 first = new GameObject("Splash").AddComponent<SplashScreen1>();
		first.waitTime = 1;
		Play(first);
		SplashScreen2 second = new GameObject("Splash").AddComponent<SplashScreen2>();
		second.waitTime = 1;
		Play(second);
	}

	static void Play(MonoBehaviour splash) {
		string level = Application.loadedLevelName;
		while (Application.loadedLevelName == level) {
			Thread.Sleep(20);
			Engine.Frame(0.02f);
		}
		Console.WriteLine(Application.loadedLevelName);
		// Loading a level takes the old scene's objects away.
		UnityEngine.Object.Destroy(splash.gameObject);
	}
}
