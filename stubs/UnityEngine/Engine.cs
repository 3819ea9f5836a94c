// Stand-in for the Unity engine, which no registry serves: the scene, its objects and their components,
// with only the members that src/Scripts call. No rendering, no physics, no sound output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Removes the object from the scene at once, unlike Unity, which destroys it after the
		/// frame's updates. A component given here is not removed.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject.scene.Remove (obj as GameObject);
		}
	}

	public class GameObject : Object {
		// the loaded scene's objects
		public static List<GameObject> scene = new List<GameObject> ();

		public string tag;
		public bool activeSelf = true;
		public List<Component> components = new List<Component> ();
		public Transform transform = new Transform ();

		public GameObject () {
			Add (transform);
			scene.Add (this);
		}

		public Component AddComponent (string className) {
			System.Type type = System.AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => a.GetTypes ())
				.First (t => t.Name == className && t.IsSubclassOf (typeof (Component)));
			return Add (System.Activator.CreateInstance (type) as Component);
		}

		Component Add (Component component) {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.FirstOrDefault (o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;

		// x and y turns are frozen for every sprite here: only the angle about z is kept
		public void Rotate (Vector3 eulers) {
			eulerAngles.z += eulers.z;
		}
	}

	public class Camera : Component {
		public Color backgroundColor;

		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> (); } }

		// orthographic, one to one: a screen point is the world point with the same x and y
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public class AudioSource : Component {
		// the sources played in this frame
		public static List<AudioSource> played = new List<AudioSource> ();

		public float pitch = 1;
		public bool mute;
		public AudioClip clip;

		public void Play () {
			played.Add (this);
		}
	}

	public class AudioClip : Object {}

	public class Sprite : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	[System.Flags]
	public enum RigidbodyConstraints { FreezePositionZ = 1, FreezeRotationX = 2, FreezeRotationY = 4 }

	public class BoxCollider : Component {}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
