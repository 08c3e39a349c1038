using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine is one world, as in a game: the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a player would, from a new start menu, in a temporary working folder.</summary>
public abstract class Play
{
	static Play ()
	{
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		Console.SetError (TextWriter.Null);
	}

	protected Play ()
	{
		File.Delete ("level1.txt");
		File.Delete ("level2.txt");
		Program.Start ();
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines) {
			Program.Run (line);
		}
	}

	protected static void Until (Func<bool> done, int frames = 400)
	{
		for (int i = 0; i < frames && !done (); i++) {
			Program.Run ("1");
		}
		Assert.True (done ());
	}

	protected static void Scene (string name) => Until (() => Application.loadedLevelName == name);

	protected static void Level1 ()
	{
		Run ("click Start");
		Scene ("Level1");
	}

	protected static Player Tank => Object.FindObjectOfType<Player> ();

	protected static GameObject PlayerShell => Tank.PlayerBullets;

	protected static GameObject EnemyShell => Object.FindObjectOfType<GameController> ().EnemyNormal.GetComponent<Enemy> ().EnemyBullets;

	protected static GameObject Place (GameObject prefab, Vector3 at) => (GameObject)Object.Instantiate (prefab, at, Quaternion.identity);

	protected static T[] All<T> () where T : Object => Object.FindObjectsOfType (typeof (T)).Cast<T> ().ToArray ();
}
