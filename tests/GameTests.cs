/*
 * Plays the game end to end through Play's helpers. Each test starts from a new start menu with
 * the level save files deleted, feeds Program.Run lines of a frame count with an optional key,
 * click or typed text, then checks scene names, screen text, component fields, static flags and
 * score files. Shells and power-ups are dropped straight onto their targets with Place, so a hit
 * lands within the next frame without any aiming. Times in the checks follow from about 0.02 s a
 * frame: 51 frames give the 1.01 to 1.03 s checked for escape, and 100 frames make the two-second
 * waits.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Play's constructor deletes level1.txt and level2.txt and starts a new menu before each test, so
/// no test sees another test's saved times.
/// </summary>
public class GameTests : Play
{
	[Fact]
	public void StartMenu_starts_opens_high_scores_and_asks_before_quitting ()
	{
		// Exit first asks for confirmation, and the menu buttons are replaced by Yes and No until
		// an answer is given.
		Run ("1", "click Exit");
		Assert.Contains ("[Yes] [No]", Program.Screen ());
		Assert.DoesNotContain ("[Start]", Program.Screen ());
		// Pressing n answers No and brings the three menu buttons back.
		Run ("1 n");
		Assert.Contains ("[Start] [High scores] [Exit]", Program.Screen ());
		Assert.DoesNotContain ("[Yes]", Program.Screen ());
		Run ("click Exit", "click No", "click High scores");
		Assert.Equal ("Highscores", Application.loadedLevelName);
		// Escape on the high-score screen leads back to the menu, where Start shows the loading
		// label.
		Run ("1 escape", "1", "click Start");
		Assert.Contains ("Loading: Loading...", Program.Screen ());
		AudioSource music = Object.FindObjectOfType<StartMenu> ().bGMusic;
		// Ten frames after Start the menu music has begun to fade but is neither silent nor
		// untouched, hence the 0.5 to 0.99 window.
		Run ("10");
		Assert.InRange (music.volume, 0.5f, 0.99f);
		Level1 ();
		// A new start menu for each answer, so return and y are each checked on their own as
		// confirming the quit.
		Program.Start ();
		Run ("1", "click Exit", "1 return");
		Assert.True (Program.quit);
		Program.Start ();
		Run ("1", "click Exit", "1 y");
		Assert.True (Program.quit);
	}

	[Fact]
	public void Level_respawns_killed_tanks_up_to_their_totals_then_wins ()
	{
		Level1 ();
		Assert.NotNull (Tank);
		// One hit a frame, on each tank as it appears, so none lives to fire.
		for (int i = 0; i < 1500 && !Enemy.allDead; i++) {
			// Only the first tank found is hit each frame; the 1500-frame cap ends the loop if
			// Enemy.allDead never turns true.
			Enemy[] enemies = All<Enemy> ();
			if (enemies.Length > 0) {
				Place (PlayerShell, enemies[0].transform.position);
			}
			Run ("1");
		}
		// The kill counts must stop at the level's totals of 5 normal, 3 fast and 3 strong tanks,
		// 11 in all.
		Assert.Equal (new[] { 5, 3, 3 }, new[] { Enemy.killCountNormal, Enemy.killCountFast, Enemy.killCountStrong });
		Assert.True (((Level1)Object.FindObjectOfType<GameController> ()).victoryShouts.isPlaying);
		// After allDead the level waits: 99 frames later it is still Level1, and one more frame,
		// 100 in all or about 2 s, loads the victory board.
		Run ("99");
		Assert.Empty (All<Enemy> ());
		Assert.Equal ("Level1", Application.loadedLevelName);
		Run ("1");
		Assert.Equal ("Level1Victoryboard", Application.loadedLevelName);
		Assert.True (Object.FindObjectOfType<ScoreList> ().victoryMusic.isPlaying);
		// The Panzer IV row matches the 5 normal kills.
		Assert.Contains ("Panzer IV 5", Program.Screen ());
	}

	[Fact]
	public void Escape_ends_the_round_after_two_seconds_with_the_elapsed_time ()
	{
		Level1 ();
		// Escape comes on frame 51; the level then stays for 99 frames and changes on the 100th
		// after escape, about 2 s.
		Run ("50", "1 escape", "99");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Run ("1");
		Assert.Equal ("Scoreboard", Application.loadedLevelName);
		// The recorded time is the 51 frames up to escape, about 1.02 s, not the wait that follows
		// it.
		Assert.InRange (ScoreManager.sm.timeCompleted, 1.01f, 1.03f);
		Assert.Contains ("Save and continue: Time " + ScoreManager.sm.timeCompleted, Program.Screen ());
	}

	[Fact]
	public void Player_moves_without_diagonals_fires_one_shell_and_respawns_until_lives_run_out ()
	{
		Level1 ();
		Run ("1");
		Player tank = Tank;
		Vector3 start = tank.transform.position;
		// 20 frames of right move x by 4, 0.2 a frame; with up also held the tank keeps facing
		// right and z stays put, so there are no diagonal moves.
		Run ("10 right", "10 right up");
		Assert.Equal ("right", tank.facingDir);
		Assert.Equal (start.x + 4f, tank.transform.position.x, 2);
		Assert.Equal (start.z, tank.transform.position.z);
		// d also drives right: 10 more frames add 2.
		Run ("10 d");
		Assert.Equal (start.x + 6f, tank.transform.position.x, 2);
		// Two Fire1 presses on successive frames still leave a single shell, heading the way the
		// tank faces.
		Run ("10 up", "1 Fire1", "1 Fire1");
		Assert.Equal (start.z + 2f, tank.transform.position.z, 2);
		PlayerBullets shell = Assert.Single (All<PlayerBullets> ());
		Assert.Equal ("up", shell.direction);

		// An enemy shell on the tank costs one of its 3 lives, hides it, leaves an explosion and
		// puts it back at its start x.
		Place (EnemyShell, tank.transform.position);
		Run ("1");
		Assert.Equal (2, tank.playerLives);
		Assert.False (tank.GetComponent<Renderer> ().enabled);
		Assert.NotNull (GameObject.Find ("TankExplosion(Clone)"));
		Assert.Equal (start.x, tank.transform.position.x);
		// The tank shows again 25 frames after the hit.
		Run ("25");
		Assert.True (tank.GetComponent<Renderer> ().enabled);
		// Two more hits, 26 frames apart, use up the last lives; with 0 left the tank stays hidden
		// and the score board follows.
		for (int i = 0; i < 2; i++) {
			Place (EnemyShell, tank.transform.position);
			Run ("26");
		}
		Assert.Equal (0, tank.playerLives);
		Assert.False (tank.GetComponent<Renderer> ().enabled);
		Scene ("Scoreboard");
	}

	[Fact]
	public void Enemy_tanks_drive_fire_turn_at_walls_and_score_by_type ()
	{
		Level1 ();
		// Waits up to 200 frames for the first three tanks, the normal ones.
		Until (() => All<Enemy> ().Length == 3, 200);
		Enemy[] normals = All<Enemy> ();
		Vector3 before = normals[1].transform.position;
		Run ("10");
		// Positions are compared as strings, so only a change visible in Vector3.ToString counts
		// as movement.
		Assert.NotEqual (before.ToString (), normals[1].transform.position.ToString ());
		Assert.NotEmpty (All<EnemyBullets> ());

		Enemy turner = normals[0];
		// Placed facing down at this point, the tank must face another way within 50 frames.
		turner.transform.position = new Vector3 (60f, 4.9f, -67f);
		turner.facingDir = "down";
		Run ("50");
		Assert.NotEqual ("down", turner.facingDir);

		Place (PlayerShell, normals[1].transform.position);
		Run ("1");
		// A normal tank is worth 100.
		Assert.Equal (100, Tank.score);
		Until (() => All<EnemyStrong> ().Length == 1 && All<EnemyFast> ().Length == 1, 200);
		Place (PlayerShell, All<EnemyFast> ()[0].transform.position);
		Run ("1");
		// A fast tank adds 150, making 250.
		Assert.Equal (250, Tank.score);
		EnemyStrong strong = All<EnemyStrong> ()[0];
		// A strong tank takes three hits: the score is still 250 before each one, so only the
		// third kills it and adds 100.
		for (int hit = 1; hit <= 3; hit++) {
			Assert.Equal (250, Tank.score);
			Place (PlayerShell, strong.transform.position);
			Run ("1");
		}
		Assert.Equal (350, Tank.score);
		Assert.Equal (1, Enemy.killCountStrong);
	}

	[Fact]
	public void A_shell_explodes_on_a_wall_and_the_explosion_goes_when_its_animation_ends ()
	{
		Level1 ();
		Run ("1", "1 Fire1");
		// The player's first shell flies from the start position until it meets a wall, where an
		// explosion replaces it at the shell's height of 4.9.
		Until (() => GameObject.Find ("Explosion(Clone)") != null, 100);
		Assert.Null (GameObject.Find ("tankkiAmmus(Clone)"));
		Assert.Equal (4.9f, GameObject.Find ("Explosion(Clone)").transform.position.y, 2);
		// The explosion lasts 25 frames: still there after 24, gone after one more.
		Run ("24");
		Assert.NotNull (GameObject.Find ("Explosion(Clone)"));
		Run ("1");
		Assert.Null (GameObject.Find ("Explosion(Clone)"));
	}

	[Fact]
	public void Either_sides_shell_destroys_a_wall_block ()
	{
		Level1 ();
		Walls[] walls = All<Walls> ();
		// One shell of each side on two different blocks: both blocks go, and the rest must equal
		// the first three in FindObjectsOfType order, so the level is expected to start with
		// exactly five blocks.
		Place (EnemyShell, walls[3].transform.position);
		Place (PlayerShell, walls[4].transform.position);
		Run ("1");
		Assert.Equal (walls.Take (3), All<Walls> ());
	}

	[Fact]
	public void A_shell_on_the_base_ends_the_round ()
	{
		Level1 ();
		Run ("1");
		// A player shell on the base counts as a hit on it too.
		Place (PlayerShell, GameObject.Find ("tukikohta").transform.position);
		Run ("1");
		Assert.True (Object.FindObjectOfType<BaseScript> ().destroyed);
		// The scene changes to the score board within 101 frames, about 2 s.
		Run ("101");
		Assert.Equal ("Scoreboard", Application.loadedLevelName);
	}

	/// <summary>
	/// Counts all three power-up kinds together as one array of Objects.
	/// </summary>
	static Object[] Powerups () => All<Powerup1> ().Concat<Object> (All<Powerup2> ()).Concat (All<Powerup3> ()).ToArray ();

	[Fact]
	public void Power_ups_freeze_enemies_shield_the_player_and_the_base_then_come_again ()
	{
		Level1 ();
		float start = Time.time;
		// The level's own tanks are cleared as they come, before they fire.
		Until (() => All<Enemy> ().All (e => { Object.Destroy (e.gameObject); return true; }) && Powerups ().Length == 1, 300);
		float spawned = Time.time;
		// The first power-up appears 5 s into the level, with 5 frames of slack.
		Assert.InRange (spawned - start, 5f, 5.1f);
		GameController game = Object.FindObjectOfType<GameController> ();
		Player tank = Tank;

		Enemy frozen = Place (game.EnemyNormal, new Vector3 (0f, 4.9f, 30f)).GetComponent<Enemy> ();
		Run ("1");
		// Power-ups are placed on the tank so it picks them up on the next frame.
		Place (game.Powerup1, tank.transform.position);
		Run ("1");
		Assert.True (Enemy.isStopped);
		// The freeze holds for 250 more frames with no enemy shell fired, then lifts on the next,
		// about 5 s in all.
		Run ("250");
		Assert.True (Enemy.isStopped);
		Assert.Empty (All<EnemyBullets> ());
		Run ("1");
		Assert.False (Enemy.isStopped);
		Object.Destroy (frozen.gameObject);

		Place (game.Powerup2, tank.transform.position);
		Run ("1");
		Assert.NotNull (tank.transform.Find ("Shield(Clone)"));
		Place (EnemyShell, tank.transform.position);
		Run ("1");
		// The shield takes the hit, so all 3 lives remain.
		Assert.Equal (3, tank.playerLives);

		Place (game.Powerup3, tank.transform.position);
		Run ("1");
		// The base object is swapped for its shielded one, and the original is back within 500
		// frames, about 10 s.
		Assert.Null (GameObject.Find ("tukikohta"));
		Assert.NotNull (GameObject.Find ("tukikohtaShield"));
		Run ("500");
		Assert.NotNull (GameObject.Find ("tukikohta"));
		Assert.Null (GameObject.Find ("tukikohtaShield"));

		// The level's power-up goes 15 s after it appeared, as read from timeDestroyed, and the
		// next comes 20 s after that; by then the player's shield is gone.
		Until (() => Powerups ().Length == 0, 300);
		float gone = game.timeDestroyed;
		Assert.InRange (gone - spawned, 15f, 15.1f);
		Until (() => Powerups ().Length == 1, 1100);
		Assert.InRange (Time.time - gone, 20f, 20.1f);
		Assert.Null (tank.transform.Find ("Shield(Clone)"));
		// A round won while the shield stands in for the base ends 2 s later.
		Place (game.Powerup3, tank.transform.position);
		Run ("1");
		// Sets the win flag directly instead of killing the remaining tanks.
		Enemy.allDead = true;
		Run ("101");
		Assert.Equal ("Level1Victoryboard", Application.loadedLevelName);
	}

	[Fact]
	public void The_hud_shows_the_lives_left ()
	{
		Level1 ();
		Run ("2");
		// The HUD counts spare lives: the tank starts with 3 and shows 2, and one hit brings it to
		// 1.
		Assert.Contains ("Lives: 2", Program.Screen ());
		Place (EnemyShell, Tank.transform.position);
		Run ("3");
		Assert.Contains ("Lives: 1", Program.Screen ());
	}

	[Fact]
	public void P_pauses_and_resumes ()
	{
		Level1 ();
		// While paused, neither Time.time nor the tank moves; a second p resumes both.
		Run ("1 p");
		float time = Time.time;
		Vector3 at = Tank.transform.position;
		Run ("20 right");
		Assert.Equal (time, Time.time);
		Assert.Equal (at.x, Tank.transform.position.x);
		Run ("1 p", "10 right");
		Assert.True (Time.time > time);
		Assert.True (Tank.transform.position.x > at.x);
	}

	[Fact]
	public void Score_board_shows_the_round_saves_the_name_and_continues_quits_or_fades_out ()
	{
		Level1 ();
		// Ending the round with escape is a loss: every row shows zero kills and the loss music
		// plays.
		Run ("1 escape");
		Scene ("Scoreboard");
		string screen = Program.Screen ();
		foreach (string row in new[] { "Time", "Panzer IV 0", "Tiger I 0", "Panther 0" }) {
			Assert.Contains ("Save and continue: " + row, screen);
		}
		ScoreList board = Object.FindObjectOfType<ScoreList> ();
		Assert.True (board.lossMusic.isPlaying);
		Assert.False (board.victoryMusic.isPlaying);
		// The typed name is saved in level1.txt as Ann, a colon and the time, then Level2 loads;
		// Trim(',') takes commas off the ends before the check.
		Run ("type Ann", "click Save and continue");
		Scene ("Level2");
		Assert.StartsWith ("Ann:", File.ReadAllText ("level1.txt").Trim (','));

		Run ("1 escape");
		Scene ("Scoreboard");
		Run ("1");
		// The name box keeps the last name entered.
		Assert.Contains ("Name: [Ann]", Program.Screen ());
		// Clearing the name saves the entry under *Anon* in level2.txt, and Save and quit returns
		// to the start menu.
		Run ("type", "click Save and quit");
		Assert.Equal ("StartMenu", Application.loadedLevelName);
		Assert.StartsWith ("*Anon*:", File.ReadAllText ("level2.txt").Trim (','));

		Level1 ();
		Run ("1 escape");
		Scene ("Scoreboard");
		// Escape here starts a fade: after 10 frames the loss music is still above 0.9, and the
		// start menu follows later.
		Run ("10 escape");
		Assert.True (Object.FindObjectOfType<ScoreList> ().lossMusic.volume > 0.9f);
		Scene ("StartMenu");
	}

	[Fact]
	public void High_scores_list_each_levels_best_times_first_one_per_name ()
	{
		// Seeded file: Cat twice, at 99 and 120, and Dan at 0.01, lower than any time a played
		// round gives.
		File.WriteAllText ("level1.txt", "Cat:99,Dan:0.01,Cat:120");
		Level1 ();
		Run ("1 escape");
		Scene ("Scoreboard");
		Run ("type Ann", "click Save and continue");
		Scene ("Level2");
		Run ("1 escape");
		Scene ("Scoreboard");
		Run ("type Bob", "click Save and quit", "click High scores");
		// Rows read like "Level 1: Dan ...", so the third word is the name: Level 1 lists Dan,
		// Ann, Cat, best time first, with Cat once at the better 99, then Level 2 lists Bob.
		string[] rows = Program.Screen ().Split ('\n').Where (r => r.StartsWith ("Level ")).Select (r => r.Split (' ')[2]).ToArray ();
		Assert.Equal (new[] { "Dan", "Ann", "Cat", "Bob" }, rows);
		Assert.Contains ("Level 1: Cat 99", Program.Screen ());
	}

	[Fact]
	public void Saved_times_merge_with_the_file_keep_each_names_best_and_at_most_five_names ()
	{
		ConvertDictionary cd = new ConvertDictionary ();
		cd.ImportDictionary (new Dictionary<string, float> { { "Ann", 40f } });
		// Each save merges with what the file holds and keeps the lower time for each name, so
		// Ann's 40 gives way to 35.
		cd.ConvertDictionaryAndSave ("scores.txt");
		cd.ImportDictionary (new Dictionary<string, float> { { "Ann", 35f }, { "Bob", 20f }, { "Cid", 50f } });
		cd.ConvertDictionaryAndSave ("scores.txt");
		Assert.Equal (new Dictionary<string, float> { { "Ann", 35f }, { "Bob", 20f }, { "Cid", 50f } }, cd.ConvertDictionaryAndRead ("scores.txt"));
		cd.ImportDictionary (new Dictionary<string, float> { { "Dee", 10f }, { "Eve", 60f }, { "Fay", 30f } });
		cd.ConvertDictionaryAndSave ("scores.txt");
		Dictionary<string, float> best = cd.ConvertDictionaryAndRead ("scores.txt");
		// Six names are now on record, so the slowest, Eve at 60, is dropped to keep five.
		Assert.Equal (new[] { "Ann", "Bob", "Cid", "Dee", "Fay" }, best.Keys.OrderBy (k => k));

		// With the current culture writing commas as decimal marks, a saved 4.36 must still read
		// back as 4.36, though commas also separate the file's entries; the old culture is
		// restored whatever happens.
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone ();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		try {
			cd.ImportDictionary (new Dictionary<string, float> { { "Gus", 4.36f } });
			cd.ConvertDictionaryAndSave ("scores.txt");
			Assert.Equal (4.36f, cd.ConvertDictionaryAndRead ("scores.txt")["Gus"]);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ScoreManager_saves_a_name_once_with_its_best_time_and_lists_best_first ()
	{
		ScoreManager sm = ScoreManager.sm;
		sm.setLevel ("level2.txt");
		// Ann saves 30, then 40; only the better 30 is kept, and Bob's 20 lists first.
		foreach (var (name, time) in new[] { ("Ann", 30f), ("Bob", 20f), ("Ann", 40f) }) {
			sm.SetFinishTime (time);
			sm.Save (name);
		}
		Assert.Equal (new[] { "Bob", "Ann" }, sm.GetHighscoreNames ("level2.txt"));
		Assert.Equal (30f, sm.GetHighscore ("Ann"));
	}
}
