/*
 * Runs the start menu. At start it hides the exit confirmation canvas and the loading text. It
 * switches between the main buttons and the exit dialog, and the Y and N keys answer the dialog.
 * Starting the game shows the loading text and fades out the background music while Level1 loads
 * in the background, then activates the level once the music is nearly silent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public Canvas exitMenu;
    public Button startText;
    public Button exitText;
    public Button highScores;
    public Button yes;
    public Button no;
    public Text loading;
    public AudioSource bGMusic;

    private AsyncOperation async;
	public bool allowSceneActivation;

    // Use this for initialization
    void Start()
    {
        exitMenu = exitMenu.GetComponent<Canvas>();
        startText = startText.GetComponent<Button>();
        exitText = exitText.GetComponent<Button>();
        highScores = highScores.GetComponent<Button>();
        loading = loading.GetComponent<Text>();
        exitMenu.enabled = false;
        loading.enabled = false;
        startText.Select();
        bGMusic.volume = 1;
    }

    public void ExitPress()
    {
        exitMenu.enabled = true;
        // The exit canvas is moved to the world origin each time it is shown.
        exitMenu.GetComponent<Canvas>().transform.position = new Vector3(0, 0, 0);
        // Turning off the Button components stops them reacting, while their GameObjects stay
        // visible.
        startText.enabled = false;
        highScores.enabled = false;
        exitText.enabled = false;
        loading.enabled = false;
        yes.Select();
    }
    public void NoPress()
    {
        exitMenu.enabled = false;
        startText.enabled = true;
        highScores.enabled = true;
        exitText.enabled = true;
        loading.enabled = false;
        startText.Select();
    }

    public void HighScorePress()
    {
        Application.LoadLevel("Highscores");
    }

    public void LoadLevel()
    {
        loading.enabled = true;
        StartCoroutine(FadeOutAndLoadLevel());
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    void Update()
    {
        // GetKey is checked every frame while the dialog is shown: Y quits and N closes the
        // dialog.
        if (exitMenu.enabled == true && Input.GetKey("y"))
        {
            ExitGame();
        }

        if (exitMenu.enabled == true && Input.GetKey("n"))
        {
            NoPress();
        }
    }

    public IEnumerator FadeOutAndLoadLevel()
    {
        // The volume starts at 1 from Start and drops by 0.015 per step, so Level1 activates after
        // about 66 steps.
        AsyncOperation async = Application.LoadLevelAsync("Level1");
        async.allowSceneActivation = false;
        while (bGMusic.volume > 0.01f)
        {
            bGMusic.volume -= 0.015f;
            yield return new WaitForSeconds(0.01f);
            Debug.Log("Volume " + bGMusic.volume);
            yield return bGMusic.volume;
            if (bGMusic.volume <= 0.01f)
            {
                async.allowSceneActivation = true;
                Destroy(bGMusic);
            }

        }
    }
}
