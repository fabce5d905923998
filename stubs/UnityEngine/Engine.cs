// Stand-in for the Unity engine's core, plain and without a renderer or a physics solver: objects,
// components, parented transforms, the frame loop with coroutines, Instantiate and Destroy, and the
// host's side of it all (Engine: the build list, frames and held keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Copies the original's GameObject with all its components, active, at the root.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			// The copy has no children, and its components are shallow copies that share any
			// referenced objects. Unity keeps the source's active state, clones the whole
			// hierarchy and points references inside it at the copies.
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1))
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour m)
					m.awoken = m.started = false;
				copy.components.Add(k);
			}
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components.First(c => c.GetType() == original.GetType());
		}

		/// <summary>Removes the GameObject t seconds of scaled time later, at the end of that frame.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			// Only a GameObject can be destroyed here, so passing a component throws
			// InvalidCastException, where Unity removes just that component.
			var g = (GameObject)obj;
			float due = Time.time + t;
			if (!Engine.destroys.TryGetValue(g, out var at) || due < at)
				Engine.destroys[g] = due;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			// Deactivating calls no OnDisable here, unlike Unity.
			if (activeInHierarchy)
				foreach (var m in Engine.Behaviours().Where(m => m.awoken && Engine.IsUnder(m.transform, transform)))
					Engine.Call(m, "OnEnable");
		}

		/// <summary>
		/// A name that no script has does nothing here, where Unity logs an error by default.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(m, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; the frames go on with it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext())
				{
					Engine.coroutines.Remove(this);
					return;
				}
			}
			catch (Exception e)
			{
				Engine.coroutines.Remove(this);
				Engine.Report(owner, e);
				return;
			}
			frame = Engine.frameCount;
			resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Transform : Component
	{
		Vector3 _position;
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>The world position; moving a transform moves its children with it.</summary>
		public Vector3 position
		{
			get => _position;
			set
			{
				var d = value - _position;
				_position = value;
				foreach (var c in children)
					c.position += d;
			}
		}

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
	}

	/// <summary>The host's side: the build list, the current scene's objects, frames and held keys.</summary>
	public static class Engine
	{
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static int frameCount, pending = -1, active;

		public static void Hold(KeyCode key)
		{
			if (held.Add(key))
				pressed.Add(key);
		}

		public static void Release(KeyCode key) => held.Remove(key);

		/// <summary>Empties the scene and the engine's state, as at the start of a run.</summary>
		public static void Reset()
		{
			Clear();
			held.Clear();
			pressed.Clear();
			PlayerPrefs.ints.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
		}

		static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			pending = -1;
		}

		public static void Frame(float seconds)
		{
			frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			var list = Behaviours();
			// Awake waits for the next frame here, whereas Unity calls it on an active object as
			// soon as it is created or instantiated.
			foreach (var m in list.Where(m => !m.awoken && m.gameObject.activeInHierarchy))
			{
				m.awoken = true;
				Call(m, "Awake");
				Call(m, "OnEnable");
			}
			foreach (var m in list.Where(m => !m.started && m.gameObject.activeInHierarchy))
			{
				m.started = true;
				Call(m, "Start");
			}
			// The enabled flag is ignored, so a disabled script still gets Update and LateUpdate;
			// Unity skips them.
			foreach (var m in list.Where(m => m.gameObject.activeInHierarchy))
				Call(m, "Update");
			foreach (var c in coroutines.ToList())
				if (coroutines.Contains(c) && c.owner.gameObject.activeInHierarchy && frameCount > c.frame && Time.time >= c.resumeAt)
					c.Step();
			foreach (var m in list.Where(m => m.gameObject.activeInHierarchy))
				Call(m, "LateUpdate");
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d.Key);
				objects.RemoveAll(g => IsUnder(g.transform, d.Key.transform));
			}
			coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
			if (pending >= 0)
				Load(pending);
		}

		static void Load(int index)
		{
			Clear();
			active = index;
			Debug.Log($"scene {scenes[index].name} ({index})");
			scenes[index].build();
		}

		internal static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		internal static bool IsUnder(Transform t, Transform ancestor) => t != null && (t == ancestor || IsUnder(t.parent, ancestor));

		/// <summary>Calls a script's method by name, private or public; what it throws is printed.</summary>
		internal static void Call(MonoBehaviour m, string method, params object[] args)
		{
			var f = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			try
			{
				f?.Invoke(m, args);
			}
			catch (TargetInvocationException e)
			{
				Report(m, e.InnerException);
			}
		}

		internal static void Report(MonoBehaviour m, Exception e) => Debug.Log($"{m.GetType().Name} on {m.name}: {e.GetType().Name}: {e.Message}");
	}
}
