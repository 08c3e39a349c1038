/*
 * A normal enemy tank with health 1, so one tankkiAmmus hit explodes it. It then plays its sound
 * at default volume, scores 100 points and updates the normal-tank counters.
 */
using UnityEngine;

public class EnemyNormal : Enemy {

	public GameObject TankExplosionGO;
	
	public AudioClip destroy;

	private float speed = 6.0f;
	private float firingSpeed = 3.0f;
	private float enemyHealth = 1.0f;


	// Use this for initialization
	public void Start () {
		 base.Start ();

	}
	
	// Update is called once per frame
	public void Update () {
		base.Update ();
	}
		protected override void OnCollisionEnter(Collision col){
		base.OnCollisionEnter (col);
		if (col.gameObject.tag == "tankkiAmmus") {
			
			enemyHealth--;
			
			if (enemyHealth <= 0) {
				playTankExplosion ();
				AudioSource.PlayClipAtPoint (destroy, transform.position);
				FindObjectOfType<Player> ().addPoints (100);
				killCountNormal++;
				amountEnemyNormal--;
				Destroy (gameObject);
				normalDead = true;
			}
		}

	}


	void playTankExplosion () {
		GameObject ExplosionInstance = Instantiate (TankExplosionGO);
		ExplosionInstance.transform.position = transform.position;
		// The explosion is placed on the tank, then moved 12 units along its own negative z axis.
		ExplosionInstance.transform.Translate (0f, 0f, -12f);
	}
}
