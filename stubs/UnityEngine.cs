// Stand-in for the Unity 4 engine, which is not rebuilt here: only the members that the scripts and the
// console host call, each doing its plain work. Art is a name with no pixels; what a player would see or
// hear beyond the GUI (a level load, a URL, quit, a sound, an animation) is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Texture2D : Object {}

	public class AudioClip : Object {}

	public class GameObject : Object {

		// the objects of the loaded scene
		public static List<GameObject> scene = new List<GameObject>();
		public bool active = true;
		public GameObject parent;
		List<Component> components = new List<Component>();

		public GameObject (string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			scene.Add(this);
		}

		public bool activeInHierarchy { get { return active && (parent == null || parent.activeInHierarchy); } }

		string path { get { return parent == null ? name : parent.path + "/" + name; } }

		public static GameObject Find (string name) {
			return scene.Find(g => g.activeInHierarchy && (g.name == name || g.path == name));
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage (string methodName) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				// Only public methods are found, and a name no component has is skipped silently.
				// Unity also calls non-public methods and logs an error when nothing receives the
				// message.
				var method = behaviour.GetType().GetMethod(methodName, Type.EmptyTypes);
				object routine = method == null ? null : method.Invoke(behaviour, null);
				if (routine is IEnumerator)
					behaviour.StartCoroutine((IEnumerator) routine);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class MonoBehaviour : Component {

		// no clock: each wait is over at once
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext()) {}
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) {}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public class GUITexture : Component {
		public Texture2D texture;
		public Rect pixelInset;
		public bool HitTest (Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class GUIText : Component {
		public string text = "";
	}

	public class Material {
		public Texture2D mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Animation : Component {
		public void Play (string animation) { Console.WriteLine("animation " + animation); }
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Console.WriteLine("play " + clip.name);
		}

		public void Stop () {
			if (isPlaying)
				Console.WriteLine("stop " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) { Console.WriteLine("sound " + clip.name); }
	}

	// kept for the run only
	public static class PlayerPrefs {
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt (string key) { int value; prefs.TryGetValue(key, out value); return value; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll () { prefs.Clear(); }
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application {

		public static RuntimePlatform platform;
		// the build's levels by index, and the one asked for, which the host loads after the frame
		public static string[] levels;
		public static string levelToLoad;
		public static bool quit;

		public static void LoadLevel (string name) {
			Console.WriteLine("load " + name);
			levelToLoad = name;
		}

		public static void LoadLevel (int index) { LoadLevel(levels[index]); }
		public static void OpenURL (string url) { Console.WriteLine("open " + url); }

		public static void Quit () {
			Console.WriteLine("quit");
			quit = true;
		}
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { None, Escape }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// the host sets a frame's touches and the key let go in it
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyUp;
		public static bool GetKeyUp (KeyCode key) { return key == keyUp; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}
}
