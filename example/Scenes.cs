// The host's part that a Unity project's editor would hold: the prefabs, with their inspector values,
// and the scenes in build order, each with only the objects that the scripts look up, are handed or
// act on. Nothing is drawn: an object with a Renderer is shown by name and position.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Setup runs once, before any scene is loaded, so every object it makes is an asset that never
/// joins Engine.objects and is never updated or printed; the scene builders run later, while
/// Engine.building is true, so what they make belongs to the loaded scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each tank layer is paired with its own side's shell layer by the two IgnoreLayerCollision
	/// calls in Setup.
	/// </summary>
	const int PlayerLayer = 8, PlayerShellLayer = 9, EnemyLayer = 10, EnemyShellLayer = 11;

	/// <summary>
	/// These prefabs are kept so that each Level build hands the same assets to its new
	/// GameController.
	/// </summary>
	static GameObject player, enemyNormal, enemyFast, enemyStrong, powerup1, powerup2, powerup3, entry;

	/// <summary>Makes the prefabs and registers the scenes: StartMenu 0, Level1 1, Level2 2, then the boards.</summary>
	public static void Setup ()
	{
		// A tank and its own side's shells pass through each other.
		Physics.IgnoreLayerCollision (PlayerLayer, PlayerShellLayer);
		Physics.IgnoreLayerCollision (EnemyLayer, EnemyShellLayer);
		GameObject explosion = Explosion ("Explosion"), tankExplosion = Explosion ("TankExplosion");
		// The clip only carries a name, which the stub's PlayClipAtPoint writes to the log.
		AudioClip boom = new AudioClip { name = "TankDestroyed" };

		// Shells get a 1 by 1 footprint and tanks a 6 by 6 one.
		GameObject playerShell = Body ("tankkiAmmus", "tankkiAmmus", PlayerShellLayer, 1f);
		PlayerBullets playerBullets = playerShell.AddComponent<PlayerBullets> ();
		playerBullets.ExplosionGO = explosion;
		playerBullets.Speed = 20f;
		GameObject enemyShell = Body ("vihuAmmus", "vihuAmmus", EnemyShellLayer, 1f);
		EnemyBullets enemyBullets = enemyShell.AddComponent<EnemyBullets> ();
		enemyBullets.ExplosionGO = explosion;
		enemyBullets.Speed = 20f;
		GameObject shield = new GameObject ("Shield");
		shield.AddComponent<Renderer> ();
		shield.AddComponent<ShieldDestroyer> ();

		player = Body ("Player", "Player", PlayerLayer, 6f);
		Player tank = player.AddComponent<Player> ();
		tank.maxSpeed = 10f;
		tank.PlayerBullets = playerShell;
		tank.ShieldGO = shield;
		tank.TankExplosionGO = tankExplosion;
		player.AddComponent<AudioSource> ();

		// The speeds and firing rates that each enemy class names.
		EnemyNormal normal = Tank<EnemyNormal> ("EnemyNormal", 6f, 3f, enemyShell);
		normal.TankExplosionGO = tankExplosion;
		normal.destroy = boom;
		EnemyFast fast = Tank<EnemyFast> ("EnemyFast", 10f, 2f, enemyShell);
		fast.TankExplosionGO = tankExplosion;
		fast.destroy = boom;
		EnemyStrong strong = Tank<EnemyStrong> ("EnemyStrong", 3f, 4f, enemyShell);
		strong.TankExplosionGO = tankExplosion;
		strong.destroy = boom;
		// The GameController fields take GameObjects, so the components are traded for their
		// objects here.
		enemyNormal = normal.gameObject;
		enemyFast = fast.gameObject;
		enemyStrong = strong.gameObject;

		powerup1 = Powerup<Powerup1> ("YellowPowerup");
		powerup2 = Powerup<Powerup2> ("GoldPowerup");
		powerup3 = Powerup<Powerup3> ("TealPowerup");

		// A copy of a child keeps its own name, without "(Clone)", so each copied entry still has
		// children named Username and Score.
		entry = new GameObject ("Entry");
		foreach (string part in new[] { "Username", "Score" }) {
			new GameObject (part).AddComponent<Text> ().transform.SetParent (entry.transform);
		}

		// The order of these calls sets the index handed to OnLevelWasLoaded: Scoreboard is 3,
		// Level1Victoryboard 4, Level2Victoryboard 5 and Highscores 6.
		SceneManager.AddScene ("StartMenu", StartMenu);
		SceneManager.AddScene ("Level1", () => Level (false));
		SceneManager.AddScene ("Level2", () => Level (true));
		SceneManager.AddScene ("Scoreboard", () => Board (false));
		SceneManager.AddScene ("Level1Victoryboard", () => Board (true));
		SceneManager.AddScene ("Level2Victoryboard", () => Board (true));
		SceneManager.AddScene ("Highscores", Highscores);
	}

	/// <summary>
	/// The box is size by size in X and Z and 10 high in Y.
	/// </summary>
	static GameObject Body (string name, string tag, int layer, float size)
	{
		GameObject body = new GameObject (name) { tag = tag, layer = layer };
		body.AddComponent<Renderer> ();
		body.AddComponent<Rigidbody> ();
		body.AddComponent<BoxCollider> ().size = new Vector3 (size, 10f, size);
		return body;
	}

	/// <summary>
	/// Every enemy class shares the tag Enemy, EnemyLayer, a 6-unit box and the same shell prefab;
	/// only the speed and firing speed differ.
	/// </summary>
	static T Tank<T> (string name, float speed, float firingSpeed, GameObject shell) where T : Enemy, new()
	{
		T enemy = Body (name, "Enemy", EnemyLayer, 6f).AddComponent<T> ();
		enemy.speed = speed;
		enemy.firingSpeed = firingSpeed;
		enemy.EnemyBullets = shell;
		return enemy;
	}

	/// <summary>Lies flat, like the top-down sprites, so that its local Y is world Z.</summary>
	static GameObject Explosion (string name)
	{
		GameObject explosion = new GameObject (name);
		explosion.transform.eulerAngles = new Vector3 (90f, 0f, 0f);
		explosion.AddComponent<Renderer> ();
		explosion.AddComponent<AnimationDestroyer> ();
		// The length of 0.5 s is counted from the copy's Awake, which Instantiate calls; the end
		// message then goes to every script on the explosion, AnimationDestroyer among them.
		explosion.AddComponent<Animation> ().endMessage = "DestroyGameObject";
		return explosion;
	}

	/// <summary>
	/// The box is a 4 by 4 trigger; a powerup gets no Rigidbody.
	/// </summary>
	static GameObject Powerup<T> (string name) where T : Component, new()
	{
		GameObject powerup = new GameObject (name);
		powerup.AddComponent<Renderer> ();
		BoxCollider box = powerup.AddComponent<BoxCollider> ();
		box.size = new Vector3 (4f, 10f, 4f);
		box.isTrigger = true;
		powerup.AddComponent<T> ();
		return powerup;
	}

	/// <summary>
	/// The block's centre sits at height 4.9, and its box is width by depth in X and Z. With drawn
	/// false it has no Renderer, so Program.Screen never prints it.
	/// </summary>
	static GameObject Block (string name, string tag, float x, float z, float width, float depth, bool drawn = true)
	{
		GameObject block = new GameObject (name) { tag = tag };
		block.transform.position = new Vector3 (x, 4.9f, z);
		block.AddComponent<BoxCollider> ().size = new Vector3 (width, 10f, depth);
		if (drawn) {
			block.AddComponent<Renderer> ();
		}
		return block;
	}

	/// <summary>
	/// A null parent leaves the button at the root of the scene.
	/// </summary>
	static Button Button (string name, Transform parent, Action click)
	{
		GameObject button = new GameObject (name);
		button.transform.SetParent (parent);
		Button control = button.AddComponent<Button> ();
		control.onClick.AddListener (click);
		return control;
	}

	static Text Label (string name, Transform parent, string text)
	{
		GameObject label = new GameObject (name);
		label.transform.SetParent (parent);
		Text control = label.AddComponent<Text> ();
		control.text = text;
		return control;
	}

	static AudioSource Sound (string name) => new GameObject (name).AddComponent<AudioSource> ();

	static void StartMenu ()
	{
		StartMenu menu = new GameObject ("Menu").AddComponent<StartMenu> ();
		menu.bGMusic = Sound ("MenuMusic");
		menu.startText = Button ("Start", null, menu.LoadLevel);
		menu.highScores = Button ("High scores", null, menu.HighScorePress);
		menu.exitText = Button ("Exit", null, menu.ExitPress);
		// While this Canvas is disabled, Engine.Shown is false for Question, Yes and No, so they
		// are neither printed nor clickable.
		menu.exitMenu = new GameObject ("Exit dialog").AddComponent<Canvas> ();
		Label ("Question", menu.exitMenu.transform, "Quit the game? (y/n)");
		menu.yes = Button ("Yes", menu.exitMenu.transform, menu.ExitGame);
		menu.no = Button ("No", menu.exitMenu.transform, menu.NoPress);
		menu.loading = Label ("Loading", null, "Loading...");
		new GameObject ("ScoreManager").AddComponent<ScoreManager> ();
	}

	static void Level (bool second)
	{
		GameObject controller = new GameObject ("GameController");
		// victoryShouts is set through a cast on each branch below, because the field is reached
		// through Level1 or Level2 and not through GameController.
		GameController game = second ? controller.AddComponent<Level2> () : controller.AddComponent<Level1> ();
		AudioSource shouts = Sound ("VictoryShouts");
		if (game is Level2 level2) {
			level2.victoryShouts = shouts;
		} else {
			((Level1)game).victoryShouts = shouts;
		}
		game.Player = player;
		game.EnemyNormal = enemyNormal;
		game.EnemyFast = enemyFast;
		game.EnemyStrong = enemyStrong;
		game.Powerup1 = powerup1;
		game.Powerup2 = powerup2;
		game.Powerup3 = powerup3;
		// The base and its wider shield share the position (0, -65); the base is 8 by 8 and the
		// shield 14 by 14.
		Block ("tukikohta", "Untagged", 0f, -65f, 8f, 8f).AddComponent<BaseScript> ();
		Block ("tukikohtaShield", "Untagged", 0f, -65f, 14f, 14f);
		new GameObject ("Viholliset");
		// Each vector packs x, width and z: (0, 12, -55) gives a wall 12 wide and 4 deep at x 0, z
		// -55.
		foreach (Vector3 wall in new[] { new Vector3 (0f, 12f, -55f), new Vector3 (-21f, 8f, -45f), new Vector3 (21f, 8f, -45f), new Vector3 (-40f, 8f, 20f), new Vector3 (40f, 8f, 20f) }) {
			Block ("Wall", "sisaseina", wall.x, wall.z, wall.y, 4f).AddComponent<Walls> ();
		}
		// The four undrawn borders, 6 thick, have their inner faces at x ±87 and z ±72. The
		// 186-wide borders reach past the side ones at the corners.
		Block ("Border", "ulkoseina", -90f, 0f, 6f, 160f, false);
		Block ("Border", "ulkoseina", 90f, 0f, 6f, 160f, false);
		Block ("Border", "ulkoseina", 0f, 75f, 186f, 6f, false);
		Block ("Border", "ulkoseina", 0f, -75f, 186f, 6f, false);
		Label ("Lives", null, "").gameObject.AddComponent<DisplayLives> ();
		new GameObject ("Pause").AddComponent<PauseScript> ();
	}

	/// <summary>
	/// Both victoryboards pass true and share this builder, so they are built the same way.
	/// </summary>
	static void Board (bool victory)
	{
		GameObject board = new GameObject ("Save and continue");
		ScoreList list = board.AddComponent<ScoreList> ();
		list.victory = victory;
		list.playerScoreEntryPrefab = entry;
		list.victoryMusic = Sound ("VictoryMusic");
		list.lossMusic = Sound ("LossMusic");
		// The board's own object is the Save and continue button.
		board.AddComponent<Button> ().onClick.AddListener (list.SaveScoreAndContinue);
		GameObject name = new GameObject ("Name");
		// Program's type command fills the first InputField it finds, which is this one on a board
		// scene.
		name.AddComponent<InputField> ();
		name.AddComponent<NameInputScript> ();
		Button ("Save and quit", null, list.SaveScoreAndQuit);
	}

	static void Highscores ()
	{
		// This makes two lists, Level 1 and Level 2, each with its level number and the shared
		// entry prefab.
		for (int level = 1; level <= 2; level++) {
			HighscoreList list = new GameObject ("Level " + level).AddComponent<HighscoreList> ();
			list.level = level;
			list.playerScoreEntryPrefab = entry;
		}
	}
}
