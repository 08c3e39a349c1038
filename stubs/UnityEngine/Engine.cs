// A stand-in for the Unity engine: the frame loop that the host drives, messages, coroutines,
// invokes, input, time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double next, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Invoke> invokes = new List<Invoke> ();
		internal static readonly List<Object> destroyed = new List<Object> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static bool building;
		static int frame;

		/// <summary>Runs up to n frames of 0.02 s holding these keys, then releases them; stops early when the game quits.</summary>
		public static void Frames (int n, params string[] keys)
		{
			Application.quitCalled = false;
			for (int i = 0; i < n && !Application.quitCalled; i++) {
				Frame (keys);
			}
			Input.Hold (new string[0]);
		}

		static void Frame (string[] keys)
		{
			frame++;
			Input.Hold (keys);
			Time.now += 0.02 * Time.timeScale;
			if (Input.GetKeyDown ("return") && Button.selected != null && Shown (Button.selected)) {
				Button.selected.onClick.Invoke ();
			}
			List<MonoBehaviour> behaviours = Behaviours ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started && Runs (b))) {
				b.started = true;
				Call (b, "Start", null);
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.started && Runs (b))) {
				Call (b, "Update", null);
			}
			foreach (Invoke i in invokes.ToArray ().Where (i => Time.Reached (i.next))) {
				i.next += i.rate;
				Call (i.owner, i.method, null);
			}
			foreach (Coroutine c in coroutines.ToArray ().Where (c => !c.done && frame >= c.wakeFrame && Time.Reached (c.wakeTime))) {
				Step (c);
			}
			coroutines.RemoveAll (c => c.done);
			Physics.Simulate (0.02f * Time.timeScale);
			foreach (Object o in destroyed.ToArray ()) {
				if (o is GameObject g) {
					Remove (g);
				} else if (o is Component component) {
					component.gameObject.components.Remove (component);
				}
			}
			destroyed.Clear ();
			SceneManager.LoadPending ();
		}

		/// <summary>Enabled, on an active scene object, and under no disabled Canvas.</summary>
		public static bool Shown (Component c)
		{
			if (!c.enabled || !c.gameObject.activeInHierarchy || c.gameObject.gone) {
				return false;
			}
			for (Transform t = c.transform; t != null; t = t.parent) {
				Canvas canvas = t.GetComponent<Canvas> ();
				if (canvas != null && !canvas.enabled) {
					return false;
				}
			}
			return true;
		}

		static bool Runs (MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains (b);

		internal static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		/// <summary>Calls the message on the most derived class that declares it, public or not; an exception is logged, as the engine does.</summary>
		internal static object Call (Component target, string name, object arg)
		{
			if (!methods.TryGetValue ((target.GetType (), name), out MethodInfo method)) {
				for (Type t = target.GetType (); t != null && method == null; t = t.BaseType) {
					method = t.GetMethod (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				}
				methods[(target.GetType (), name)] = method;
			}
			try {
				return method?.Invoke (target, method.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
				return null;
			}
		}

		/// <summary>To every script on the object; a method that returns IEnumerator runs as a coroutine.</summary>
		internal static void Send (GameObject target, string name, object arg)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (Call (b, name, arg) is IEnumerator routine) {
					b.StartCoroutine (routine);
				}
			}
		}

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) {
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		/// <summary>WaitForSeconds waits in scaled time; anything else waits for the next frame.</summary>
		static void Step (Coroutine c)
		{
			try {
				c.done = !c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				c.done = true;
			}
			c.wakeFrame = frame + 1;
			c.wakeTime = c.done || !(c.routine.Current is WaitForSeconds wait) ? 0.0 : Time.now + wait.seconds;
		}

		internal static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? original.name + "(Clone)" : original.name, true);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.SetActive (original.activeSelf);
			copy.transform.SetParent (parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				if (c.CopyTo (copy) is MonoBehaviour b) {
					b.started = false;
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform);
			}
			return copy;
		}

		internal static void Awake (GameObject target)
		{
			if (!target.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToArray ()) {
				Call (b, "Awake", null);
			}
			foreach (Transform child in target.transform.children.ToArray ()) {
				Awake (child.gameObject);
			}
		}

		/// <summary>Removes the object and its children at once, with their coroutines and invokes.</summary>
		internal static void Remove (GameObject target)
		{
			if (target.gone || !objects.Remove (target)) {
				return;
			}
			target.gone = true;
			target.transform.parent?.children.Remove (target.transform);
			foreach (Transform child in target.transform.children.ToArray ()) {
				Remove (child.gameObject);
			}
			foreach (Coroutine c in coroutines.Where (c => c.owner.gameObject == target)) {
				c.done = true;
			}
			invokes.RemoveAll (i => i.owner.gameObject == target);
		}
	}

	public static class Time
	{
		internal static double now;

		public static float time => (float)now;

		public static float timeScale { get; set; } = 1f;

		/// <summary>Whether that moment has come, by whole frames of 0.02 s.</summary>
		internal static bool Reached (double moment) => now >= moment - 1e-6;
	}

	public enum KeyCode
	{
		P
	}

	/// <summary>Keys and buttons by the engine's names (up, down, left, right, a, d, w, s, escape, return, p, y, n, Fire1).</summary>
	public static class Input
	{
		static HashSet<string> held = new HashSet<string> (), before = new HashSet<string> ();

		internal static void Hold (string[] keys)
		{
			before = held;
			held = new HashSet<string> (keys);
		}

		public static bool GetKey (string name) => held.Contains (name);

		public static bool GetKey (KeyCode key) => GetKey (Name (key));

		public static bool GetKeyDown (string name) => held.Contains (name) && !before.Contains (name);

		public static bool GetKeyDown (KeyCode key) => GetKeyDown (Name (key));

		public static bool GetButtonDown (string buttonName) => GetKeyDown (buttonName);

		/// <summary>-1, 0 or 1 from the arrow keys or their alternates a, d, s and w.</summary>
		public static float GetAxis (string axisName)
		{
			bool horizontal = axisName == "Horizontal";
			return (GetKey (horizontal ? "right" : "up") || GetKey (horizontal ? "d" : "w") ? 1f : 0f) - (GetKey (horizontal ? "left" : "down") || GetKey (horizontal ? "a" : "s") ? 1f : 0f);
		}

		/// <summary>The same as GetAxis: this stand-in does not smooth an axis.</summary>
		public static float GetAxisRaw (string axisName) => GetAxis (axisName);

		static string Name (KeyCode key) => key.ToString ().ToLowerInvariant ();
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		public static float value => (float)generator.NextDouble ();

		/// <summary>The upper bound is exclusive.</summary>
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);

		public static void LogError (object message) => Console.Error.WriteLine ("Error: " + message);
	}

	public class AsyncOperation
	{
		internal string scene;

		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		internal static bool quitCalled;

		public static string loadedLevelName { get; internal set; }

		public static event Action quitting;

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel (string name)
		{
			SceneManager.pending = name;
		}

		/// <summary>Loads at the end of the frame in which allowSceneActivation is true.</summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation operation = new AsyncOperation { scene = name };
			SceneManager.operations.Add (operation);
			return operation;
		}

		/// <summary>One scene is loaded at a time, so there is no other scene to unload.</summary>
		public static bool UnloadLevel (string name) => false;

		public static void Quit ()
		{
			quitCalled = true;
			quitting?.Invoke ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The host registers the scenes in build order, each with the code that builds it.</summary>
	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation> ();
		internal static string pending;

		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		internal static void LoadPending ()
		{
			string name = pending ?? operations.FirstOrDefault (o => o.allowSceneActivation)?.scene;
			if (name == null) {
				return;
			}
			pending = null;
			operations.Clear ();
			foreach (GameObject g in Engine.objects.Where (g => g.transform.parent == null && !g.kept).ToArray ()) {
				Engine.Remove (g);
			}
			int index = scenes.FindIndex (s => s.name == name);
			int first = Engine.objects.Count;
			Engine.building = true;
			scenes[index].build ();
			Engine.building = false;
			Application.loadedLevelName = name;
			foreach (GameObject g in Engine.objects.Skip (first).Where (g => g.transform.parent == null).ToArray ()) {
				Engine.Awake (g);
			}
			foreach (MonoBehaviour b in Engine.Behaviours ().Where (b => b.gameObject.activeInHierarchy)) {
				Engine.Call (b, "OnLevelWasLoaded", index);
			}
		}
	}
}
