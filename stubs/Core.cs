// Stand-in for the Unity engine (UnityEngine): objects, components, messages and coroutines.
// The frame loop that drives them is Engine, in Engine.cs; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		// Activating runs each behaviour's Awake (the first time) and OnEnable; deactivating runs
		// OnDisable and stops the object's coroutines.
		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			active = value;
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
				if (value) b.Wake(); else b.Sleep();
			if (!value) Engine.StopCoroutines(c => c.owner.gameObject == this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// The component's own name stays null here, whereas Unity's Component.name gives its
			// object's name.
			T c = new T { gameObject = this };
			components.Add(c);
			if (active && c is Behaviour b) b.Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the method of that name, public or not, on each script of the object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// options is ignored, so a message no script takes passes silently here, where Unity
			// logs an error under RequireReceiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}

		/// <summary>
		/// Matches the plain name only, whereas Unity also reads a name holding / as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.active && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.active && g.tag == tag);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		/// <summary>
		/// Read-only here, whereas Unity's Component.tag can also be set.
		/// </summary>
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);

		// The object first, then each parent in turn.
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = transform; t; t = t.parent) t.gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.active) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool live => isEnabled && gameObject.active;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			if (isEnabled) Engine.Call(this, "OnEnable");
		}

		internal void Sleep()
		{
			if (isEnabled && awoken) Engine.Call(this, "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);

		public void Invoke(string methodName, float time) => Engine.Later(time, this, () => Engine.Call(this, methodName));

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(Engine.Call(this, methodName) as IEnumerator);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		// Links only: a child neither moves nor activates with its parent.
		public Transform parent;

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// A running coroutine: it resumes in a later frame once its WaitForSeconds has passed in game
	// time, or the Coroutine it yielded has ended.
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		int frame;
		float until;
		Coroutine waitFor;

		internal bool ready => frame < Engine.frame && Time.time >= until && (waitFor == null || waitFor.done);

		internal void Advance()
		{
			frame = Engine.frame;
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				done = true;
			}
			if (done) return;
			until = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			waitFor = routine.Current as Coroutine;
		}
	}
}
