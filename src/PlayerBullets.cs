/*
 * Moves a bullet in a straight line in one of four directions, which the spawner sets, at twice
 * Speed. On any collision it spawns an explosion offset toward its direction of travel and
 * destroys itself.
 */
using UnityEngine;

public class PlayerBullets : MonoBehaviour
{

    public float Speed = 6f;
    public string direction = "up";
    public GameObject ExplosionGO;
    void Start() { 
	}
	
	// Update is called once per frame
	void Update()
    {
        // The velocity is reapplied every frame. With Speed 6 the bullet moves 12 units per
        // second. Any other direction string leaves the velocity unchanged.
        if (direction == "right")
        {
            GetComponent<Rigidbody>().velocity = new Vector3(2f * Speed, 0, 0);
        }
        else if (direction == "left")
        {
            GetComponent<Rigidbody>().velocity = new Vector3(-2f * Speed, 0, 0);
        }
        else if (direction == "up")
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2f * Speed);
        }
        else if (direction == "down")
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -2f * Speed);
        }
	}
    void OnCollisionEnter()
    {
        playExplosion();
        Destroy(gameObject);
    }
    void playExplosion()
    {
        GameObject Explosion = GameObject.Instantiate(ExplosionGO);
        // The offset is in the explosion's local axes, so "up" and "down" shift it along local Y
        // even though the bullet travels along world Z.
        if (direction == "right")
        {
            Explosion.transform.position = transform.position;
            Explosion.transform.Translate(2.0f, 0f, 0f);
        }
        else if (direction == "left")
        {
            Explosion.transform.position = transform.position;
            Explosion.transform.Translate(-2.0f, 0f, 0f);
        }
        else if (direction == "up")
        {
            Explosion.transform.position = transform.position;
            Explosion.transform.Translate(0f, 2.0f, 0f);
        }
        else if (direction == "down")
        {
            Explosion.transform.position = transform.position;
            Explosion.transform.Translate(0f, -2.0f, 0f);
        }
    }
}
