/*
 * Shared level logic: picks random spawn points, spawns the player tank and delayed enemies, drops
 * a random powerup at one of three spots, and swaps the base for its shield for 10 s. The timers
 * timeDestroyed and tukikohtaTime use -1 to mean idle. Update checks them each frame and resets an
 * expired one before acting, so each action runs once. Subclasses start the spawn coroutines and
 * read spawnPos after calling RandomEnemySpawnPos.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public GameObject EnemyNormal;
	public GameObject EnemyFast;
	public GameObject EnemyStrong;
	public GameObject Player;
	public GameObject Powerup1;
	public GameObject Powerup2;
	public GameObject Powerup3;
	public GameObject tukikohta;
	public GameObject tukikohtaShield;

	float tukikohtaTime = -1f;
	float stopTime;

	public float timeDestroyed = -1f;
	public float spawnPowerupSpeed = 10f;

	int randomPowerup;
	int randomPowerupLocation;
	
	public Vector3 spawnPosUpRight = new Vector3 (80f,4.9f,65f);
	public Vector3 spawnPosUpLeft = new Vector3 (-80f,4.9f,65f);
	public Vector3 spawnPosUpCenter = new Vector3 (0f,4.9f,65f);
	public Vector3 spawnPosRightCenter = new Vector3 (80f,4.9f,0f);
	public Vector3 spawnPosLeftCenter = new Vector3 (-80f,4.9f,0f);
	
	public GameObject enemies;
	
	/// <summary>
	/// Static, so it is shared by all controllers and overwritten by each RandomEnemySpawnPos call.
	/// </summary>
	public static Vector3 spawnPos;

	public virtual void RandomEnemySpawnPos () {
		// Integer Random.Range excludes its upper bound, giving 1 to 5, one value per spawn point.
		int randomSpawnPos = Random.Range (1, 6);
		
		if (randomSpawnPos == 1) {
			spawnPos = spawnPosUpRight;
		} else if (randomSpawnPos == 2) {
			spawnPos = spawnPosUpLeft;
		} else if (randomSpawnPos == 3) {
			spawnPos = spawnPosUpCenter;
		} else if (randomSpawnPos == 4) {
			spawnPos = spawnPosRightCenter;

		} else if (randomSpawnPos == 5) {
			spawnPos = spawnPosLeftCenter;
		}
	}
	
	// Use this for initialization
	protected virtual void Start () {
		// GameObject.Find returns only active objects, so both must be active when Start runs. The
		// references kept here let Update and setShield switch them back later.
		tukikohta = GameObject.Find ("tukikohta");
		tukikohtaShield = GameObject.Find("tukikohtaShield");
		tukikohtaShield.SetActive (false);
		



	}
	
	// Update is called once per frame
	protected virtual void Update () {

		// For example, timeDestroyed = 20 starts a drop at 35 s, and SpawnPowerup's own wait makes
		// it appear at 40 s.
		if ((Time.time - timeDestroyed >= 15f) && timeDestroyed != -1f) {
			timeDestroyed = -1f;
			StartCoroutine ("SpawnPowerup");
		}
		
		if ((Time.time - tukikohtaTime >= 10f) && tukikohtaTime != -1f) {
			tukikohtaTime = -1f;
			tukikohta.SetActive (true);
			tukikohtaShield.SetActive (false);
		}
	}
	
	public virtual void SpawnTank() {
		// The field is replaced by the spawned instance, so a later call clones that instance
		// rather than the prefab.
		Player = Instantiate (Player, new Vector3 (-21f, 4.9f,-65f), Quaternion.identity) as GameObject;
	}
	
	public virtual IEnumerator SpawnPowerup() {
		yield return new WaitForSeconds (5);
		// Both values fall in 1 to 3: the type picks Powerup1 to Powerup3, and the location picks
		// one of three fixed points.
		randomPowerup = Random.Range (1, 4);
		randomPowerupLocation = Random.Range (1, 4);
		
		if (randomPowerupLocation == 1) {
			Vector3 position = new Vector3 (-22f,1f,40f);
			if (randomPowerup == 1) {
				Instantiate (Powerup1, position, Quaternion.identity);
			} else if (randomPowerup == 2) {
				Instantiate (Powerup2, position, Quaternion.identity);
			} else if (randomPowerup == 3) {
				Instantiate (Powerup3, position, Quaternion.identity);
			}
		} else if (randomPowerupLocation == 2) {
			Vector3 position = new Vector3 (55f,1f,6f);
			if (randomPowerup == 1) {
				Instantiate (Powerup1, position, Quaternion.identity);
			} else if (randomPowerup == 2) {
				Instantiate (Powerup2, position, Quaternion.identity);
			} else if (randomPowerup == 3) {
				Instantiate (Powerup3, position, Quaternion.identity);
			}
		}
		else if (randomPowerupLocation == 3) {
			Vector3 position = new Vector3 (-70f,1f,-65f);
			if (randomPowerup == 1) {
				Instantiate (Powerup1, position, Quaternion.identity);
			} else if (randomPowerup == 2) {
				Instantiate (Powerup2, position, Quaternion.identity);
			} else if (randomPowerup == 3) {
				Instantiate (Powerup3, position, Quaternion.identity);
			}
		}
	}
	
	public virtual IEnumerator SpawnNormalEnemy(Vector3 pos) {
		yield return new WaitForSeconds (2);
		Instantiate (EnemyNormal, pos, Quaternion.identity);
	}
	
	public virtual IEnumerator SpawnFastEnemy(Vector3 pos) {
		yield return new WaitForSeconds (5);
		Instantiate (EnemyFast, pos, Quaternion.identity);
	}
	
	public virtual IEnumerator SpawnStrongEnemy(Vector3 pos) {
		yield return new WaitForSeconds (5);
		Instantiate (EnemyStrong, pos, Quaternion.identity);
	}
	
	public void setShield ()
	{
		tukikohta.SetActive (false);
		tukikohtaShield.SetActive (true);
		// Update restores the base and hides the shield once 10 s have passed since this time.
		tukikohtaTime = Time.time;
		stopTime = Time.time;
	}
}
