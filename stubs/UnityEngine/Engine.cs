// Stand-in for the Unity engine: its frame loop, time, input set by the host, screen, settings
// store (PlayerPrefs, in memory), log and scene loading through builders that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Runs frames of a fixed Time.deltaTime: Start once, then Update, due Invokes and
	/// coroutines, LateUpdate, and at the end a scene that was asked for.</summary>
	public static class FrameLoop
	{
		public static void Step ()
		{
			Each (b => {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			});
			Each (b => b.Call ("Update"));
			foreach (var b in Behaviours ())
				b.RunRoutines ();
			Each (b => b.Call ("LateUpdate"));
			Time.time += Time.deltaTime;
			SceneManagement.SceneManager.LoadPending ();
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds; t += Time.deltaTime)
				Step ();
		}

		static List<MonoBehaviour> Behaviours () => GameObject.live.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();

		static void Each (Action<MonoBehaviour> action)
		{
			foreach (var b in Behaviours ())
				if (b.awoken && b.enabled && b.gameObject.activeInHierarchy)
					action (b);
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { LeftControl, RightControl }

	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static readonly bool[] mouseButtons = new bool[3];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static bool GetKey (KeyCode key) => keys.Contains (key);
		public static bool GetMouseButton (int button) => mouseButtons [button];
		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out var v) ? v : 0;
	}

	public static class Screen
	{
		public static int height = 640;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Application
	{
		public static void OpenURL (string url) { Console.WriteLine ("Opening " + url); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine ("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static int GetInt (string key) => values.TryGetValue (key, out var v) && v is int i ? i : 0;
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key) => values.TryGetValue (key, out var v) && v is string s ? s : "";
		public static void SetString (string key, string value) { values [key] = value; }
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void Save () { }
		public static void DeleteAll () { values.Clear (); }
	}

	public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static string pending;

		/// <summary>At the end of the frame every object of the scene is destroyed and the named
		/// scene is built.</summary>
		public static void LoadScene (string sceneName) { pending = sceneName; }

		internal static void LoadPending ()
		{
			if (pending == null)
				return;
			var scene = pending;
			pending = null;
			foreach (var g in GameObject.live)
				g.destroyed = true;
			GameObject.live.Clear ();
			if (builders.TryGetValue (scene, out var build))
				build ();
			else
				Debug.LogError ("Scene '" + scene + "' is not in the build");
		}
	}
}
