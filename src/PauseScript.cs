/*
 * Toggles pause with the P key. Every frame it sets Time.timeScale to 0 while paused and to 1
 * otherwise, so a value set elsewhere lasts only until the next Update.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public bool paused;

	// Use this for initialization
	void Start () {
		paused = false;
	}


	// Update is called once per frame
	void Update () {
		// Update still runs at timeScale 0, so P can unpause; GetKeyDown fires once per press.
		if (Input.GetKeyDown (KeyCode.P)) {
			paused = !paused;
		}

		if (paused) {

			Object[] objects = FindObjectsOfType (typeof(GameObject));
			foreach (GameObject o in objects) {
				Time.timeScale = 0f;
			}

		} else if (!paused) {
			Object[] objects = FindObjectsOfType (typeof(GameObject));
			foreach (GameObject o in objects) {

				Time.timeScale = 1f;
			}
		}
	}

				
                      
}
