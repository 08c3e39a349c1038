/*
 * Destroys this wall block when it is hit by an object named like a spawned enemy or player
 * bullet.
 */
using UnityEngine;

public class Walls : MonoBehaviour
{

    void Start() { }
	
	// Update is called once per frame
	void Update() { }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "vihuAmmus(Clone)" || col.gameObject.name == "tankkiAmmus(Clone)")
        {
            Destroy(gameObject);
        }
    }
}
