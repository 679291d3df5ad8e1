// Stand-in of the Unity engine: the UnityEngine members that the game's scripts call, and Engine, the plain frame loop that the host calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public static class Engine
	{
		public static bool Touch;
		public static List<string> Log = new List<string>();
		public static Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Tuple<Object, float>> later = new List<Tuple<Object, float>>();
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
			public int frame;
		}

		// Puts an object into Resources: out of the scene, so it gets no Awake, Update or Find.
		public static void Asset (string path, Object asset)
		{
			Assets[path] = asset;
			if(asset is GameObject){
				((GameObject)asset).asset = true;
			}
		}

		// Empties the scene as loading a new scene does, all but the objects kept.
		public static void Clear (params GameObject[] keep)
		{
			foreach(var g in objects.Where(g => g.transform.parent == null && !g.asset && !keep.Contains(g)).ToList()){
				Object.Destroy(g);
			}
		}

		internal static List<Component> Live ()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
		}

		public static void Frame (float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var scripts = Live().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach(var b in scripts.Where(b => !b.started)){
				b.started = true;
				b.Send("Start");
			}
			foreach(var b in scripts.Where(b => b)){
				b.Send("Update");
			}
			foreach(var r in routines.ToList()){
				if(!r.owner || !r.owner.gameObject.activeInHierarchy){
					routines.Remove(r);
				} else if(r.frame < frame && Time.time >= r.at){
					Step(r);
				}
			}
			var colliders = Live().OfType<SphereCollider>().Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			// Any two enabled SphereColliders on different objects trigger when their spheres
			// overlap, with no Rigidbody or isTrigger needed as Unity requires; each side's
			// scripts get OnTriggerEnter once per overlap start, and no exit or stay message is
			// ever sent in this stub.
			foreach(var a in colliders){
				foreach(var b in colliders.Where(b => b != a && b.gameObject != a.gameObject)){
					var pair = Tuple.Create<Collider, Collider>(a, b);
					if((a.transform.position - b.transform.position).magnitude <= a.radius + b.radius){
						now.Add(pair);
						if(!touching.Contains(pair)){
							foreach(var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()){
								s.Send("OnTriggerEnter", b);
							}
						}
					}
				}
			}
			touching = now;
			foreach(var d in later.Where(d => d.Item2 <= Time.time).ToList()){
				later.Remove(d);
				Object.Destroy(d.Item1);
			}
		}

		internal static void Step (Routine r)
		{
			r.frame = frame;
			if(!r.body.MoveNext()){
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var go = ((GameObject)original).Clone(null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.asset = false;
			go.Wake();
			return go;
		}

		/// <summary>
		/// Destroys at once in this stub, unlike Unity, which defers destruction until after the
		/// current frame's updates.
		/// </summary>
		public static void Destroy (Object obj, float t = 0)
		{
			if(t > 0){
				Engine.later.Add(Tuple.Create(obj, Time.time + t));
			} else if(obj){
				obj.Kill();
			}
		}

		internal virtual void Kill ()
		{
			destroyed = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			return Engine.Live().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, asset;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive (bool value)
		{
			active = value;
			Wake();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent (Type type)
		{
			return Add((Component)Activator.CreateInstance(type));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal Component Add (Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if(c is MonoBehaviour){
				Wake();
			}
			return c;
		}

		// Awake, once, for each script of this object and below that is now active.
		internal void Wake ()
		{
			if(!activeInHierarchy){
				return;
			}
			foreach(var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()){
				b.awoken = true;
				b.Send("Awake");
			}
			foreach(Transform t in transform.children.ToList()){
				t.gameObject.Wake();
			}
		}

		// A fresh copy: new components with the original's serialized public fields.
		internal GameObject Clone (Transform parent)
		{
			var go = new GameObject(name);
			go.asset = parent == null;
			go.active = active;
			go.transform.parent = parent;
			go.transform.position = transform.position;
			foreach(var c in components.Where(c => !(c is Transform))){
				var copy = (Component)Activator.CreateInstance(c.GetType());
				foreach(var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
					if(f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)){
						f.SetValue(copy, f.GetValue(c));
					}
				}
				go.Add(copy);
			}
			foreach(Transform t in transform.children){
				t.gameObject.Clone(go.transform);
			}
			return go;
		}

		internal override void Kill ()
		{
			base.Kill();
			foreach(var c in components){
				c.destroyed = true;
			}
			foreach(Transform t in transform.children.ToList()){
				t.gameObject.Kill();
			}
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}

		public List<T> GetComponentsInChildren<T> ()
		{
			var found = gameObject.components.OfType<T>().ToList();
			foreach(Transform t in transform.children){
				found.AddRange(t.GetComponentsInChildren<T>());
			}
			return found;
		}

		internal override void Kill ()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform up;
		/// <summary>
		/// position is a plain field in this stub: moving a parent leaves its children where they
		/// are, unlike Unity, where children follow.
		/// </summary>
		public Vector3 position, eulerAngles, forward = new Vector3(0, 0, 1);
		public Quaternion rotation;

		public Transform parent {
			get { return up; }
			set {
				if((object)up != null){
					up.children.Remove(this);
				}
				up = value;
				if((object)up != null){
					up.children.Add(this);
					gameObject.Wake();
				}
			}
		}

		/// <summary>
		/// Only sets forward in this stub, leaving rotation and eulerAngles unchanged, unlike
		/// Unity, which turns the whole transform.
		/// </summary>
		public void LookAt (Transform target)
		{
			var d = target.position - position;
			forward = d * (1 / d.magnitude);
		}

		public void Rotate (float x, float y, float z)
		{
			eulerAngles = eulerAngles + new Vector3(x, y, z);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
		}

		internal void Send (string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null){
				m.Invoke(this, args);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public class RectTransform
	{
		public Vector2 sizeDelta;
	}

	public class Material : Object {}

	public class Renderer : Behaviour
	{
		public Material material;
	}

	public class SkinnedMeshRenderer : Renderer {}

	public class Collider : Behaviour {}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void Play ()
		{
			// Only logs the object's name and "plays" in this stub; Unity plays the clip at this
			// volume.
			Debug.Log(name + " plays");
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> values = new Dictionary<string, bool>();

		public bool GetBool (string key)
		{
			return values.ContainsKey(key) && values[key];
		}

		public void SetBool (string key, bool value)
		{
			values[key] = value;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Downloads at once, blocking.
	public class WWW
	{
		static HttpClient client = new HttpClient();
		public string text, error;

		public WWW (string url)
		{
			try {
				text = client.GetStringAsync(url).Result;
			} catch(Exception e) {
				error = e.Message;
			}
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		/// <summary>
		/// A fixed current-directory path in this stub, unlike Unity's per-app folder chosen by
		/// platform.
		/// </summary>
		public static string persistentDataPath = ".";
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Mathf
	{
		public static int Max (int a, int b) { return System.Math.Max(a, b); }
	}

	public static class Random
	{
		static System.Random r = new System.Random();

		public static int seed { set { r = new System.Random(value); } }

		public static float value { get { return (float)r.NextDouble(); } }

		public static float Range (float min, float max)
		{
			// NextDouble stays below 1, so max is never returned in this stub, unlike Unity's
			// float Range, which includes max.
			return min + value * (max - min);
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			Object found;
			Engine.Assets.TryGetValue(path, out found);
			return found;
		}
	}

	public static class Input
	{
		public static bool GetMouseButton (int button)
		{
			// The button number is ignored in this stub: every button reads the host's hold state.
			return Engine.Touch;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			// Messages go to Engine.Log, which the host prints with each screen, instead of
			// Unity's console.
			Engine.Log.Add(message.ToString());
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
		public readonly RectTransform rectTransform = new RectTransform();

		/// <summary>
		/// A fixed estimate in this stub, lines times size times 1.2, not Unity's measure from the
		/// font's layout.
		/// </summary>
		public float preferredHeight { get { return text.Split('\n').Length * fontSize * 1.2f; } }
	}

	public class Image : Behaviour {}

	public class Scrollbar : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour {}
}
