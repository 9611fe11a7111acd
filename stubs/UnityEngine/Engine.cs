// Plain stand-in for the Unity engine: game objects, behaviours and the player loop that the host
// drives. Only the members the game's scripts call; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		//シーンを切り替えても残す
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject owner = target as GameObject ?? ((Component)target).gameObject;
			owner.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(RectTransform));
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// Like Unity, only active objects are found.
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}

		// An engine component that the object lacks is added, as the scene would have it.
		public T GetComponent<T>() where T : Component
		{
			if (TryGetComponent(out T found)) { return found; }
			if (typeof(T).Assembly == typeof(GameObject).Assembly) { return (T)AddComponent(typeof(T)); }
			return null;
		}

		// The stand-in's objects have no children: the button's label is on the button itself.
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = (T)components.Find(c => c is T);
			return component != null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.FillPlaceholders(behaviour);
				Engine.behaviours.Add(behaviour);
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}
	}

	public class RectTransform : Transform
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		//メソッド名で遅延呼び出し
		public void Invoke(string methodName, float time)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, 0);
			Engine.invokes.Add(new Engine.Call(this, Time.time + time, () => Engine.Call.Run(method, this)));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Routine(this, routine));
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Call.Run(Engine.FindMethod(GetType(), methodName, 0), this));
		}

		// The value goes to the method as it is: a double given to a float parameter fails, as in Unity.
		public void StartCoroutine(string methodName, object value)
		{
			StartCoroutine((IEnumerator)Engine.Call.Run(Engine.FindMethod(GetType(), methodName, 1), this, value));
		}
	}

	/// <summary>
	/// The host's side of the engine: the scene table, the current scene's objects and the player
	/// loop (frames of a fixed 1/60 s: Start, Update, then due Invokes and coroutine steps).
	/// </summary>
	public static class Engine
	{
		public const float step = 1f / 60f;

		//シーン名からシーンを組み立てる表
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string sceneName { get; private set; }

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static long frame;
		internal static bool mouseDown;
		static string pendingScene;
		static AsyncOperation pendingOperation;

		internal class Call
		{
			public readonly MonoBehaviour owner;
			public readonly float due;
			public readonly Action action;

			public Call(MonoBehaviour owner, float due, Action action)
			{
				this.owner = owner;
				this.due = due;
				this.action = action;
			}

			public static object Run(MethodInfo method, object target, params object[] args)
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal class Routine
		{
			public readonly MonoBehaviour owner;
			public readonly IEnumerator body;
			public float due;
			public long dueFrame;

			public Routine(MonoBehaviour owner, IEnumerator body)
			{
				this.owner = owner;
				this.body = body;
			}
		}

		// Methods named by string are found whatever their access, as Unity does.
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameterCount) { return m; }
				}
			}
			throw new MissingMethodException(type.Name, name);
		}

		// Runs a coroutine to its next yield and notes when it goes on.
		internal static void Step(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext()) { return; }
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.due = wait == null ? 0f : Time.time + wait.seconds;
			routine.dueFrame = frame + 1;
			routines.Add(routine);
		}

		static bool IsDue(float due)
		{
			return Time.time + 0.0001f >= due;
		}

		// Fills each public field still null with a placeholder named after the field, for the
		// scenes that are not written.
		internal static void FillPlaceholders(MonoBehaviour behaviour)
		{
			foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType.IsArray)
				{
					Array array = (Array)field.GetValue(behaviour);
					for (int i = 0; array != null && array.Rank == 1 && i < array.Length; i++)
					{
						if (array.GetValue(i) == null) { array.SetValue(Placeholder(field.FieldType.GetElementType(), field.Name + "[" + i + "]"), i); }
					}
				}
				else if (field.GetValue(behaviour) == null)
				{
					field.SetValue(behaviour, Placeholder(field.FieldType, field.Name));
				}
			}
		}

		static object Placeholder(Type type, string name)
		{
			if (type == typeof(GameObject)) { return new GameObject(name); }
			if (type == typeof(Sprite)) { return new Sprite { name = name }; }
			if (type == typeof(AudioClip)) { return new AudioClip { name = name }; }
			if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Engine).Assembly) { return new GameObject(name).AddComponent(type); }
			return null;
		}

		//シーンを組み立てる（残すオブジェクト以外は消える）
		public static void LoadScene(string name)
		{
			Action build = scenes[name];
			objects.RemoveAll(o => !o.kept);
			behaviours.RemoveAll(b => !b.gameObject.kept);
			invokes.RemoveAll(c => !c.owner.gameObject.kept);
			routines.RemoveAll(r => !r.owner.gameObject.kept);
			sceneName = name;
			build();
		}

		internal static AsyncOperation RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) { throw new ArgumentException("Scene '" + name + "' is not in the scene table"); }
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		// Drops every object, kept ones too, and the time: the state of a new start.
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			frame = 0;
			pendingScene = null;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) { Frame(); }
		}

		// One frame with the mouse button down.
		public static void Tap()
		{
			mouseDown = true;
			try { Frame(); }
			finally { mouseDown = false; }
		}

		static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.started && b.gameObject.activeSelf && behaviours.Contains(b))
				{
					b.started = true;
					Message(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && b.gameObject.activeSelf && behaviours.Contains(b)) { Message(b, "Update"); }
			}
			foreach (Call call in invokes.ToArray())
			{
				if (IsDue(call.due) && invokes.Remove(call)) { call.action(); }
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (frame >= routine.dueFrame && IsDue(routine.due) && routines.Contains(routine)) { Step(routine); }
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
				pendingOperation.isDone = true;
			}
		}

		static void Message(MonoBehaviour behaviour, string name)
		{
			for (Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					Call.Run(m, behaviour);
					return;
				}
			}
		}
	}
}
