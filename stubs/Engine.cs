// Stand-in for the Unity engine (UnityEngine): the frame loop, game time, input, the application
// and saved preferences. Engine is the host's part, which no Unity type has: Unity itself would
// load a scene and run its frames; here the host builds the objects and calls Step or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const float frameTime = 1f / 32;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(float at, Object owner, Action action)> timers = new List<(float, Object, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static int frame;

		// One frame: Start for scripts that have not started, Update, then due Invokes and
		// Destroys, then coroutines, then OnAnimatorMove on objects with an enabled Animator. Game
		// time moves by seconds times Time.timeScale.
		public static void Step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.up = released;
			released = new HashSet<KeyCode>();
			List<Behaviour> all = objects.Where(g => g.active).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in all)
				if (b.live && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (Behaviour b in all)
				if (b.live && b.started) Call(b, "Update");
			foreach (var timer in timers.Where(t => t.at <= Time.time).ToList())
			{
				timers.Remove(timer);
				if (timer.owner) timer.action();
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.ready) c.Advance();
			coroutines.RemoveAll(c => c.done);
			foreach (Behaviour b in all)
				if (b.live && b.started && b.GetComponent<Animator>() is Animator animator && animator.live) Call(b, "OnAnimatorMove");
			Input.up = new HashSet<KeyCode>();
		}

		// Whole frames of frameTime for that many seconds; paused game time stands still meanwhile.
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / frameTime - 0.001); i > 0; i--) Step(frameTime);
		}

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			timers.Clear();
			released.Clear();
			frame = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			PlayerPrefs.DeleteAll();
		}

		// The host lets go of a key: Input.GetKeyUp answers true for it during the next frame.
		public static void ReleaseKey(KeyCode key) => released.Add(key);

		// Calls a method by name, public or not, with value when it takes one argument. An exception
		// is logged and the frame goes on.
		internal static object Call(Component target, string name, object value = null)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[(type, name)] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static void Later(float seconds, Object owner, Action action) => timers.Add((Time.time + seconds, owner, action));

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, done = routine == null };
			if (c.done) return c;
			c.Advance();
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.Where(c => match(c))) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		// At the end of the frame in which t seconds of game time have passed.
		internal static void Destroy(Object obj, float t)
		{
			Later(t, obj, () =>
			{
				if (obj is GameObject g)
				{
					if (g.active) foreach (Behaviour b in g.components.OfType<Behaviour>()) b.Sleep();
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
					StopCoroutines(c => c.owner.gameObject == g);
				}
				else if (obj is Component c)
				{
					if (c is Behaviour b && b.gameObject.active) b.Sleep();
					c.gameObject.components.Remove(c);
					StopCoroutines(r => r.owner == c);
				}
				obj.destroyed = true;
			});
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
	}

	// There are no scene files: a load only sets loadedLevel and prints, as do a URL and a quit.
	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return new AsyncOperation { progress = 1 };
		}

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Console.WriteLine("[engine] level " + index + " loaded");
		}

		public static void OpenURL(string url) => Console.WriteLine("[engine] open " + url);

		public static void Quit() => Console.WriteLine("[engine] quit");
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static void DeleteAll() => ints.Clear();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum WrapMode { Loop = 2 }
	public enum ForceMode { Impulse = 1 }
	public enum KeyCode { Escape = 27 }
	public enum RuntimePlatform { Android = 11 }
	public enum NavMeshPathStatus { PathComplete }

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
}
