// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): the host that runs the
// game's scripts. Plain: it keeps the objects, calls the scripts' lifecycle methods by name, runs
// coroutines and loads scenes through builders that the host registers. No physics, rendering or
// sound. Engine is the host's part only (the example program and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Unity's check: a destroyed object counts as false.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as GameObject) ?? ((Component)target).gameObject).keep = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			List<GameObject> arbol = Tree().ToList();
			List<bool> antes = arbol.Select(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			for (int i = 0; i < arbol.Count; i++)
				if (arbol[i].activeInHierarchy != antes[i])
					foreach (MonoBehaviour b in arbol[i].components.OfType<MonoBehaviour>().ToList()) b.Enable(arbol[i].activeInHierarchy);
		}

		// This object and all below it.
		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) b.Enable(true);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// A message no script handles does nothing here; Unity by default logs an error for a
		/// SendMessage without a receiver.
		/// </summary>
		public void SendMessage(string methodName, params object[] value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
		}

		internal void Destroy()
		{
			SetActive(false);
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call("OnDestroy");
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform padre;
		/// <summary>
		/// A plain field: children keep their positions when their parent moves, unlike Unity,
		/// where they follow it.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Transform parent
		{
			get => padre;
			set { padre?.children.Remove(this); padre = value; padre?.children.Add(this); }
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		/// <summary>
		/// Adds to the Euler angles instead of composing rotations as Unity does; the two agree for
		/// a turn about the up axis when pitch and roll are zero.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) { eulerAngles = eulerAngles + axis * angle; }

		// Yaw and pitch towards the point; roll is cleared.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			eulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0f);
		}
	}

	public class MonoBehaviour : Component
	{
		private bool despierto;
		internal bool started;
		private static readonly Dictionary<(Type, string, int), MethodInfo> metodos = new Dictionary<(Type, string, int), MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public static void print(object message) { Console.WriteLine(message); }

		// Calls a lifecycle or message method by name, private ones included; an IEnumerator one
		// runs as a coroutine. An exception is printed and the frame goes on, as in Unity.
		internal void Call(string method, params object[] args)
		{
			var clave = (GetType(), method, args.Length);
			if (!metodos.TryGetValue(clave, out MethodInfo m))
				metodos[clave] = m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) return;
			try
			{
				if (m.Invoke(this, args) is IEnumerator e) StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Engine.Log(e.InnerException); }
		}

		internal void Enable(bool on)
		{
			if (on && !despierto) { despierto = true; Call("Awake"); }
			Call(on ? "OnEnable" : "OnDisable");
			if (!on) Engine.coroutines.ForEach(c => c.stopped |= c.owner == this);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped;
		private double hasta;
		private int frame;

		internal bool Ready => !stopped && Engine.frame > frame && Engine.time >= hasta - 1e-4;

		// Runs to the next yield; stopped once the routine has ended.
		internal void Step()
		{
			try
			{
				stopped = !routine.MoveNext();
			}
			catch (Exception e) { Engine.Log(e); stopped = true; }
			frame = Engine.frame;
			// Only WaitForSeconds delays the routine; any other yielded value, a nested Coroutine
			// included, waits one frame, while Unity waits for a nested coroutine to finish.
			hasta = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	// The host's part: registers scene builders, runs frames and releases keys.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static string pendingScene, activeScene = "";
		internal static double time;
		internal static int frame;

		public static IEnumerable<GameObject> Objects => objects;

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		// The key counts as released during the next frame only.
		public static void ReleaseKey(KeyCode key) { released.Add(key); }

		// True when a scene was loaded at the frame's end; its Start calls come in the next frame.
		public static bool Frame(float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			keysUp = released;
			released = new HashSet<KeyCode>();
			List<MonoBehaviour> vivos = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			// FixedUpdate runs exactly once per frame and LateUpdate never; Unity runs FixedUpdate
			// zero or more times per frame on its fixed step and calls LateUpdate after Update.
			foreach (string fase in new[] { "Start", "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in vivos)
				{
					bool toca = fase == "Start" ? !b.started : b.started;
					if (b.destroyed || !b.gameObject.activeInHierarchy || !toca) continue;
					b.started = true;
					b.Call(fase);
				}
			foreach (Coroutine c in coroutines.ToList())
				if (c.Ready) c.Step();
			coroutines.RemoveAll(c => c.stopped);
			keysUp.Clear();
			if (pendingScene == null) return false;
			Load();
			return true;
		}

		private static void Load()
		{
			string escena = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && !g.keep && !Ancestors(g).Any(x => x.keep)) g.Destroy();
			activeScene = escena;
			// A name no builder registered throws here; Unity logs an error instead and loads
			// nothing.
			scenes[escena]();
		}

		private static IEnumerable<GameObject> Ancestors(GameObject g)
		{
			for (Transform t = g.transform.parent; t != null; t = t.parent) yield return t.gameObject;
		}

		internal static void Log(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance(current, target);
			return d <= maxDistanceDelta || d == 0f ? target : current + (target - current) * (maxDistanceDelta / d);
		}
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	// Kept as Euler angles in degrees, 0 to 360, as Unity reads them back.
	public struct Quaternion
	{
		private Vector3 euler;
		public Vector3 eulerAngles => euler;
		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { euler = new Vector3(Grados(euler.x), Grados(euler.y), Grados(euler.z)) };
		}
		private static float Grados(float a) { a %= 360f; return a < 0f ? a + 360f : a; }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Component
	{
		public string state { get; private set; }
		public void Play(string stateName) { state = stateName; }
	}

	public class ParticleSystem : Component { }

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material propio;
		// Each renderer gets its own material on first use.
		public Material material => propio ??= new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; set; }
	}

	// Nothing is drawn; spheres keeps what was asked for.
	public static class Gizmos
	{
		public static readonly List<(Vector3 center, float radius)> spheres = new List<(Vector3, float)>();
		public static void DrawSphere(Vector3 center, float radius) { spheres.Add((center, radius)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	// A load takes effect at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		/// <summary>
		/// Returns nothing, where Unity returns an AsyncOperation; the load completes at the
		/// frame's end like LoadScene.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
