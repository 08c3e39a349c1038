using UnityEngine;
using UnityEngine.UI;

public class NameInputScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Fills the name field with the last player's name when one is known.
		if (ScoreManager.sm.currentPlayer != null) {
			FindObjectOfType<InputField> ().text = ScoreManager.sm.currentPlayer;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
