/*
 * Shows the player's lives in a UI Text, one below Player.playerLives: a frame copies the value,
 * and the next frame shows it minus one, so 3 lives reads as 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayLives : MonoBehaviour {
	private Text txt;
	public int currentLives = 2;
	// Use this for initialization
	void Start () {
		Debug.Log (FindObjectOfType<Player> ().playerLives);
		txt = gameObject.GetComponent<Text> ();
		txt.text = currentLives.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		if (currentLives > 0) {
				txt.text = (currentLives - 1).ToString ();
		}

		if (FindObjectOfType<Player> () != null) {
			currentLives = FindObjectOfType<Player> ().playerLives;
		}
	}


}
