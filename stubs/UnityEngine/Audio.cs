// A stand-in for the Unity engine: audio as state. A source plays its clip for the clip's length
// (or loops); one-shots and clips played at a point are told to the Engine, where the host hears them.
namespace UnityEngine {

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object {
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		bool playing, paused;
		public AudioClip clip;
		public bool loop;
		float loudness = 1;
		public float volume { get { return loudness; } set { loudness = System.Math.Max(0, System.Math.Min(1, value)); } }
		public float time;
		public float dopplerLevel = 1;
		public float maxDistance = 500;
		public AudioRolloffMode rolloffMode;

		public bool isPlaying { get { return playing; } }

		// Play after Pause resumes; otherwise it starts the clip over.
		public void Play() {
			if (!paused) time = 0;
			paused = false;
			playing = clip != null;
		}
		public void Pause() {
			paused = playing;
			playing = false;
		}
		public void Stop() {
			playing = paused = false;
			time = 0;
		}

		public void PlayOneShot(AudioClip clip) { Engine.Hear(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Hear(clip); }

		internal void Advance(float dt) {
			if (!playing) return;
			time += dt;
			if (time < clip.length) return;
			if (loop) time %= clip.length;
			else Stop();
		}
	}
}
