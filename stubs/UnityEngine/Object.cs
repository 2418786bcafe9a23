// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour: only what the scripts and host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int lastId;
		int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		// A destroyed object equals null and is false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object CloneRaw() {
			Object copy = (Object)MemberwiseClone();
			copy.id = ++lastId;
			return copy;
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj) { Engine.Root(obj).kept = true; }
		public static Object Instantiate(Object original) { return Engine.Copy(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy(original, position, rotation); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab, kept;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Turning an object off here only clears the flag, whereas Unity would also call OnDisable
		/// on its enabled scripts.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) Engine.Activated(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		// Calls the method on every script of the object, enabled or not, as Unity does.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) Engine.Call(mb, methodName, value);
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy && !go.destroyed);
		}

		/// <summary>
		/// Every primitive gets a BoxCollider and a plain Renderer, whereas Unity adds a
		/// MeshFilter, a MeshRenderer and a collider shaped to the primitive.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<BoxCollider>();
			go.AddComponent<Renderer>();
			return go;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Behaviour : Component {
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		// Runs the routine to its first yield now; the engine resumes it once a frame after Update.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal float resumeTime;

		internal void Step() {
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				Engine.Print(e);
				done = true;
			}
			if (done) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeFrame = Time.frameCount + 1;
			resumeTime = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	/// <summary>
	/// The type is ignored, so adding a script adds none of the components it requires, as Unity
	/// would.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
