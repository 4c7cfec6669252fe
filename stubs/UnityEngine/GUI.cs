// A stand-in for the Unity engine: the immediate-mode GUI. Each call is recorded in Engine.drawn;
// a button is true in the frame that the host clicks its text.
namespace UnityEngine {

	public class GUISkin : Object {
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public static class GUI {
		public static GUISkin skin { get; set; }

		public static void Label(Rect position, string text) { Engine.Draw("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("Label", position, text, null); }
		public static void Label(Rect position, Texture image) { Engine.Draw("Label", position, null, image); }
		public static void Box(Rect position, string text, GUIStyle style) { Engine.Draw("Box", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("DrawTexture", position, null, image); }

		public static bool Button(Rect position, string text) {
			Engine.Draw("Button", position, text, null);
			return Engine.Clicked(text);
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
	}
}
