/*
 * Moves a shell at 2 × Speed in its direction each frame. On any collision it spawns an explosion
 * shifted 2 units the same way and removes itself.
 */
using UnityEngine;

public class EnemyBullets : MonoBehaviour {

	public GameObject ExplosionGO;

	public float Speed = 6.0f;

	public string direction = "up"; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// With the default Speed of 6, the shell moves 12 units per second; an unrecognised
		// direction leaves its velocity as it was.
		if (direction == "right"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (2 * Speed, 0, 0);
		} else if (direction == "left"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (-2 * Speed, 0, 0);
		} else if (direction == "up"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 2 * Speed);
		} else if (direction == "down"){
			GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, -2 * Speed);
		}
	}

	void OnCollisionEnter (){
		playExplosion ();
		Destroy (gameObject);
	}

	void playExplosion () {
		// Translate moves along the explosion's local axes, so the offset depends on the prefab's
		// rotation. An unrecognised direction leaves the explosion at the prefab's own position.
		GameObject ExplosionInstance = Instantiate (ExplosionGO);
		if (direction == "right") {
			ExplosionInstance.transform.position = transform.position;
			ExplosionInstance.transform.Translate (2f,0,0);
		}
		else if (direction == "left") {
			ExplosionInstance.transform.position = transform.position;
			ExplosionInstance.transform.Translate (-2f,0,0);
		}
			else if (direction == "up") {
			ExplosionInstance.transform.position = transform.position;
			ExplosionInstance.transform.Translate (0,2f,0);
		}
			else if (direction == "down") {
			ExplosionInstance.transform.position = transform.position;
			ExplosionInstance.transform.Translate (0,-2f,0);
		}

	}
}
