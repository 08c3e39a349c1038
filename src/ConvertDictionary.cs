using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using System.Globalization;

/// <summary>
/// Stores best times as name:time pairs joined by commas in one line of text, keeping the lowest
/// time per name.
/// </summary>
public class ConvertDictionary
{

    public Dictionary<string, float> _dictionary;

    // Seuraavat metodit kutsuttu ScoreManager.cs:ssä

    // Pistelistan tietojen siirtämisen importtaus listasta
    public void ImportDictionary(Dictionary<string, float> importattuLevelScore)
    {
        _dictionary = importattuLevelScore;
    }

    public void ConvertDictionaryAndSave(string levelFile)
    {
        string lineToWrite = null;

        // Ottaa importatun dictionaryn muuttaa sen pilkkueroteltuun muotoon
        // ja palauttaa merkkijonon
        string valueLine = GetLine(_dictionary);
        
        try
        {
            // Koittaa lukea tekstitiedostoon tehdyt tulos
            var lines = GetDict(levelFile);
            string newLine = GetLine(lines);

            // Yhdistää vanhan ja uuden tuloksen
            lineToWrite = newLine + "," + valueLine;
        }
        // Tekee uuden tiedoston jos levelFile ei ole jo olemassa
        catch (FileNotFoundException)
        {
            lineToWrite = valueLine;
        }

        // Kirjoittaa pisteet tiedostoon
        File.WriteAllText(levelFile, lineToWrite);
    }


    public Dictionary<string, float> ConvertDictionaryAndRead(string levelFile)
    {
        return GetDict(levelFile);
    }

    // String generaattori
    private string GetLine(Dictionary<String, float> d)
    {
        StringBuilder b = new StringBuilder();
        foreach (KeyValuePair<string, float> pair in d)
        {
            // The float is written with a point in every culture, and GetDict reads it back the same
            // way; a colon or comma in a name would break the pairing.
            b.Append(pair.Key).Append(':').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append( ',' );
        }
        // Removes only the trailing separator; an empty dictionary gives an empty string.
        return b.ToString().TrimEnd(',');
    }

    // Highscore Dictionary generaattori
    // Lista pelaajista ja heidän parhaista tuloksistaan
    private Dictionary<string, float> GetDict(string f)
    {
        Dictionary<string, float> highScores = new Dictionary<string, float>();
        string text = File.ReadAllText(f);
        // Empty entries are dropped, so an empty file gives no pairs and an empty dictionary.
        var parts = text.Split(new[] { ':', ','}, StringSplitOptions.RemoveEmptyEntries);

        // Parts:ssa on listattu jokainen pelaaja tämänhetkisessä sessiossa
        for (int i = 0; i < parts.Length; i += 2)
        {
            var key = parts[i];
            // An odd number of parts throws IndexOutOfRangeException here.
            var valueString = parts[i + 1];
            var value = float.Parse(valueString, CultureInfo.InvariantCulture);

            // Vaihtaa highscorean, jos tulos parempi
            if (highScores.ContainsKey(key))
            {
                // Lower time wins: for Ann:40,Ann:35 the value 35 is kept.
                if(highScores[key] > value)
                {
                    highScores[key] = value;
                }
            }
            else
            {
                highScores.Add(key, value);
            }
        }
        // Jos tuloksia on yli viisi, poistaa suurimmat tulokset, kunnes jäljellä on viisi
        while (highScores.Count > 5)
        {
            string mostHighestValueKeyFromDictionary = highScores.OrderByDescending(kvp => kvp.Value).First().Key;
            highScores.Remove(mostHighestValueKeyFromDictionary);
        }
        return highScores;
    }
}
