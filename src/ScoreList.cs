/*
 * Runs the end-of-level results screen. Awake plays the victory or loss music, then builds rows
 * from a prefab under this transform: a Time row, and one row for each tank name held by the
 * ScoreManager singleton. Start unloads both levels and selects the button. Escape fades out the
 * current track and loads StartMenu. The save buttons read a name from an InputField, store the
 * time through ScoreManager.Save, and then either fade into Level2 or load StartMenu at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreList : MonoBehaviour
{
    public GameObject playerScoreEntryPrefab;
    public ScoreManager scoreManager;

    public AudioSource victoryMusic;
    public AudioSource lossMusic;
    public Button saveAndContinue;
    public bool victory;
    public bool isPlaying = false;
    public bool isDestroyed = false;
    /// <summary>
    /// Never reset here, so each instance leaves the screen at most once.
    /// </summary>
    private bool leaving = false;

    private void Awake()
    {

        // victory and isDestroyed come from the inspector. If victory and isDestroyed are both
        // true, no music plays.
        if (victory == true && isDestroyed == false)
        {
            victoryMusic.Play();
            isPlaying = true;
        }
        else if(victory == false)
        {
            lossMusic.Play();
        }

        // The singleton is set in ScoreManager.Awake. If it is still null, no rows are built.
        scoreManager = ScoreManager.sm;

        if (scoreManager == null)
        {
            Debug.LogError("Add ScoreManager script to an empty GameObject!");
            return;
        }

        //aika highscore listaan
        GameObject playerScoreEntry = Instantiate(playerScoreEntryPrefab);
        playerScoreEntry.transform.SetParent(transform);
        // The scale is reset after SetParent because keeping the world transform can leave a
        // scaled local size under the canvas.
        playerScoreEntry.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        playerScoreEntry.transform.Find("Username").GetComponent<Text>().text = "Time";
        // The prefab needs children named "Username" and "Score" that carry Text components.
        playerScoreEntry.transform.Find("Score").GetComponent<Text>().text = scoreManager.timeCompleted.ToString();

        // tankin pisteet highscore listaan
        
        string[] tankNames = scoreManager.GetTankNames();

        foreach (string n in tankNames)
        {
            GameObject tankScoreEntry = Instantiate(playerScoreEntryPrefab);
            tankScoreEntry.transform.SetParent(transform);
            tankScoreEntry.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            tankScoreEntry.transform.Find("Username").GetComponent<Text>().text = n;
            // GetTankScore returns 0 for a name it does not hold.
            tankScoreEntry.transform.Find("Score").GetComponent<Text>().text = scoreManager.GetTankScore(n).ToString();
        }
    }

    //tasojen poisto ja painonapin valmiiksi valinta
    void Start()
    {
        Application.UnloadLevel("Level1");
        Application.UnloadLevel("Level2");
        // This replaces any button assigned in the inspector with the Button on this same
        // GameObject.
        saveAndContinue = GetComponent<Button>();
        saveAndContinue.Select();
    }

    void Update()
    {
        // Escape starts one fade, however long it is held.
        if (victory && Input.GetKey("escape") && !leaving)
        {
            leaving = true;
            StartCoroutine(FadeOutAndLoadStartMenu());

        }
        else if (!victory && Input.GetKey("escape") && !leaving)
        {
            leaving = true;
            StartCoroutine(FadeLossAndLoadStartMenu());

        }
    }

    public void SaveScoreAndContinue()
    {
        // name is the inherited object name, so the typed text also renames this GameObject.
        // FindObjectOfType uses the first InputField it finds.
        name = FindObjectOfType<InputField>().text;

        if (name == string.Empty) name = "*Anon*";
        // Save stores the current timeCompleted under this name in the ScoreManager's current
        // level file.
        ScoreManager.sm.Save(name);
        StartCoroutine(FadeOutAndLoadLevel2());
    }

    public void SaveScoreAndQuit()
    {
        name = FindObjectOfType<InputField>().text;
        if (name == string.Empty) name = "*Anon*";
        ScoreManager.sm.Save(name);
        Application.LoadLevel("StartMenu");
    }

    public IEnumerator FadeOutAndLoadLevel2()
    {
        // Level2 loads in the background but stays inactive. Each step lowers the volume by 0.015
        // and waits 0.01 s, so from 1.0 it takes about 66 steps. Yielding the float adds a
        // one-frame wait. The scene activates and the AudioSource is destroyed once the volume
        // reaches 0.01 or less.
        AsyncOperation async = Application.LoadLevelAsync("Level2");
        async.allowSceneActivation = false;
        while (victoryMusic.volume > 0.01f)
        {
            victoryMusic.volume -= 0.015f;
            yield return new WaitForSeconds(0.01f);
            Debug.Log("Volume " + victoryMusic.volume);
            yield return victoryMusic.volume;
            if (victoryMusic.volume <= 0.01f)
            {
                async.allowSceneActivation = true;
                Destroy(victoryMusic);
            }

        }
    }
    public IEnumerator FadeOutAndLoadStartMenu()
    {
        AsyncOperation async = Application.LoadLevelAsync("StartMenu");
        async.allowSceneActivation = false;
        while (victoryMusic.volume > 0.01f)
        {
            victoryMusic.volume -= 0.015f;
            yield return new WaitForSeconds(0.01f);
            Debug.Log("Volume " + victoryMusic.volume);
            yield return victoryMusic.volume;
            if (victoryMusic.volume <= 0.01f)
            {
                async.allowSceneActivation = true;
                Destroy(victoryMusic);
            }

        }
    }

    /// <summary>
    /// Unlike the victory fades, this one stops the loss track and sets isDestroyed instead of
    /// destroying the source.
    /// </summary>
    public IEnumerator FadeLossAndLoadStartMenu()
    {
        AsyncOperation async = Application.LoadLevelAsync("StartMenu");
        async.allowSceneActivation = false;
        while (lossMusic.volume > 0.01f)
        {
            lossMusic.volume -= 0.015f;
            yield return new WaitForSeconds(0.01f);
            Debug.Log("Volume " + lossMusic.volume);
            yield return lossMusic.volume;
            if (lossMusic.volume <= 0.01f)
            {
                async.allowSceneActivation = true;
                lossMusic.Stop();
                isDestroyed = true;
            }

        }
    }


}
