/*
 * A strong enemy tank with health 3, so it takes three tankkiAmmus hits. The third hit explodes
 * it, plays its sound at volume 20, scores 100 points, updates the strong-tank counters and logs
 * the kill count.
 */
using UnityEngine;

public class EnemyStrong : Enemy {

	public GameObject TankExplosionGO;
	
	public AudioClip destroy;

	private float speed = 3.0f;
	private float firingSpeed = 4.0f;
	private float enemyHealth = 3.0f;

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
				AudioSource.PlayClipAtPoint (destroy, transform.position, 20f);
				FindObjectOfType<Player> ().addPoints (100);
				killCountStrong++;
				amountEnemyStrong --;
				strongDead = true;
				Destroy (gameObject);
				Debug.Log ("strong " + killCountStrong);
			}
		}

	}
	
	
	void playTankExplosion () {
		GameObject ExplosionInstance = Instantiate (TankExplosionGO);
		ExplosionInstance.transform.position = transform.position;
		// Placed on the tank, then shifted 12 units along the explosion's local negative z.
		ExplosionInstance.transform.Translate (0f, 0f, -12f);
	}
}
