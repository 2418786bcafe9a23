// Stand-in for Unity's player loop, Time, Application, Resources and Debug: builds scenes through the host's builders and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 1/30 s of game time. In Unity, deltaTime follows the measured
		/// frame time and realtimeSinceStartup is read from the clock; here realtimeSinceStartup
		/// only advances by this step at the end of each frame.
		/// </summary>
		public const float frame = 1f / 30;
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return frame * timeScale; } }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		// A folder under the user's home, as a player's is; FLIGHT_DATA_PATH points it elsewhere.
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("FLIGHT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "FlightTrainer");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class Resources {
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// A prefab the host registered, else the bundled text file Resources/NAME.* beside the build.
		public static Object Load(string name) {
			GameObject prefab;
			if (prefabs.TryGetValue(name, out prefab)) return prefab;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = name, text = File.ReadAllText(file) };
		}
	}

	public static class Debug {
		public static void Log(object message) { Engine.Out.WriteLine(message); }
	}

	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static TextWriter Out = Console.Out;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingLevel;
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<string> contacts = new HashSet<string>();
		static List<Component> building;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) DestroyNow(go);
			}
			behaviours.Clear();
			coroutines.Clear();
			destroys.Clear();
			contacts.Clear();
			scenes.Clear();
			Resources.prefabs.Clear();
			GUI.draws.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Random.InitState(1);
		}

		// Takes a built object out of the scene: it never wakes or updates, only its copies do.
		public static void Prefab(GameObject go) { Prefab(go, null); }
		public static void Prefab(GameObject go, string resourceName) {
			go.prefab = true;
			foreach (GameObject o in Tree(go)) objects.Remove(o);
			if (resourceName != null) Resources.prefabs[resourceName] = go;
		}

		public static void Run(float seconds) {
			for (int i = 0; i < (int)(seconds / Time.frame + 0.5f); i++) Frame();
		}

		public static void Frame() {
			Time.frameCount++;
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.started && Runs(mb)) {
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
			// FixedUpdate runs once per frame whenever the game is not paused. Unity runs it on
			// its own fixed step, so there it may run zero or several times in one frame.
			if (Time.timeScale > 0) Send("FixedUpdate");
			Physics();
			Send("Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Time.frameCount >= c.resumeFrame && Time.time + 0.0001f >= c.resumeTime) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Animation a in Active<Animation>()) if (a.enabled) a.Advance(Time.deltaTime);
			GUI.draws.Clear();
			// OnGUI is sent once per frame, whereas Unity sends it once per GUI event, so several
			// times a frame.
			Send("OnGUI");
			EndFrame();
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.frame;
		}

		// Only enabled scripts on active objects run.
		static bool Runs(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void Send(string message) {
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (mb.started && Runs(mb)) Call(mb, message, null);
			}
		}

		static IEnumerable<T> Active<T>() where T : Component {
			return objects.Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		static void EndFrame() {
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (d.Value <= Time.time + 0.0001f) {
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.kept) DestroyNow(go);
			}
			Application.loadedLevelName = level;
			Out.WriteLine("Loaded scene " + level);
			// No OnLevelWasLoaded message is sent after the build, though Unity's scene loading
			// sends one to the scripts.
			Build(scenes[level]);
		}

		// Builds a scene whole, then wakes its scripts in the order they were added.
		static void Build(Action builder) {
			building = new List<Component>();
			builder();
			List<Component> added = building;
			building = null;
			foreach (Component c in added) Wake(c);
		}

		internal static void Added(Component c) {
			if (building != null) building.Add(c);
			else Wake(c);
		}

		static void Wake(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awake || mb.destroyed || !mb.gameObject.activeInHierarchy || Root(mb).prefab) return;
			mb.awake = true;
			behaviours.Add(mb);
			Call(mb, "Awake", null);
		}

		// An object woken for the first time by its activation.
		internal static void Activated(GameObject go) {
			if (building != null) return;
			foreach (GameObject o in Tree(go)) {
				foreach (Component c in o.components.ToArray()) Wake(c);
			}
		}

		internal static GameObject Root(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			return go;
		}

		static List<GameObject> Tree(GameObject go) {
			List<GameObject> tree = new List<GameObject> { go };
			foreach (Transform child in go.transform) tree.AddRange(Tree(child.gameObject));
			return tree;
		}

		internal static void Destroy(Object obj, float delay) {
			if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject o in Tree(go)) {
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
				objects.Remove(o);
			}
			behaviours.RemoveAll(mb => mb.destroyed);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		// Copies the whole tree with its components and their field values; references inside the tree point at the copies.
		internal static Object Copy(Object original, Vector3? position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (Object o in map.Values) {
				if (o is Component) Remap(o, map);
			}
			foreach (GameObject o in Tree(copy)) {
				foreach (Component c in o.components.ToArray()) Added(c);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.transform.parent = parent;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component cc = (Component)c.CloneRaw();
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) mb.awake = mb.started = false;
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Object target, Dictionary<Object, Object> map) {
			for (Type t = target.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(target);
					Object mapped;
					// Only fields holding an Object or an array of them are pointed at the copies;
					// Unity's Instantiate also remaps references inside serialized lists.
					if (value is Object && map.TryGetValue((Object)value, out mapped)) {
						f.SetValue(target, mapped);
					} else if (value is Object[]) {
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) {
							Object item = array.GetValue(i) as Object;
							if (item != null && map.TryGetValue(item, out mapped)) array.SetValue(mapped, i);
						}
						f.SetValue(target, array);
					}
				}
			}
		}

		// Each frame a Rigidbody moves by its velocity; new overlaps of boxes, one of them with a Rigidbody, send the physics messages to both.
		static void Physics() {
			// Bodies fall under no gravity here, unlike a Unity Rigidbody, whose useGravity is on
			// by default.
			foreach (Rigidbody rb in Active<Rigidbody>()) {
				rb.transform.position += rb.velocity * Time.deltaTime;
				rb.velocity *= Mathf.Clamp01(1 - rb.drag * Time.deltaTime);
			}
			BoxCollider[] boxes = Active<BoxCollider>().ToArray();
			HashSet<string> now = new HashSet<string>();
			foreach (BoxCollider a in boxes) {
				if (!a.rigidbody) continue;
				foreach (BoxCollider b in boxes) {
					if (a == b || (b.rigidbody && b.GetInstanceID() < a.GetInstanceID()) || !a || !b) continue;
					Vector3 ca = a.transform.TransformPoint(a.center), cb = b.transform.TransformPoint(b.center);
					Vector3 sa = a.transform.WorldSize(a.size), sb = b.transform.WorldSize(b.size);
					// Boxes are compared axis aligned, with their object's rotation ignored,
					// whereas a Unity BoxCollider turns with its object.
					if (Mathf.Abs(ca.x - cb.x) * 2 > Mathf.Abs(sa.x) + Mathf.Abs(sb.x) || Mathf.Abs(ca.y - cb.y) * 2 > Mathf.Abs(sa.y) + Mathf.Abs(sb.y) || Mathf.Abs(ca.z - cb.z) * 2 > Mathf.Abs(sa.z) + Mathf.Abs(sb.z)) continue;
					string key = a.GetInstanceID() + "/" + b.GetInstanceID();
					now.Add(key);
					// A message goes out only when an overlap begins. There is no OnTriggerStay,
					// OnTriggerExit, OnCollisionStay or OnCollisionExit as in Unity, and
					// overlapping bodies are not pushed apart.
					if (contacts.Contains(key)) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					} else {
						Vector3 point = (ca + cb) * 0.5f;
						a.gameObject.SendMessage("OnCollisionEnter", Hit(b, point, (ca - cb).normalized));
						b.gameObject.SendMessage("OnCollisionEnter", Hit(a, point, (cb - ca).normalized));
					}
				}
			}
			contacts = now;
		}

		static Collision Hit(Collider other, Vector3 point, Vector3 normal) {
			return new Collision { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		}

		// Calls a script's method by name, as Unity's messages do; an exception is printed and play goes on.
		internal static void Call(MonoBehaviour mb, string name, object arg) {
			if (mb.destroyed) return;
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return;
			try {
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (Exception e) {
				Print(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static MethodInfo Method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[key] = m;
		}

		internal static void Print(Exception e) {
			Out.WriteLine(e.GetType().Name + ": " + e.Message);
			string trace = e.StackTrace;
			if (trace != null) Out.WriteLine(trace.Split('\n')[0].TrimEnd());
		}
	}
}
