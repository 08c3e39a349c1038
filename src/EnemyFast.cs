/*
 * A fast enemy tank. Besides the base bounce off walls and enemies, a tankkiAmmus hit lowers its
 * health. At zero it explodes, plays its sound at volume 20, scores 150 points and updates the
 * fast-tank counters.
 */
using UnityEngine;

public class EnemyFast : Enemy {

	public GameObject TankExplosionGO;
	
	public AudioClip destroy;

	private float speed = 10.0f;
	private float firingSpeed = 2.0f;
	public static int enemyHealth = 1;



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
				FindObjectOfType<Player> ().addPoints (150);
				killCountFast++;
				amountEnemyFast--;
				Destroy (gameObject);
				// Destroy takes effect at the end of the frame, so setting the flag after it still
				// works; the level's Update reads it to respawn.
				fastDead = true;
		}
		}
 }

void playTankExplosion () {
		GameObject ExplosionInstance = Instantiate (TankExplosionGO);
		ExplosionInstance.transform.position = transform.position;
		ExplosionInstance.transform.Translate (0f, 0f, -12f);
	}
}
