/*
 * Runs level two, with the same flow as level one. When scene index 2 loads, it spawns the player,
 * three normal, one fast and one strong enemy, starts a powerup drop and resets the static
 * counters. Update respawns each killed type within its quota, flags victory when all quotas are
 * killed, and ends the round on lost lives, Escape or a destroyed base. Results go to ScoreManager
 * under level2.txt before a scoreboard scene loads.
 */
using UnityEngine;
using System.Collections;

public class Level2 : GameController {

	public AudioSource victoryShouts;
	public float startTime;
	bool roundOver;
		
		protected void OnLevelWasLoaded(int level){
			if (level == 2) {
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
			base.Start ();
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		// With quotas 5, 3 and 3 and starts of 3, 1 and 1, the checks > 2 and >= 1 allow two
		// respawns per type, so 5, 3 and 3 tanks appear in total.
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
		
		// These targets match the totals spawned, so this fires once, on the last kill, and
		// roundOver then lets Victory start only once.
		if (!Enemy.allDead && Enemy.killCountNormal == 5 && Enemy.killCountFast == 3 && Enemy.killCountStrong == 3) {
			Debug.Log("You win");
			Enemy.allDead = true;
			victoryShouts.Play();
		}
		
		// Only the first of the round's ends starts its coroutine, once; the base is read through
		// tukikohta, as in Level1.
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
		// Measured before the 2 s delay, so the delay is excluded from the recorded time.
		float finishTime = Time.time - startTime;
		yield return new WaitForSeconds (2);
		ScoreManager.sm.setLevel ("level2.txt");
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
		ScoreManager.sm.setLevel ("level2.txt");
		ScoreManager.sm.InitializeTankCount ();
		ScoreManager.sm.SetTankScore ("Panzer IV", Enemy.killCountNormal);
		ScoreManager.sm.SetTankScore ("Tiger I", Enemy.killCountFast);
		ScoreManager.sm.SetTankScore ("Panther", Enemy.killCountStrong);
		ScoreManager.sm.SetTotalScore (FindObjectOfType<Player> ().score);
		ScoreManager.sm.SetFinishTime (finishTime);
		Application.LoadLevel ("Level2Victoryboard");
	}
}
