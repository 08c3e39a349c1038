/*
 * Marks the base as destroyed as soon as a shell tagged tankkiAmmus or vihuAmmus collides with it.
 */
using UnityEngine;

public class BaseScript : MonoBehaviour {

	public bool destroyed = false;

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	public void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "tankkiAmmus" || col.gameObject.tag == "vihuAmmus") {
			destroyed = true;
		}
	}

}
