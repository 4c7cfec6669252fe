// A stand-in for the Unity engine: the engine's own part, which Unity does around the scripts
// (the scene, the frame loop, messages, input the host gives, the GUI button it clicks, what OnGUI
// drew, what was heard), and the static services the scripts call: Time, Input, Application,
// Screen, Debug and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public struct Drawn {
			public string kind, text;
			public Rect rect;
			public Texture image;
		}
		public struct Heard {
			public AudioClip clip;
			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly Dictionary<IEnumerator, float> waking = new Dictionary<IEnumerator, float>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>(), pressed = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>(), current = new HashSet<string>();
		static string clicking, clicked;
		static double clock;

		// What OnGUI drew in the last frame, and every clip played with PlayOneShot or PlayClipAtPoint.
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static readonly List<Heard> heard = new List<Heard>();

		// An empty scene at time 0, with nothing held and no level loaded.
		public static void Reset() {
			objects.Clear(); doomed.Clear(); started.Clear(); routines.Clear(); waking.Clear();
			axes.Clear(); held.Clear(); wasHeld.Clear(); pressed.Clear(); down.Clear(); up.Clear(); current.Clear();
			drawn.Clear(); heard.Clear();
			clicking = clicked = null;
			Physics.Clear();
			Time.time = Time.deltaTime = 0;
			clock = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = string.Empty;
			Screen.width = 1024;
			Screen.height = 768;
			Screen.showCursor = true;
			GUI.skin = null;
		}

		// Takes the object out of the scene, as a prefab that only Instantiate brings in.
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			return go;
		}

		// Input for the next frame: a key ("escape", "p", "left"), a button ("Jump") or a mouse
		// button ("mouse 0") is held until released; a press holds it for one frame.
		public static void Hold(string input) { held.Add(input); }
		public static void Release(string input) { held.Remove(input); }
		public static void Press(string input) { pressed.Add(input); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		// The GUI button with this text is clicked in the next frame.
		public static void Click(string text) { clicking = text; }

		// One frame of dt seconds, in Unity's order.
		public static void Frame(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			ReadInput();
			clicked = clicking;
			clicking = null;

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in Scene())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.gone) behaviours.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in behaviours)
				if (started.Add(b)) Call(b, "Start", null);
			foreach (MonoBehaviour b in behaviours) Call(b, "Update", null);
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in routines.ToArray()) {
				float wake;
				// A wait that ends within float rounding of this frame's time ends in this frame.
				if (waking.TryGetValue(routine.Value, out wake) && Time.time + 1e-5f < wake) continue;
				routines.Remove(routine);
				waking.Remove(routine.Value);
				if (!routine.Key.isGone) Resume(routine.Key, routine.Value);
			}
			Physics.Step();
			foreach (MonoBehaviour b in behaviours) Call(b, "LateUpdate", null);
			drawn.Clear();
			foreach (MonoBehaviour b in behaviours) Call(b, "OnGUI", null);
			clicked = null;

			// Sound goes on in real time, whatever the time scale; particles follow the game's time.
			foreach (GameObject go in Scene()) {
				foreach (AudioSource source in go.transform.GetComponentsInChildren<AudioSource>()) source.Advance(dt);
				foreach (ParticleEmitter emitter in go.transform.GetComponentsInChildren<ParticleEmitter>()) emitter.Advance(Time.deltaTime);
			}
			foreach (Object o in doomed.ToArray()) {
				o.gone = true;
				if (o is GameObject) objects.Remove((GameObject)o);
				else ((Component)o).gameObject.components.Remove((Component)o);
			}
			doomed.Clear();
		}

		// As many frames of dt seconds as make up the time.
		public static void Run(float seconds, float dt = 0.02f) {
			for (int frames = (int)Math.Round(seconds / dt); frames > 0; frames--) Frame(dt);
		}

		internal static List<GameObject> Scene() { return objects.FindAll(go => !go.gone); }

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); return; }
			if (!more) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			if (wait != null) waking[routine] = Time.time + wait.seconds;
			routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
		}

		// Calls a method by name, whatever its access, and logs what it throws, as Unity does.
		internal static void Call(Component target, string methodName, object value) {
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != methodName || m.GetParameters().Length > 1) continue;
					try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value }); }
					catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
					return;
				}
			}
		}

		static void ReadInput() {
			current.Clear(); down.Clear(); up.Clear();
			current.UnionWith(held);
			current.UnionWith(pressed);
			foreach (string input in current) if (!wasHeld.Contains(input) || pressed.Contains(input)) down.Add(input);
			foreach (string input in wasHeld) if (!current.Contains(input)) up.Add(input);
			wasHeld.Clear();
			wasHeld.UnionWith(current);
			pressed.Clear();
		}

		internal static bool IsDown(string input) { return down.Contains(input); }
		internal static bool IsUp(string input) { return up.Contains(input); }
		internal static bool IsHeld(string input) { return current.Contains(input); }
		internal static float Axis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0; }
		internal static bool Clicked(string text) { return text == clicked; }
		internal static void Draw(string kind, Rect rect, string text, Texture image) {
			drawn.Add(new Drawn { kind = kind, rect = rect, text = text, image = image });
		}
		internal static void Hear(AudioClip clip) { heard.Add(new Heard { clip = clip, time = Time.time }); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }
	}

	public enum KeyCode { Return, Escape, P, A, S, D, W, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input {
		static string Name(KeyCode key) {
			string name = key.ToString().ToLower();
			return name.EndsWith("arrow") ? name.Substring(0, name.Length - 5) : name;
		}

		public static bool GetKeyDown(string name) { return Engine.IsDown(name); }
		public static bool GetKeyDown(KeyCode key) { return Engine.IsDown(Name(key)); }
		public static bool GetKey(KeyCode key) { return Engine.IsHeld(Name(key)); }
		public static bool GetButton(string buttonName) { return Engine.IsHeld(buttonName); }
		public static bool GetButtonDown(string buttonName) { return Engine.IsDown(buttonName); }
		public static bool GetMouseButtonDown(int button) { return Engine.IsDown("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return Engine.IsUp("mouse " + button); }
		public static float GetAxis(string axisName) { return Engine.Axis(axisName); }
	}

	// No scene is loaded: scenes aren't code. Loading a level only names it.
	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	public static class Screen {
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool showCursor { get; set; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		// Lines are drawn only in Unity's editor.
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	// This build ships no assets, so every load finds nothing, as Unity answers for a missing one.
	public static class Resources {
		public static Object Load(string path) { return null; }
	}
}
