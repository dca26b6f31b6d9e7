// Stand-in for the Unity engine: objects, components and behaviours, only what the game's scripts
// call. A destroyed object equals null as in the engine; positions are world positions, a
// clone's fields that point at other objects are not remapped, and coroutines and Invokes run on
// until their object is destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal virtual bool Destroyed => destroyed;
		public virtual string name { get; set; }

		static bool Alive (Object o) => (object)o != null && !o.Destroyed;
		public static bool operator == (Object a, Object b) => (object)a == null ? !Alive (b) : (object)b == null ? !Alive (a) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => Alive (o);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Only a GameObject can be cloned here: a component original gives a null GameObject and
		/// throws. Unity instead clones the component's object and returns the copy's component.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object => (T)(Object)(original as GameObject).Clone (position, rotation);

		public static T[] FindObjectsOfType<T> () where T : Object => GameObject.live.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) : this (name, false) { }

		/// <summary>A prefab (prefab true) stays out of the scene until it is instantiated.</summary>
		public GameObject (string name, bool prefab)
		{
			this.name = name;
			components.Add (transform = new Transform { gameObject = this });
			if (!prefab)
				live.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating wakes inactive behaviours with Awake, but no OnEnable or OnDisable is ever
		/// called, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value)
				foreach (var g in live.ToArray ())
					g.Wake ();
		}

		void Wake ()
		{
			if (activeInHierarchy && live.Contains (this))
				foreach (var c in components.OfType<MonoBehaviour> ().ToArray ())
					c.Wake ();
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			Wake ();
			return c;
		}

		/// <summary>
		/// Child objects are not copied, because a child's Transform is not in the parent's
		/// components; Unity clones the whole hierarchy.
		/// </summary>
		internal GameObject Clone (Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject (name + "(Clone)") { tag = tag, activeSelf = activeSelf };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = transform.localScale;
			foreach (var c in components.Skip (1))
				clone.components.Add (c.CloneTo (clone));
			clone.Wake ();
			return clone;
		}

		public bool CompareTag (string tag) => this.tag == tag;
		public static GameObject FindGameObjectWithTag (string tag) => live.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
		/// <summary>
		/// Only exact names match here, whereas Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => live.FirstOrDefault (g => g.activeInHierarchy && g.name == name);

		public void SendMessage (string methodName) { Send (methodName); }
		public void SendMessage (string methodName, object value) { Send (methodName, value); }

		void Send (string methodName, params object[] args)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var c in components.OfType<MonoBehaviour> ().ToArray ())
					received |= c.Call (methodName, args);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override bool Destroyed => gameObject.destroyed;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public bool CompareTag (string tag) => gameObject.CompareTag (tag);

		internal virtual Component CloneTo (GameObject owner)
		{
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]> ();
		internal bool awoken, started;
		List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)> ();

		internal override Component CloneTo (GameObject owner)
		{
			var c = (MonoBehaviour)base.CloneTo (owner);
			c.awoken = c.started = false;
			c.routines = new List<(IEnumerator, float)> ();
			return c;
		}

		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
		}

		/// <summary>Calls the named method, public or not, whose parameters fit args; a method that
		/// returns IEnumerator starts as a coroutine. An exception is logged, as the engine does.</summary>
		internal bool Call (string name, params object[] args)
		{
			var key = (GetType (), name);
			if (!methods.TryGetValue (key, out var named))
				methods [key] = named = GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where (m => m.Name == name).ToArray ();
			var method = named.FirstOrDefault (m => m.GetParameters ().Length == args.Length && (args.Length == 0 || m.GetParameters () [0].ParameterType.IsInstanceOfType (args [0])));
			if (method == null)
				return false;
			Guard (() => {
				if (method.Invoke (this, args) is IEnumerator routine)
					StartCoroutine (routine);
			});
			return true;
		}

		static void Guard (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Debug.LogError (e is TargetInvocationException ? e.InnerException : e);
			}
		}

		public void StartCoroutine (IEnumerator routine)
		{
			bool more = false;
			Guard (() => more = routine.MoveNext ());
			if (more)
				routines.Add ((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2)));
		}

		internal void RunRoutines ()
		{
			foreach (var r in routines.ToArray ())
				if (Time.time >= r.at) {
					routines.Remove (r);
					StartCoroutine (r.routine);
				}
		}

		public void Invoke (string methodName, float time)
		{
			StartCoroutine (Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
