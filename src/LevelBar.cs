/*
 * Shows level progress through the x scale and x position of a progress bar. addScore moves both,
 * and Update raises the stored "level" once the bar's x crosses a threshold, then snaps the bar
 * back. The bar's state is kept across scenes as one comma-separated PlayerPrefs string:
 * Main.gameOver writes it through saveProgress, and Start restores it.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LevelBar : MonoBehaviour
{
    public static LevelBar levelBar;

    public int experienceToLevelUp;
    private int actualExperience;

    private Vector3 startLocalScale;
    private Vector3 startPosition;

    public GameObject progressBar;
    public GameObject levelBarReference;
    public Text actualLevelText;
    public Text nextLevelText;

    public bool applyTimePenality;

    void Start()
    {
        levelBar = this;

        // These are captured before loadProgress runs, so a level-up resets the bar to its
        // scene-authored state rather than to the saved one.
        startLocalScale = progressBar.transform.localScale;
        startPosition = progressBar.transform.position;

        loadProgress();
        setLevelTexts();
    }

    private void setLevelTexts()
    {
        if(actualLevelText && nextLevelText)
        {
            // With no stored level the texts read 1 and 2; once levelUp stores 3 they read 3 and
            // 4.
            actualLevelText.text = (PlayerPrefs.HasKey("level")) ? PlayerPrefs.GetInt("level").ToString() : "1";
            int nextLevel = (int.Parse(actualLevelText.text) + 1);
            nextLevelText.text = nextLevel.ToString();
        }
    }

    void Update()
    {
        // This checks the bar's world x every frame. When it reaches -0.1475 the level goes up by
        // one and the bar returns to the scale and position taken in Start.
        if(progressBar.transform.position.x >= -0.1475f)
        {
            levelUp();
            progressBar.transform.localScale = startLocalScale;
            progressBar.transform.position = startPosition;
        }
    }

    public void saveProgress()
    {
        Vector3 localScale = progressBar.transform.localScale;
        Vector3 position = progressBar.transform.position;
        
        // Invariant culture keeps '.' as the decimal mark, so commas only separate the six values;
        // float.Parse in loadProgress accepts the space left after each comma.
        string progress = string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}, {5}",
                                            localScale.x, localScale.y, localScale.z,
                                            position.x, position.y, position.z);
        
        PlayerPrefs.SetString("levelProgress", progress);
    }

    public void loadProgress()
    {
        if(PlayerPrefs.HasKey("levelProgress"))
        {
            string[] progress = PlayerPrefs.GetString("levelProgress").Split(',');

            progressBar.transform.localScale = new Vector3(float.Parse(progress[0], CultureInfo.InvariantCulture), float.Parse(progress[1], CultureInfo.InvariantCulture), float.Parse(progress[2], CultureInfo.InvariantCulture));
            // If levelBarReference is set, its current y replaces the saved y.
            progressBar.transform.position = new Vector3(float.Parse(progress[3], CultureInfo.InvariantCulture), (levelBarReference) ? levelBarReference.transform.position.y : float.Parse(progress[4], CultureInfo.InvariantCulture), float.Parse(progress[5], CultureInfo.InvariantCulture));
        }
    }

    private void levelUp()
    {
        int level = (PlayerPrefs.HasKey("level")) ? PlayerPrefs.GetInt("level") : 1;
        PlayerPrefs.SetInt("level", (level + 1));
        setLevelTexts();

        AudioManager.audioManager.playSuccessSound();
    }

    public void addScore(float score)
    {
        // Nothing moves unless applyTimePenality is on. With a score of 0.2 and a timer of 0.05
        // the difference is 0.15, so the x scale drops by 0.15 and the x position moves by +0.075;
        // a timer above the score flips both signs.
        if(applyTimePenality)
        {
            float time = (Main.main.timer > 0) ? Main.main.timer : 0;
            progressBar.transform.localScale += new Vector3(-(score - time), 0, 0);
            progressBar.transform.position += new Vector3((score - time)/2, 0, 0);
        }
    }
}
