/*
 * Stand-in for the Unity engine, which this machine lacks: only the members that the game's scripts
 * and play/ call. Engine, at the bottom, is the Unity player's own part: it holds the loaded scene,
 * runs frames (Start, Update, coroutines, animators) and passes taps and the back key.
 * What a player would see or hear of particles, sounds and links is printed as one line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj){
			obj.destroyed = true;
			// Here destruction happens at once: the object is marked and a GameObject is dropped
			// from the scene list. Unity instead destroys after the current frame's update loop. A
			// component passed in only gets its flag set.
			Engine.Objects.Remove(obj as GameObject);
		}

		public static implicit operator bool(Object obj){
			return obj != null && !obj.destroyed;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		// As Unity does, the coroutine runs at once up to its first yield.
		public void StartCoroutine(IEnumerator routine){
			if(routine.MoveNext()){
				coroutines.Add(routine);
			}
		}

		// Calls a method of the behaviour by name, private ones too, as Unity's messages do.
		internal void Send(string method){
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if(info != null){
				info.Invoke(this, null);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			// Only sets the flag here. Unity also calls OnEnable or OnDisable on the object's
			// behaviours.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component component in components){
				if(component is T){
					return (T)component;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour){
				(component as MonoBehaviour).Send("Awake");
			}
			return component;
		}

		public static GameObject Find(string name){
			foreach(GameObject go in Engine.Objects){
				if(go.name == name && go.activeInHierarchy){
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag){
			foreach(GameObject go in Engine.Objects){
				if(go.tag == tag && go.activeInHierarchy){
					return go;
				}
			}
			return null;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Prints x and y only, where Unity's Vector3.ToString also prints z.
		/// </summary>
		public override string ToString(){ return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Animator : Component {
		public Dictionary<string, (float time, string function)[]> clips;
		string clip;
		float clip_time;

		public void Rebind(){
			clip = null;
		}

		public void Play(string name){
			clip = name;
			clip_time = 0;
		}

		// Moves the clip on and calls each animation event passed, on the behaviours of this object.
		internal void Advance(float dt){
			if(clip == null){
				return;
			}
			float last = clip_time;
			clip_time += dt;
			foreach((float time, string function) e in clips[clip]){
				if(last < e.time - 0.0001f && e.time - 0.0001f <= clip_time){
					foreach(Component component in gameObject.components.ToArray()){
						if(component is MonoBehaviour){
							(component as MonoBehaviour).Send(e.function);
						}
					}
					if(!gameObject){
						return;
					}
				}
			}
		}
	}

	public class Animation : Component {
		public void Play(){ Console.WriteLine("animation: " + gameObject.name); }
	}

	public class ParticleSystem : Component {
		public void Play(){ Console.WriteLine("particles: " + gameObject.name + " at " + transform.position); }
	}

	public class AudioSource : Component {
		public AudioClip clip;

		public void Play(){
			if(clip){
				Console.WriteLine("sound: " + clip.name);
			}
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class Collider : Component {}

	// The pictures and sounds are files under Resources beside the program.
	public static class Resources {
		public static Object Load(string path){
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(File.Exists(file + ".png")){
				return new Sprite { name = path };
			}
			if(File.Exists(file + ".wav")){
				return new AudioClip { name = path };
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// Screen and world are one here.
	public class Camera {
		public static Camera main = new Camera();

		public Ray ScreenPointToRay(Vector3 position){
			return new Ray { origin = position };
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance){
			hit = new RaycastHit();
			foreach(GameObject go in Engine.Objects){
				Collider collider = go.GetComponent<Collider>();
				Vector3 p = go.transform.position;
				if(collider && go.activeInHierarchy && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f){
					hit.collider = collider;
					return true;
				}
			}
			return false;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static bool mouse, escape;
		public static Vector3 mousePosition;

		/// <summary>
		/// During a tapped frame, both this and GetMouseButtonUp are true. In Unity, a press and
		/// its release are reported as separate events.
		/// </summary>
		public static bool GetMouseButtonDown(int button){ return button == 0 && mouse; }
		public static bool GetMouseButtonUp(int button){ return button == 0 && mouse; }
		public static bool GetKeyDown(KeyCode key){ return key == KeyCode.Escape && escape; }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max){ return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine("log: " + message); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed here, whereas Unity reports the real screen width.
		/// </summary>
		public static int width = 1080;
		public static int sleepTimeout;

		/// <summary>
		/// Does nothing here.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen){}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		public static void OpenURL(string url){ Console.WriteLine("open: " + url); }

		public static void Quit(){
			Console.WriteLine("quit");
			Engine.Quit = true;
		}
	}

	public static class WWW {
		public static string EscapeURL(string s){ return Uri.EscapeDataString(s); }
	}

	// Kept in PlayerPrefs.txt beside the program, one key=value a line, so that they last between runs.
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read(){
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if(File.Exists(file)){
				foreach(string line in File.ReadAllLines(file)){
					string[] pair = line.Split('=');
					prefs[pair[0]] = int.Parse(pair[1]);
				}
			}
			return prefs;
		}

		public static bool HasKey(string key){ return Read().ContainsKey(key); }

		public static int GetInt(string key){
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value){
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> pair in prefs){
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(file, lines);
		}
	}

	// Stands in for the Java object: makes the .NET class of that name and calls its methods by name.
	public class AndroidJavaObject {
		object instance;

		public AndroidJavaObject(string className, params object[] args){
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()){
				Type type = assembly.GetType(className);
				if(type != null){
					instance = Activator.CreateInstance(type, args);
				}
			}
		}

		public void Call(string methodName, params object[] args){
			instance.GetType().GetMethod(methodName).Invoke(instance, args);
		}

		public T Call<T>(string methodName, params object[] args){
			return (T)instance.GetType().GetMethod(methodName).Invoke(instance, args);
		}
	}

	// The Unity player's part: the loaded scene and its frames.
	public static class Engine {
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static string Scene;
		public static bool Quit;
		internal static string next;

		// Builds the scene's objects; their behaviours start before the first frame.
		public static void Load(string scene){
			Objects.Clear();
			Scene = scene;
			Scenes[scene]();
			StartAll();
		}

		static List<MonoBehaviour> Behaviours(){
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach(GameObject go in Objects.ToArray()){
				foreach(Component component in go.components){
					if(component is MonoBehaviour && go.activeInHierarchy){
						behaviours.Add(component as MonoBehaviour);
					}
				}
			}
			return behaviours;
		}

		static void StartAll(){
			foreach(MonoBehaviour behaviour in Behaviours()){
				if(!behaviour.started){
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
		}

		public static void Frame(float dt){
			Time.deltaTime = dt;
			StartAll();
			foreach(MonoBehaviour behaviour in Behaviours()){
				if(behaviour.gameObject.activeInHierarchy){
					behaviour.Send("Update");
				}
			}
			foreach(MonoBehaviour behaviour in Behaviours()){
				foreach(IEnumerator routine in behaviour.coroutines.ToArray()){
					if(!routine.MoveNext()){
						behaviour.coroutines.Remove(routine);
					}
				}
			}
			foreach(GameObject go in Objects.ToArray()){
				Animator animator = go.GetComponent<Animator>();
				if(animator && go && go.activeInHierarchy){
					animator.Advance(dt);
				}
			}
			Input.mouse = false;
			Input.escape = false;
			if(next != null){
				foreach(MonoBehaviour behaviour in Behaviours()){
					behaviour.Send("OnDisable");
					behaviour.Send("OnDestroy");
				}
				string scene = next;
				next = null;
				Load(scene);
			}
		}

		public static bool Tap(string name){
			GameObject target = GameObject.FindGameObjectWithTag(name);
			if(target == null){
				target = GameObject.Find(name);
			}
			if(target == null){
				return false;
			}
			Input.mousePosition = target.transform.position;
			Input.mouse = true;
			Frame(0.1f);
			return true;
		}

		public static void Wait(float seconds){
			for(int i = 0; i < Math.Round(seconds * 10); i++){
				Frame(0.1f);
			}
		}

		public static void Back(){
			Input.escape = true;
			Frame(0.1f);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Image : Component {
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName){
			Engine.next = sceneName;
		}
	}
}
