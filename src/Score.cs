/*
 * Counts correct answers for the current run, starting from 0 in Start, and keeps a best score for
 * each scene in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Score : MonoBehaviour
{
    public static Score scoreObject;

    private int score;

    void Start()
    {
        scoreObject = this;
        score = 0;
    }

    public int getScore()
    {
        return score;
    }

    public void addPoint()
    {
        score++;
    }

    public void setHighscore(int score)
    {
        // GetInt returns 0 for a missing key, so the first positive score sets the first best.
        // Every scene not named Main writes to the TrueOrFalse key.
        if(SceneManager.GetActiveScene().name == "Main")
        {
            if(score > PlayerPrefs.GetInt("BestMain"))
            {
                PlayerPrefs.SetInt("BestMain", score);   
            }
        } else
        {
            if(score > PlayerPrefs.GetInt("BestTrueOrFalse"))
            {
                PlayerPrefs.SetInt("BestTrueOrFalse", score);
            }
        }
    }
}
