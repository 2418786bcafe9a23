// Stand-in for Unity's built-in components and assets (physics, animation, camera, audio, GUI): plain, with the behaviour the scripts rely on.
using System.Collections.Generic;

namespace UnityEngine {
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane }

	// Moves its object by its velocity each frame; drag slows it.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	// Its box is axis aligned: the object's position plus center, size scaled by the object's scale.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	// A named clip: a length, optionally a move of its object's localPosition from `from` to `to`, and events.
	public class AnimationClip {
		public string name;
		public float length;
		public bool moves;
		public Vector3 from, to;
		internal List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		public void AddEvent(float time, string message) { events.Add(new KeyValuePair<float, string>(time, message)); }
	}

	// Plays clips on scaled time; the engine advances it each frame.
	public class Animation : Behaviour {
		List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip current;
		float time;
		bool fresh;

		public bool isPlaying { get; private set; }

		public AnimationClip AddClip(string name, float length) {
			AnimationClip clip = new AnimationClip { name = name, length = length };
			clips.Add(clip);
			return clip;
		}

		public void Play() { Play(clips[0].name); }
		public bool Play(string name) {
			current = clips.Find(c => c.name == name);
			Rewind();
			isPlaying = current != null;
			return isPlaying;
		}

		public void Rewind() {
			time = 0;
			fresh = true;
		}

		internal void Advance(float deltaTime) {
			if (!isPlaying) return;
			float before = time;
			time = Mathf.Min(time + deltaTime, current.length);
			if (current.moves) transform.localPosition = Vector3.Lerp(current.from, current.to, current.length > 0 ? time / current.length : 1);
			foreach (KeyValuePair<float, string> e in current.events) {
				if (e.Key <= time && (e.Key > before || fresh)) gameObject.SendMessage(e.Value);
			}
			fresh = false;
			if (time >= current.length) isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public float farClipPlane = 1000;
		public float fieldOfView = 60;

		// A perspective camera: screen pixels and a distance along the view to a world point.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
			float w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		public float lastOneShotVolume { get; private set; }

		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class TextAsset : Object {
		public string text;
	}

	// Keeps the frame's drawings for the host's screen.
	public static class GUI {
		public static List<KeyValuePair<Rect, Texture>> draws = new List<KeyValuePair<Rect, Texture>>();

		public static void DrawTexture(Rect position, Texture image) { draws.Add(new KeyValuePair<Rect, Texture>(position, image)); }
	}
}
