/*
 * Fills this object with one row per name stored in the score file chosen by level, showing each
 * name and its high score. Escape returns to StartMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscoreList : MonoBehaviour
{
	
	
	public GameObject playerScoreEntryPrefab;
	
	public ScoreManager scoreManager;
	public int level;
	void Awake()
	{
		scoreManager = ScoreManager.sm;
		
		
		// Without the ScoreManager.sm instance no rows can be built, so Awake stops after logging.
		if (scoreManager == null)
		{
			Debug.LogError("Add ScoreManager script to an empty GameObject!");
			return;
		}
		
		// Level 1 reads level1.txt and level 2 reads level2.txt; any other value leaves the list
		// empty.
		if (level == 1) {
			string[] playerNames =  scoreManager.GetHighscoreNames ("level1.txt");
			
			
			foreach (string name in playerNames)
			{
				GameObject playerScoreGO = Instantiate(playerScoreEntryPrefab);
				playerScoreGO.transform.SetParent(transform);
				// SetParent keeps the world transform by default, which can change the local
				// scale, so it is reset to 1.
				playerScoreGO.transform.localScale = new Vector3(1, 1, 1);
				
				
				Text playerNameText = playerScoreGO.transform.Find("Username").GetComponent<Text>();
				playerNameText.text = name;
				
				
				Text playerScoreText = playerScoreGO.transform.Find("Score").GetComponent<Text>();
				playerScoreText.text = scoreManager.GetHighscore(name).ToString();
			}
		}
		
		
		if (level == 2) {
			string[] playerNames = scoreManager.GetHighscoreNames ("level2.txt");
			foreach (string name in playerNames)
			{
				GameObject playerScoreGO = Instantiate(playerScoreEntryPrefab);
				playerScoreGO.transform.SetParent(transform);
				playerScoreGO.transform.localScale = new Vector3(1, 1, 1);
				
				Text playerNameText = playerScoreGO.transform.Find("Username").GetComponent<Text>();
				playerNameText.text = name;
				
				
				Text playerScoreText = playerScoreGO.transform.Find("Score").GetComponent<Text>();
				playerScoreText.text = scoreManager.GetHighscore(name).ToString();
			}
		}
	}
	
	void Update(){
		if (Input.GetKey ("escape")) {
			Application.LoadLevel("StartMenu");
		}
	}
}
