// Stand-in for the Unity engine (UnityEngine): objects and their life, scaled time, coroutines,
// scenes in build order, keys, triggers, the nav agent, prefs and the two outputs, with only the
// members the game's scripts call. Engine is the host's handle: it loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Screen = Console.Out, Log = Console.Error;
		public static bool Quit;
		/// <summary>
		/// Every frame lasts a fixed 1/30 second of game time, so Time.deltaTime is always 1/30
		/// times timeScale; in Unity, frames vary in length.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(MonoBehaviour owner, double due, string method)> invokes = new List<(MonoBehaviour, double, string)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Collider player, Collider other)> stays = new List<(Collider, Collider)>();
		internal static int loaded = -1, pending = -1, frame;
		internal static bool building, inFrame;
		internal static double clock;
		internal static KeyCode? down, up;

		class Routine { public MonoBehaviour owner; public IEnumerator it; public double due; public int frame; }

		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
		internal static string SceneName(int index) { return scenes[index].name; }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

		public static void Start()
		{
			Quit = false;
			Load(0);
		}

		internal static void Say(string line) { Screen.WriteLine(line); }

		internal static void RequestLoad(int index)
		{
			if (inFrame) pending = index;
			else Load(index);
		}

		static void Load(int index)
		{
			foreach (var o in objects) o.destroyed = true;
			objects.Clear(); invokes.Clear(); routines.Clear(); stays.Clear();
			loaded = index;
			Say("scene " + scenes[index].name);
			building = true;
			try { scenes[index].build(); } finally { building = false; }
			foreach (var o in objects.ToList()) if (o.transform.parent == null) Wake(o);
		}

		// Awake (once) and OnEnable for the behaviours of an object and its children that are active.
		internal static void Wake(GameObject o)
		{
			if (building || o.destroyed || !o.activeInHierarchy) return;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled) Call(b, "OnEnable");
			}
			foreach (var c in o.transform.children.ToList()) Wake(c.gameObject);
		}

		internal static void Drop(GameObject o)
		{
			routines.RemoveAll(r => r.owner.gameObject == o);
		}

		static MethodInfo Method(Type type, string name)
		{
			return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static bool Has(MonoBehaviour b, string name) { return Method(b.GetType(), name) != null; }

		// Calls a Unity message by name; an exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			var m = Method(b.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Log.WriteLine(e.InnerException); }
			return true;
		}

		internal static void Invoke(MonoBehaviour b, string method, float time)
		{
			invokes.Add((b, clock + time, method));
		}

		internal static void StartCoroutine(MonoBehaviour b, IEnumerator it)
		{
			Step(new Routine { owner = b, it = it });
		}

		static void Step(Routine r)
		{
			routines.Remove(r);
			bool more;
			try { more = r.it.MoveNext(); }
			catch (Exception e) { Log.WriteLine(e); return; }
			if (!more) return;
			var wait = r.it.Current as WaitForSeconds;
			// Only WaitForSeconds delays by time; any other yielded value, a nested IEnumerator
			// included, resumes on the next frame, whereas Unity first runs a yielded coroutine to
			// its end.
			r.due = wait == null ? double.MinValue : clock + wait.seconds;
			r.frame = frame;
			routines.Add(r);
		}

		static bool Alive(Component c) { return !c.destroyed && !c.gameObject.destroyed; }

		public static void Frame()
		{
			inFrame = true;
			frame++;
			var all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
			var scripts = all.OfType<MonoBehaviour>().ToList();
			foreach (var b in scripts)
				if (!b.started && b.enabled && Alive(b) && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			foreach (var b in scripts)
				if (b.started && b.enabled && Alive(b) && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var a in all.OfType<NavMeshAgent>()) a.Move(FrameTime * Time.timeScale);
			foreach (var s in stays.ToList())
			{
				if (!Touching(s.player, s.other)) continue;
				Send(s.other.gameObject, "OnTriggerStay", s.player);
				Send(s.player.gameObject, "OnTriggerStay", s.other);
			}
			clock += FrameTime * Time.timeScale;
			foreach (var i in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (Alive(i.owner)) Call(i.owner, i.method);
			}
			foreach (var r in routines.ToList())
				if (routines.Contains(r) && (r.due == double.MinValue ? r.frame < frame : r.due <= clock)) Step(r);
			foreach (var a in all.OfType<Animator>()) a.Report();
			down = up = null;
			inFrame = false;
			if (pending >= 0) { int p = pending; pending = -1; Load(p); }
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime) && !Quit; i++) Frame();
		}

		public static void Key(KeyCode key)
		{
			down = key; Frame();
			up = key; Frame();
		}

		// The first object of the scene with that name, active or not.
		public static GameObject Named(string name)
		{
			return objects.FirstOrDefault(o => o.name == name);
		}

		// Unity's SendMessage: the method on each script of the object that has it.
		public static bool Send(GameObject o, string method, params object[] args)
		{
			bool found = false;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) found |= Call(b, method, args);
			return found;
		}

		static bool Touching(Collider a, Collider b)
		{
			return a.enabled && b.enabled && Alive(a) && Alive(b) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy;
		}

		// The player walks into an object's trigger.
		public static void Touch(GameObject other)
		{
			var player = GameObject.FindWithTag("Player")?.GetComponent<Collider>();
			var trigger = other.GetComponent<Collider>();
			if (player == null || trigger == null || !Touching(player, trigger)) return;
			stays.Add((player, trigger));
			Send(player.gameObject, "OnTriggerEnter", trigger);
			Send(other, "OnTriggerEnter", player);
		}

		public static void Leave(GameObject other)
		{
			foreach (var s in stays.Where(s => s.other.gameObject == other).ToList())
			{
				stays.Remove(s);
				Send(s.player.gameObject, "OnTriggerExit", s.other);
				Send(other, "OnTriggerExit", s.player);
			}
		}

		// An object's active state and its components' public values.
		public static string Show(GameObject o)
		{
			var text = o.name + (o.activeInHierarchy ? " active" : " inactive");
			foreach (var c in o.components)
			{
				var type = c.GetType();
				var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Object)).Select(f => f.Name + "=" + Value(f.GetValue(c)))
					.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
						.Where(p => p.CanWrite && p.DeclaringType != typeof(Component) && p.GetIndexParameters().Length == 0)
						.Select(p => p.Name + "=" + Value(p.GetValue(c))));
				text += "\n  " + type.Name + ": " + string.Join(", ", values);
			}
			return text;
		}

		static string Value(object v)
		{
			if (v is IEnumerable list && !(v is string)) return "[" + string.Join(" ", list.Cast<object>().Select(Value)) + "]";
			return v == null ? "null" : v.ToString();
		}
	}

	public enum KeyCode { E, R, Escape }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, z, w); }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			// Destroy acts at once and sends no OnDisable or OnDestroy; Unity delays destruction
			// until the end of the frame and sends both messages.
			if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else if (obj is GameObject o && !o.destroyed)
			{
				o.transform.parent = null;
				o.Remove();
				Engine.Say(o.name + " destroyed");
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; any other Object, such as a component, throws
			// InvalidCastException, while Unity clones it together with its object.
			var copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) : this(name, true) { }

		// An object outside the scene, as a prefab is.
		public static GameObject Asset(string name) { return new GameObject(name, false); }

		GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { name = name, gameObject = this };
			components.Add(c);
			// Awake and OnEnable run here only for objects already in the scene and never while a
			// scene is being built; Unity runs Awake inside AddComponent on an active object.
			if (c is MonoBehaviour && Engine.objects.Contains(this)) Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (!Engine.building) Engine.Say(name + (value ? " shown" : " hidden"));
			// Deactivating stops the coroutines of the object and its children but sends no
			// OnDisable, which Unity would send.
			if (value) Engine.Wake(this);
			else foreach (var o in Tree()) Engine.Drop(o);
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		internal void Remove()
		{
			foreach (var o in Tree().ToList())
			{
				o.destroyed = true;
				Engine.objects.Remove(o);
				Engine.Drop(o);
			}
		}

		// A copy in the scene: tag, components (member-wise, pointed at the copy) and children.
		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.position = transform.position; copy.transform.rotation = transform.rotation; copy.transform.localScale = transform.localScale;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				// Clones are shallow: fields that point at objects or collections, an Animator's
				// parameter dictionary among them, stay shared with the original, whereas Unity
				// points references within the copied hierarchy at the copies.
				var clone = (Component)c.Clone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(clone);
			}
			foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity's GameObject.Find also takes a path such as
			// Parent/Child.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal object Clone() { return MemberwiseClone(); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: moving a parent does not move its children, unlike Unity, where a child's
		/// world position follows its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform GetChild(int index) { return children[index]; }

		// Turns to face the point: yaw about y, then pitch about x (down is positive).
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.magnitude == 0) return;
			double yaw = Math.Atan2(d.x, d.z) / 2, pitch = -Math.Asin(d.y / d.magnitude) / 2;
			rotation = new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			if (!Engine.Has(this, methodName))
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else Engine.Invoke(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
		public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loaded; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loaded); } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static void OpenURL(string url) { Engine.Say("open " + url); }
		public static void Quit() { Engine.Say("quit"); Engine.Quit = true; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.down == key; }
		public static bool GetKeyUp(KeyCode key) { return Engine.up == key; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the program ends; Unity saves PlayerPrefs
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out var value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; Engine.Say("pref " + key + " = " + value); }
		public static void DeleteAll() { ints.Clear(); Engine.Say("prefs cleared"); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Say("vibrate"); }
	}

	public static class AudioListener
	{
		static float level = 1f;
		public static float volume
		{
			get { return level; }
			set { if (value != level) Engine.Say("volume " + value); level = value; }
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Engine.Say("sound " + name); }
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		readonly Dictionary<string, bool> seen = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// Any name is accepted, and a trigger stays true until it is set otherwise; Unity warns
		/// about a parameter its controller lacks and resets a trigger once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }

		// Shown once a frame, so a value set and set back within the frame is not seen.
		internal void Report()
		{
			foreach (var p in parameters)
				if (!seen.TryGetValue(p.Key, out var was) || was != p.Value)
				{
					seen[p.Key] = p.Value;
					Engine.Say(name + " animator " + p.Key + " = " + p.Value);
				}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour { }

	// Moves its object straight toward the destination while enabled and not stopped.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;
		bool stopped;

		/// <summary>
		/// Always returns true and ignores any navigation mesh; Unity's agent follows a planned
		/// path and returns false when the request fails.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Resume() { stopped = false; }
		public void Stop() { stopped = true; }

		internal void Move(float time)
		{
			if (!enabled || stopped || destination == null) return;
			var way = destination.Value - transform.position;
			float step = speed * time;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way * (step / way.magnitude);
		}
	}
}
