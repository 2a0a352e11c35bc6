// Stand-in for the Unity engine's value types, immediate-mode GUI, UI components, scene manager and ad
// service. GUI records what is drawn in the current frame; no renderer draws it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => string.Format ("({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		// Degrees, turned about z, then x, then y, as the engine orders them.
		public static Quaternion Euler (float x, float y, float z){
			Func<float, double> half = a => a * Math.PI / 360;
			return new Quaternion (0, (float)Math.Sin (half (y)), 0, (float)Math.Cos (half (y)))
				* new Quaternion ((float)Math.Sin (half (x)), 0, 0, (float)Math.Cos (half (x)))
				* new Quaternion (0, 0, (float)Math.Sin (half (z)), (float)Math.Cos (half (z)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t){
			t = Math.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos (Math.Min (1, Math.Abs (dot)));
			double sin = Math.Sin (angle);
			float wa = sin < 1e-6 ? 1 - t : (float)(Math.Sin ((1 - t) * angle) / sin);
			float wb = sign * (sin < 1e-6 ? t : (float)(Math.Sin (t * angle) / sin));
			return new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Only UpperLeft exists here, whereas Unity's TextAnchor has nine anchors.
	/// </summary>
	public enum TextAnchor { UpperLeft }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI {
		public static readonly List<(Rect rect, string text)> drawn = new List<(Rect, string)> ();

		/// <summary>
		/// Unity draws the label with the given style; this stub ignores the style and only appends
		/// the rect and text to drawn.
		/// </summary>
		public static void Label (Rect position, string text, GUIStyle style = null) => drawn.Add ((position, text));
	}

	public static class GUILayout {
		/// <summary>
		/// Unity places the box by automatic layout; here it is recorded with a default Rect.
		/// </summary>
		public static void Box (string text) => GUI.drawn.Add ((new Rect (), text));
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Scene GetActiveScene () => new Scene { name = Engine.sceneName };
		public static void LoadScene (string sceneName) => Engine.Load (sceneName);
	}
}

namespace UnityEngine.Advertisements {
	// The ad service: an ad is always ready, and showing one only logs it.
	public static class Advertisement {
		public static bool IsReady () => true;
		public static void Show () => Debug.Log ("Advertisement shown");
	}
}
