/*
 * A singleton that persists across scene loads. It holds the current run's tank scores, total
 * score, finish time and chosen level file, and it loads and saves each level's best times through
 * ConvertDictionary. Awake makes sure level1.txt and level2.txt exist, so reads find a file. Save
 * reloads the file, records this player's time, and writes the result back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System.IO;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager sm;

    public string currentPlayer;
    public string levelFile;
    public int levelScores;
    public float timeCompleted;

    private Dictionary<string, int> tankScores;
    private Dictionary<string, float> highScores;

    private ConvertDictionary cd = new ConvertDictionary();


    private void Awake()
    {
        if(sm == null)
        {
            // The first instance survives scene loads, and later copies destroy themselves. The
            // file checks below still run in every copy.
            DontDestroyOnLoad(gameObject);
            sm = this;
        }
        else if (sm != this)
        {
            Destroy(gameObject);
        }

        if (!File.Exists("level1.txt"))
        {
            // Close releases the handle that File.Create returns, leaving an empty file.
            File.Create("level1.txt").Close();
        }

        if (!File.Exists("level2.txt"))
        {
            File.Create("level2.txt").Close();
        }
    }

    private void Init()
    {
        // This returns early when highScores already exists, so tankScores is only created in the
        // same call that creates highScores.
        if (highScores != null)
            return;

        highScores = new Dictionary<string, float>();

        if (tankScores != null)
        {
            return;
        }

        tankScores = new Dictionary<string, int>();
    }

    public void setLevel(string levelFile)
    {
        this.levelFile = levelFile;
    }

    public int GetTankScore(string username)
    {
        Init();

        if (!tankScores.ContainsKey(username))
            return 0;

        return tankScores[username];
    }

    public void SetTankScore(string username, int score)
    {
        Init();

        tankScores[username] = score;
    }

    public string[] GetTankNames()
    {
        Init();

        return tankScores.Keys.ToArray();
    }

    public void InitializeTankCount()
    {
        Init();
        tankScores.Clear();
    }

    public int GetTotalScore()
    {
        return levelScores;
    }

    public void SetTotalScore(int score)
    {
        levelScores = score;
    }

    public void SetFinishTime(float finishTime)
    {
        timeCompleted = finishTime;
    }

    public float GetHighscore(string username)
    {
        Init();

        if (!highScores.ContainsKey(username))
            return 0;

        return highScores[username];
    }

    public void SetHighscore(string username, float score)
    {
        Init();

        highScores[username] = score;
    }

    public string[] GetHighscoreNames(string level)
    {
        Init();
        Load(level);

        // Sorted by ascending time, so the fastest comes first. Reading the file keeps only the
        // five lowest times.
        var names = highScores.Keys.OrderBy(n => GetHighscore(n));
        return names.ToArray();
    }

    public void Save(string name)
    {
        Init();
        Load(levelFile);
        currentPlayer = name;
        // This overwrites any loaded time for the name. The file then gets its old text plus the
        // new entries, and the next read keeps the lowest time for each name.
        SetHighscore(name, timeCompleted);

        cd.ImportDictionary(highScores);
        cd.ConvertDictionaryAndSave(levelFile);
    }

    public void Load(string levelFile)
    {
        highScores = cd.ConvertDictionaryAndRead(levelFile);
    }
}
