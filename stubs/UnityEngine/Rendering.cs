// A stand-in for the Unity engine: renderers, materials, lights, cameras, meshes, textures,
// particles and animation, kept as plain state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public class Shader {
		public string name { get; private set; }
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }

		// A material here holds one property, its colour.
		public bool HasProperty(string propertyName) { return propertyName == "_Color"; }
	}

	public class Renderer : Component {
		Material own;
		public bool enabled = true;
		public Material material {
			get { return own ?? (own = new Material(Shader.Find("Diffuse"))); }
			set { own = value; }
		}
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Light : Behaviour {
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Camera : Behaviour {
		// The camera on the object tagged MainCamera.
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public static Camera mainCamera { get { return main; } }
	}

	public enum WrapMode { Default, Loop }

	public class Animation : Behaviour {
		public WrapMode wrapMode;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public struct Particle {
		public float energy;
	}

	// Each Emit, and each frame that emit is on, makes one particle with an energy of 1; energy
	// runs down with time and a particle with none left is gone.
	public class ParticleEmitter : Component {
		List<Particle> live = new List<Particle>();
		public bool emit = true;
		public Particle[] particles {
			get { return live.ToArray(); }
			set { live = new List<Particle>(value); live.RemoveAll(p => p.energy <= 0); }
		}
		public void Emit() { live.Add(new Particle { energy = 1 }); }

		internal void Advance(float dt) {
			for (int i = 0; i < live.Count; i++) live[i] = new Particle { energy = live[i].energy - dt };
			live.RemoveAll(p => p.energy <= 0);
			if (emit) Emit();
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() {
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component {
		Mesh own;
		public Mesh mesh { get { return own ?? (own = new Mesh()); } }
	}

	public class Texture : Object {
	}

	// A blank placeholder: there is no art here.
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}
}
