/*
 * Base behaviour for enemy tanks: each moves along one of four axis directions at 2 × speed, fires
 * shells its own way on a timer, and picks a new heading on a timer or after bumping walls or
 * other enemies. Static fields hold per-type kill counts, remaining quotas and death flags, which
 * the level controllers reset and read. A static freeze is shared by every enemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	public float speed;
	public float enemyHealth;
	public float firingSpeed;


	public static int killCountNormal;
	public static int killCountFast;
	public static int killCountStrong;

	public static int amountEnemyNormal;
	public static int amountEnemyFast;
	public static int amountEnemyStrong;

	public static bool normalDead;
	public static bool fastDead;
	public static bool strongDead;
	public static bool allDead;

	public static float timeStopped = 5f;

	public string facingDir;
	public GameObject EnemyBullets;
	public static bool isStopped;
	public static float stopTime;



	public virtual void Start () {
		transform.parent = GameObject.Find ("Viholliset").transform;
		RandomDirection ();
		// First shot after 0.1 s and then every firingSpeed seconds; first new heading after 5 s
		// and then every 3 s.
		InvokeRepeating ("EnemyFire", .1f, firingSpeed);
		InvokeRepeating ("RandomDirection", 5f, 3f);
	}

	public virtual void EnemyFire (){
		// Hidden or frozen tanks hold fire; the shell is given the tank's heading so it flies the
		// same way.
		if (GetComponent<Renderer> ().enabled == true && isStopped == false) {
			GameObject BulletsInstance = Instantiate(EnemyBullets, transform.position, transform.rotation) as GameObject;
			BulletsInstance.GetComponent<EnemyBullets> ().direction = facingDir;
		}

	}


	public virtual void RandomDirection(){

		
		// Headings are weighted: right 25%, left 25%, up 10% (0.5 to 0.6) and down the remaining
		// 40%.
		float value = Random.value;
		if (value <= .25){
			transform.eulerAngles = new Vector3 (90f, -90f, 0f);
			facingDir = "right";
		} else if (value > .25 && value <= .5){
			transform.eulerAngles = new Vector3 (90f, 90f, 0f);
			facingDir = "left";
		} else if (value > .5 && value <= .6){
			transform.eulerAngles = new Vector3 (90f, 180f, 0f);
			facingDir = "up";
		}

		else{
			transform.eulerAngles = new Vector3 (90f, 0f, 0f);
			facingDir = "down";
		}
	}


	// Update is called once per frame

	public virtual void Update () {

		// isStopped and stopTime are static, so one stopEnemy call on any tank freezes every enemy
		// for timeStopped (5 s); until then the movement step is skipped.
		if (isStopped == true) {
			if (Time.time > (stopTime + timeStopped)) {
				isStopped = false;
			}
			return;
		}


		if (facingDir == "right"){
			// For example, speed 3 gives 6 units per second along x; up and down move along z.
			GetComponent<Rigidbody> ().velocity = new Vector3 (2 * speed, 0, 0);

		} else if (facingDir == "left"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (-2 * speed, 0, 0);

		} else if (facingDir == "up"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 2 * speed);
		
		} else if (facingDir == "down"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, -2 * speed);
		}
	}
	protected virtual void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "sisaseina" || col.gameObject.tag == "ulkoseina" || col.gameObject.tag == "Enemy") {
			RandomDirection ();
		} 
	}
	public virtual void stopEnemy(){
		isStopped = true;
		stopTime = Time.time;

	}
}
