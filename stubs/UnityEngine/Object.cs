// A stand-in for the Unity engine: objects, game objects, components and behaviours. The scene they
// live in, and the frame loop that calls the behaviours, are the Engine's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		// Destroy marks an object; the Engine takes it out of the scene at the end of the frame.
		internal bool destroyed;
		internal bool gone;

		/// <summary>
		/// A component keeps a name of its own, null unless set, unlike Unity, where a component's
		/// name reads and writes its GameObject's name.
		/// </summary>
		public string name { get; set; }

		internal virtual bool isGone { get { return gone; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isGone; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) {
			if (IsNull(obj) || obj.destroyed) return;
			obj.destroyed = true;
			Engine.doomed.Add(obj);
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		// An array of the asked type, so that it casts back to that type's array.
		public static Object[] FindObjectsOfType(Type type) {
			// Only components are searched, so asking for typeof(GameObject) finds none here,
			// unlike Unity, which returns the active GameObjects.
			List<Component> found = new List<Component>();
			foreach (GameObject go in Engine.Scene())
				foreach (Component c in go.components)
					if (!c.gone && type.IsInstanceOfType(c)) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		// Copies the object with all its components and their fields, into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component c in source.components) {
				Component made = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
				// Every instance field, private ones included, is copied as it stands, unlike
				// Unity, which copies serialized fields and points references into the source
				// object at the copy's own parts. Here a field naming one of the source's
				// components still names the source's.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(made, f.GetValue(c));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
		}
	}

	public enum PrimitiveType { Sphere }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			// No Awake or OnEnable runs when a component is added, unlike Unity, which calls Awake
			// at once. The first call a behaviour gets is Start, in the Engine's next frame.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (!c.gone && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			go.AddComponent<SphereCollider>();
			return go;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Scene().FindAll(go => go.tag == tag).ToArray();
		}

		// Calls the method of that name on every MonoBehaviour of the object, whatever its access.
		public void SendMessage(string methodName, object value) {
			// A name that no behaviour has is passed over in silence, unlike Unity, whose default
			// options log an error that the message had no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.gone) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		internal override bool isGone { get { return gone || gameObject.gone; } }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		// There is no hierarchy here, so an object's own components are all that it holds.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in gameObject.components)
				if (!c.gone && c is T) found.Add((T)c);
			return found.ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the coroutine to its first yield at once; the Engine resumes it in later frames.
		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		Quaternion turn = Quaternion.identity;

		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get { return turn; } set { turn = value.normalized; } }
		public Vector3 eulerAngles {
			get { return turn.eulerAngles; }
			set { turn = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return turn * Vector3.forward; } }
		public Vector3 right { get { return turn * Vector3.right; } }
		public Vector3 up { get { return turn * Vector3.up; } }

		// Rotate and Translate work in the object's own space.
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			turn = (turn * Quaternion.Euler(xAngle, yAngle, zAngle)).normalized;
		}
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Translate(Vector3 translation) { position += turn * translation; }

		public Vector3 TransformDirection(Vector3 direction) { return turn * direction; }
		public Vector3 TransformDirection(float x, float y, float z) { return turn * new Vector3(x, y, z); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 1e-5f) turn = Quaternion.LookRotation(direction, Vector3.up);
		}
	}
}
