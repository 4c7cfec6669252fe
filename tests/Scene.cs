// The objects that many tests need, built as a level's scene would hold them, and frames in real time.
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene {
	public static GameObject Make(string name, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

	public static AudioClip Clip(string name) { return new AudioClip(name, 1); }

	// The main camera, with the trainer's voice on it.
	public static TrainerSounds MainCamera() {
		GameObject camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera.AddComponent<TrainerSounds>();
	}

	// A player standing on a wide ground at (x, 1, z), with its health.
	public static MainCharacterController Player(float x = 0, float z = 0) {
		GameObject ground = Make("Ground");
		ground.AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.transform.localScale = new Vector3(1000, 1, 1000);
		GameObject player = Make("Player", "Player");
		player.transform.position = new Vector3(x, 1, z);
		player.AddComponent<Renderer>();
		player.AddComponent<CharacterController>();
		Make("Health").AddComponent<HealthGUI>();
		MainCharacterController controller = player.AddComponent<MainCharacterController>();
		controller.clips = new AudioClip[0];
		return controller;
	}

	public static bool Drew(string text) { return Engine.drawn.Any(d => d.text == text); }
	public static bool Heard(AudioClip clip) { return Engine.heard.Any(h => h.clip == clip); }

	// Frames as long as real time goes on, each as long as the real time it took.
	public static void RealTime(float seconds) {
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (clock.Elapsed.TotalSeconds < seconds) {
			Thread.Sleep(5);
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
			last = now;
		}
	}
}
