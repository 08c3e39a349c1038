// The host's part: starts the game at the start menu, runs frames from the commands on standard
// input and prints a text screen after each, until input ends or the game quits.
//   N [KEY ...]   run N frames of 0.02 s holding those keys (up down left right a d w s escape return p y n Fire1)
//   click NAME    click the enabled button on the shown object NAME
//   type TEXT     put TEXT into the scene's input field
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	public static bool quit;
	static bool setUp;

	public static void Main ()
	{
		Start ();
		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			Run (line);
			Console.WriteLine (Screen ());
		}
	}

	/// <summary>Loads the start menu; the prefabs and scenes are made once.</summary>
	public static void Start ()
	{
		if (!setUp) {
			setUp = true;
			Scenes.Setup ();
			Application.quitting += () => quit = true;
		}
		quit = false;
		Application.LoadLevel ("StartMenu");
		Engine.Frames (1);
	}

	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		if (words[0] == "type") {
			Object.FindObjectOfType<InputField> ().text = line.Trim ().Substring (4).Trim ();
		} else if (words[0] == "click") {
			string name = line.Trim ().Substring (5).Trim ();
			Button button = Find<Button> ().FirstOrDefault (b => b.name == name && Engine.Shown (b));
			if (button == null) {
				Console.WriteLine ("No button " + name);
				return;
			}
			button.onClick.Invoke ();
			Engine.Frames (1);
		} else if (int.TryParse (words[0], out int frames)) {
			Engine.Frames (frames, words.Skip (1).ToArray ());
		} else {
			Console.WriteLine ("Unknown command: " + line);
		}
	}

	/// <summary>The scene and time, each drawn object, each shown button, the shown texts grouped by their parent, and the input field.</summary>
	public static string Screen ()
	{
		StringBuilder screen = new StringBuilder ();
		screen.AppendLine ($"== {Application.loadedLevelName}  time {Time.time:F2}");
		foreach (Renderer r in Find<Renderer> ().Where (r => r.enabled)) {
			screen.AppendLine ($"{r.name} {r.transform.position}");
		}
		string buttons = string.Join (" ", Find<Button> ().Where (Engine.Shown).Select (b => $"[{b.name}]"));
		if (buttons.Length > 0) {
			screen.AppendLine (buttons);
		}
		foreach (var row in Find<Text> ().Where (Engine.Shown).GroupBy (t => t.transform.parent ?? t.transform)) {
			Transform root = row.Key;
			while (root.parent != null) {
				root = root.parent;
			}
			screen.AppendLine ($"{root.name}: {string.Join (" ", row.Select (t => t.text))}");
		}
		foreach (InputField field in Find<InputField> ()) {
			screen.AppendLine ($"{field.name}: [{field.text}]");
		}
		return screen.ToString ();
	}

	static T[] Find<T> () where T : Object => Object.FindObjectsOfType (typeof (T)).Cast<T> ().ToArray ();
}
