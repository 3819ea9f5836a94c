// Stand-in for the Unity player: its loop, run one frame at a time by the host, which builds the scenes
// and holds the mouse; with the static classes and value types that src/Scripts call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Player {
		public static System.Action<string> buildScene;
		public static bool mouseHeld;
		static bool _wasHeld;
		static GameObject[] _pressed = {};

		public static void Load (string name) {
			Application.levelToLoad = null;
			GameObject.scene.Clear ();
			buildScene (name);
		}

		public static void Frame () {
			AudioSource.played.Clear ();
			Input.down = mouseHeld && !_wasHeld;
			Send ("Start", GameObject.scene, false);
			if (Input.down) {
				Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				_pressed = GameObject.scene.Where (o => o.GetComponent<BoxCollider> () != null
					&& Mathf.Abs (point.x - o.transform.position.x) <= o.transform.localScale.x / 2
					&& Mathf.Abs (point.y - o.transform.position.y) <= o.transform.localScale.y / 2)
					.OrderBy (o => o.transform.position.z).Take (1).ToArray ();
				Send ("OnMouseDown", _pressed);
			}
			if (_wasHeld && !mouseHeld)
				Send ("OnMouseUp", _pressed);
			_wasHeld = mouseHeld;
			Send ("Update", GameObject.scene);
			if (Application.levelToLoad != null)
				Load (Application.levelToLoad);
		}

		// Unity calls these private methods by name, on the scripts of active objects of the scene
		static void Send (string message, IEnumerable<GameObject> objects, bool started = true) {
			foreach (GameObject o in objects.ToArray ())
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (m.started == started && o.activeSelf && GameObject.scene.Contains (o)) {
						m.started = true;
						MethodInfo method = m.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (method != null)
							method.Invoke (m, null);
					}
		}
	}

	public static class Application {
		internal static string levelToLoad;

		// the scene is replaced at the end of the frame
		public static void LoadLevel (string name) {
			levelToLoad = name;
		}

		// the renderer is not rebuilt: the shot is a blank placeholder file
		public static void CaptureScreenshot (string filename) {
			System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (System.IO.Path.GetFullPath (filename)));
			System.IO.File.WriteAllBytes (filename, new byte[0]);
			System.Console.WriteLine ("screenshot " + filename);
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down;

		// true only in the frame in which the button goes down
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && down;
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame is 0.02 seconds here, while Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine ("log " + message);
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return System.Math.Abs (f);
		}
	}

	public static class Random {
		/// <summary>
		/// A fixed seed repeats the same draws on every run. Unity seeds differently at each start.
		/// </summary>
		static System.Random _random = new System.Random (0);

		public static int Range (int min, int max) {
			return _random.Next (min, max);
		}

		// max inclusive
		public static float Range (float min, float max) {
			return min + (max - min) * (float)(_random.Next (int.MaxValue) / (double)(int.MaxValue - 1));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static Vector3 operator * (Vector3 v, float d) {
			return new Vector3 (v.x * d, v.y * d, v.z * d);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0, 1); } }

		public static bool operator == (Color c, Color d) {
			return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a;
		}

		public static bool operator != (Color c, Color d) {
			return !(c == d);
		}

		public static Color Lerp (Color c, Color d, float t) {
			t = System.Math.Clamp (t, 0, 1);
			return new Color (c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
		}
	}
}
