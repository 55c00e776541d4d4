// Stand-in for Unity's engine (UnityEngine), not Unity itself: the scene, components, the frame loop
// and the small services that the game's scripts, the example and the tests call. Only those members
// exist. The host (example/ or a test) builds the scene and calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Copies a GameObject and its components into the scene as NAME(Clone). A field that
		/// referred to the original object or one of its components refers to the copy's.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.components.Clear();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [source] = copy };
			foreach (var c in source.components)
			{
				var clone = c.Clone();
				map[c] = clone;
				copy.components.Add(clone);
			}
			foreach (var clone in copy.components)
				for (var type = clone.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(clone) is object value && map.TryGetValue(value, out var mapped))
							field.SetValue(clone, mapped);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return copy;
		}

		/// <summary>Takes a GameObject out of the scene, or a component off its object, after t seconds
		/// of game time, at the end of the frame.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj != null)
				Engine.destroys.Add(new Engine.Timed(obj, null, null, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public void SetActive(bool value) => active = value;
		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();

		/// <summary>The active scene object of that name, or null.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>Calls the method of that name, public or not, on every behaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				b.Call(methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;

		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		internal override Component Clone()
		{
			var copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time) =>
			Engine.invokes.Add(new Engine.Timed(this, methodName, null, Time.time + time));

		/// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		public static void print(object message) => Debug.Log(message);

		/// <summary>Calls a method by name, public or not, as Unity does. An exception is logged and the
		/// frame goes on, as in Unity.</summary>
		internal void Call(string methodName, params object[] args)
		{
			var key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null)
				return;
			try { method.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}
	}

	/// <summary>The host's side of the stand-in: the scene and one call a frame.</summary>
	public static class Engine
	{
		internal sealed class Timed
		{
			public readonly Object owner; public readonly string method; public readonly IEnumerator routine;
			public readonly float due; public readonly int frame = Engine.frame;
			public Timed(Object owner, string method, IEnumerator routine, float due) { this.owner = owner; this.method = method; this.routine = routine; this.due = due; }
			public bool Due => due <= Time.time && frame < Engine.frame;
		}

		/// <summary>The scene's objects, active or not. A host takes a prefab out of this list.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Builds the scene of a level index; called by LoadLevel.</summary>
		public static Action<int> sceneBuilder;
		internal static readonly List<Timed> invokes = new List<Timed>(), coroutines = new List<Timed>(), destroys = new List<Timed>();
		internal static int pendingLevel = -1;
		static int frame;

		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Behaviours())
				b.Call("Update");
			Physics.Move(Time.deltaTime);
			foreach (var t in invokes.Where(t => t.Due).ToList())
			{
				invokes.Remove(t);
				if (InScene(t.owner))
					((MonoBehaviour)t.owner).Call(t.method);
			}
			foreach (var t in coroutines.Where(t => t.Due).ToList())
			{
				coroutines.Remove(t);
				if (InScene(t.owner))
					Resume((MonoBehaviour)t.owner, t.routine);
			}
			GUI.drawn.Clear();
			foreach (var b in Behaviours())
				b.Call("OnGUI");
			Input.EndFrame();
			foreach (var t in destroys.Where(t => t.due <= Time.time).ToList())
			{
				destroys.Remove(t);
				if (t.owner is GameObject go)
					objects.Remove(go);
				else if (t.owner is Component c)
					c.gameObject.components.Remove(c);
			}
			if (pendingLevel >= 0)
				LoadLevel(pendingLevel);
		}

		/// <summary>Takes every object out of the scene and builds level n in its place.</summary>
		public static void LoadLevel(int n)
		{
			pendingLevel = -1;
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			Application.loadedLevel = n;
			sceneBuilder?.Invoke(n);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					coroutines.Add(new Timed(owner, null, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
			catch (Exception e) { Debug.Log(e); }
		}

		static bool InScene(Object o) => objects.Contains(((Component)o).gameObject);

		internal static List<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}

	/// <summary>Stored values, written to playerprefs.txt in the working folder by Save and read back
	/// at first use.</summary>
	public static class PlayerPrefs
	{
		const string File = "playerprefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (System.IO.File.Exists(File))
						foreach (var parts in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
							values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
				}
				return values;
			}
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static void DeleteAll() => values = new Dictionary<string, object>();

		public static void Save() =>
			System.IO.File.WriteAllLines(File, Values.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "string")}\t{p.Value}"));
	}

	public static class Resources
	{
		/// <summary>The PNG Resources/PATH.png beside the program as a Texture with the size from its
		/// header, or null where there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!System.IO.File.Exists(file))
				return null;
			var header = new byte[24];
			using (var stream = System.IO.File.OpenRead(file))
				stream.ReadExactly(header);
			int Read(int at) => header[at] << 24 | header[at + 1] << 16 | header[at + 2] << 8 | header[at + 3];
			return new Texture { name = path, width = Read(16), height = Read(20) };
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>The device: nothing happens here.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	public enum AndroidActivityIndicatorStyle { Large = 0 }

	public class AndroidJavaClass { }

	public class AndroidJavaObject { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public enum ScaleMode { ScaleToFit = 2 }

	public enum KeyCode { Escape = 27 }
}
