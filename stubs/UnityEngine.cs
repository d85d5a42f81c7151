// A plain stand-in for the Unity engine: only the members that this project's code calls. It runs
// frames, keeps the scene's objects, copies prefabs, feeds the mouse and loads files from
// Resources/; it renders, simulates and plays nothing. Host is the engine's own side: the program
// that plays the engine's part calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();

		/// <summary>Empties the scene, as loading a new one does.</summary>
		public static void Clear() {
			scene.Clear();
			destroyed.Clear();
			// Unity keeps Time.timeScale across scene loads; this stub resets it to 1.
			Time.timeScale = 1;
		}

		/// <summary>Presses the left mouse button at a screen point for the next frame only.</summary>
		public static void Press(Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.pressed = true;
		}

		/// <summary>Start for behaviours not started yet, Update for all, animations, then destroys.</summary>
		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime * Time.timeScale;
			// Only Start and Update are called on behaviours here; Awake, OnEnable and Unity's
			// other messages never run.
			MonoBehaviour[] live = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
			foreach(MonoBehaviour behaviour in live.Where(b => !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach(MonoBehaviour behaviour in live)
				Call(behaviour, "Update");
			foreach(Animation animation in Object.FindObjectsOfType(typeof(Animation)))
				animation.Advance(Time.deltaTime);
			scene.RemoveAll(g => destroyed.Any(g.IsUnder));
			destroyed.Clear();
			Input.pressed = false;
		}

		static void Call(MonoBehaviour behaviour, string method) {
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(info != null)
				((Action)info.CreateDelegate(typeof(Action), behaviour))();
		}
	}

	public class Object {
		public string name;

		/// <summary>Copies an object with its children and components; fields that point at parts of the
		/// original point at their copies.</summary>
		public static GameObject Instantiate(GameObject original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			foreach(GameObject part in Host.scene.Where(g => g.IsUnder(original)).ToArray()) {
				// Unlike Unity, the root copy keeps the original's name and parent, where Unity
				// adds "(Clone)" and puts it at the scene root. Private fields are copied too,
				// which Unity's Instantiate leaves at their initial values, and references inside
				// lists are not remapped.
				GameObject copy = (GameObject)part.MemberwiseClone();
				copy.components = part.components.Select(c => (Component)(copies[c] = c.Copy())).ToList();
				copies[part] = copy;
				Host.scene.Add(copy);
			}
			foreach(Object copy in copies.Values)
				for(Type type = copy.GetType(); type != null; type = type.BaseType)
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(copy);
						if(value is Object item && copies.ContainsKey(item))
							field.SetValue(copy, copies[item]);
						else if(value is Object[] items) {
							Object[] remapped = (Object[])items.Clone();
							for(int i = 0; i < remapped.Length; i++)
								if(remapped[i] != null && copies.ContainsKey(remapped[i]))
									remapped[i] = copies[remapped[i]];
							field.SetValue(copy, remapped);
						}
					}
			return (GameObject)copies[original];
		}

		/// <summary>The object and its children leave the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			// A component passed here fails the cast, where Unity's Destroy removes only that
			// component.
			Host.destroyed.Add((GameObject)obj);
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		internal bool IsUnder(GameObject root) {
			for(Transform t = transform; t != null; t = t.parent)
				if(t.gameObject == root)
					return true;
			return false;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}

	public class TextAsset : Object {
		public string text;
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		/// <summary>Stands in for the speakers: writes the clip's name.</summary>
		public void Play() {
			Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
		}
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public bool enabled;
		public float speed = 1;
		public float time;
		public AnimationClip clip;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get { return name != null && states.ContainsKey(name) ? states[name] : null; }
		}

		public void AddClip(AnimationClip clip, string newName) {
			states[newName] = new AnimationState { clip = clip };
		}

		public void RemoveClip(string clipName) {
			states.Remove(clipName);
		}

		public void Stop() {
			foreach(AnimationState state in states.Values) {
				state.enabled = false;
				state.time = 0;
			}
		}

		/// <summary>
		/// Unity's Play by default stops the other clips on the same layer; this leaves every other
		/// enabled state running.
		/// </summary>
		public bool Play(string clipName) {
			AnimationState state = this[clipName];
			if(state == null)
				return false;
			state.time = 0;
			state.enabled = true;
			return true;
		}

		internal void Advance(float deltaTime) {
			foreach(AnimationState state in states.Values.Where(s => s.enabled)) {
				state.time += deltaTime * state.speed;
				state.enabled = state.time < state.clip.length;
			}
		}

		internal override Component Copy() {
			Animation copy = (Animation)base.Copy();
			copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip, speed = s.Value.speed });
			return copy;
		}
	}

	/// <summary>The stand-in's camera looks along +z, one world unit a screen pixel.</summary>
	public class Camera : Component {
		public static Camera main {
			// Inactive objects count here, while Unity's Camera.main finds only enabled cameras.
			get { return Host.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, position.y, transform.position.z));
		}
	}

	public struct Ray {
		public Vector3 origin;

		public Ray(Vector3 origin) {
			this.origin = origin;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component {}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics {
		/// <summary>The nearest box of an active object that the ray, running along +z, meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach(BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider))) {
				Vector3 p = box.transform.position;
				float distance = p.z - box.size.z / 2 - ray.origin.z;
				if(Math.Abs(ray.origin.x - p.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y / 2 && distance >= 0 && distance <= nearest) {
					nearest = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Input {
		internal static bool pressed;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && pressed;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>From min up to, but not including, max.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		/// <summary>
		/// A seed gives System.Random's sequence, not the one Unity's generator would give for it.
		/// </summary>
		public static void InitState(int seed) {
			random = new System.Random(seed);
		}
	}

	/// <summary>Loads Resources/path.* of the output folder by the file's kind, or gives null.</summary>
	public static class Resources {
		/// <summary>
		/// Only .png, .wav and .txt load here, the texture and clip holding nothing but a name;
		/// Unity loads many more kinds, with their content.
		/// </summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if(!Directory.Exists(folder))
				return null;
			foreach(string file in Directory.GetFiles(folder, name + ".*"))
				switch(Path.GetExtension(file)) {
					case ".png": return new Texture2D { name = name };
					case ".wav": return new AudioClip { name = name };
					case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
				}
			return null;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class HideInInspector : Attribute {}
}
