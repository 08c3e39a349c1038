/*
 * Runs level one. When scene index 1 loads, it spawns the player and five enemies, starts a
 * powerup drop and resets the static enemy counters. Update respawns a tank of the same type after
 * each kill until that type's quota runs out. It detects victory once every quota is killed, and
 * ends the round on lost lives, Escape or a destroyed base. Either ending waits 2 s, passes kills,
 * score and elapsed time to ScoreManager, and loads a results scene.
 */
using UnityEngine;
using System.Collections;

public class Level1 : GameController {

	public AudioSource victoryShouts;
	public float startTime;
	bool roundOver;

	protected void OnLevelWasLoaded(int level){
		if (level == 1) {
			startTime = SetStartTime ();
			SpawnTank ();

			StartCoroutine (SpawnNormalEnemy (spawnPosUpLeft));
			StartCoroutine (SpawnNormalEnemy (spawnPosUpCenter));
			StartCoroutine (SpawnNormalEnemy (spawnPosUpRight));
			
			StartCoroutine (SpawnFastEnemy (spawnPosRightCenter));
			
			StartCoroutine (SpawnStrongEnemy (spawnPosLeftCenter));
			
			


			StartCoroutine (SpawnPowerup ());
			Enemy.amountEnemyNormal = 5;
			Enemy.amountEnemyFast = 3;
			Enemy.amountEnemyStrong = 3;

			Enemy.killCountNormal = 0;
			Enemy.killCountFast = 0;
			Enemy.killCountStrong = 0;

			Enemy.allDead = false;

			Enemy.fastDead = false;
			Enemy.normalDead = false;
			Enemy.strongDead = false;
		}
	}


	// Use this for initialization
	protected override void Start () {
		Application.UnloadLevel ("StartMenu");
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		// Normal tanks, traced: three start with a quota of 5. The first two kills leave 4 and 3,
		// each respawning one, and the third leaves 2, so five appear in all. Fast and strong
		// tanks use >= 1: quota 3, one at the start, and two respawns.
		if (Enemy.normalDead == true && Enemy.amountEnemyNormal > 2) {
			RandomEnemySpawnPos();
			StartCoroutine (SpawnNormalEnemy (spawnPos));
			Enemy.normalDead = false;
			}
		
		if (Enemy.fastDead == true && Enemy.amountEnemyFast >= 1) {
			RandomEnemySpawnPos();
			StartCoroutine (SpawnFastEnemy (spawnPos));
			Enemy.fastDead = false;
		}
		if (Enemy.strongDead == true && Enemy.amountEnemyStrong >= 1) {
			RandomEnemySpawnPos();
			StartCoroutine (SpawnStrongEnemy (spawnPos));
			Enemy.strongDead = false;
		}
		
		// The kill targets 5, 3 and 3 equal the totals spawned, so this runs once, when the last
		// enemy dies.
		if (!Enemy.allDead && Enemy.killCountNormal == 5 && Enemy.killCountFast == 3 && Enemy.killCountStrong == 3) {
			Debug.Log("You win");
			Enemy.allDead = true;
			victoryShouts.Play();
		}
		
		// Only the first of the round's ends starts its coroutine, once. The base is read through
		// tukikohta, since FindObjectOfType misses it while the shield stands in for it.
		if (!roundOver && (FindObjectOfType<Player> ().playerLives <= 0 || Input.GetKey ("escape") || tukikohta.GetComponent<BaseScript>().destroyed)) {
			roundOver = true;
			StartCoroutine ("WaitBeforeQuit");
		}
		
		if (!roundOver && Enemy.allDead) {
			roundOver = true;
			StartCoroutine ("Victory");
		}
		
		
	}

	public float SetStartTime(){
		return Time.time;
	}
	IEnumerator WaitBeforeQuit () {
		// Elapsed time is taken before the 2 s wait, so the wait is not counted in the finish
		// time.
		float finishTime = Time.time - startTime;
		yield return new WaitForSeconds (2);
		ScoreManager.sm.setLevel ("level1.txt");
		ScoreManager.sm.InitializeTankCount ();
		ScoreManager.sm.SetTankScore ("Panzer IV", Enemy.killCountNormal);
		ScoreManager.sm.SetTankScore ("Tiger I", Enemy.killCountFast);
		ScoreManager.sm.SetTankScore ("Panther", Enemy.killCountStrong);
		ScoreManager.sm.SetTotalScore (FindObjectOfType<Player> ().score);
		ScoreManager.sm.SetFinishTime (finishTime);
		Application.LoadLevel ("Scoreboard");
	}

	
	IEnumerator Victory () {
		float finishTime = Time.time - startTime;
		yield return new WaitForSeconds (2);
		ScoreManager.sm.setLevel ("level1.txt");
		ScoreManager.sm.InitializeTankCount ();
		ScoreManager.sm.SetTankScore ("Panzer IV", Enemy.killCountNormal);
		ScoreManager.sm.SetTankScore ("Tiger I", Enemy.killCountFast);
		ScoreManager.sm.SetTankScore ("Panther", Enemy.killCountStrong);
		ScoreManager.sm.SetTotalScore (FindObjectOfType<Player> ().score);
		ScoreManager.sm.SetFinishTime (finishTime);
		Application.LoadLevel ("Level1Victoryboard");
	}
}
