/*
 * Fills the menu labels from PlayerPrefs, showing level 1 and best scores of 0 when nothing is
 * stored. It also plays the start button's Show animation and switches scenes for the menu
 * buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager ui;

    public Button startButton;

    public Text levelText;
    public Text mainBestText;
    public Text trueOrFalseBestText;

    void Start()
    {
        ui = this;

        if(levelText)
        {
            string level = (PlayerPrefs.HasKey("level")) ? PlayerPrefs.GetInt("level").ToString() : "1";
            levelText.text = "LEVEL " + level;
        }

        if(mainBestText)
        {
            mainBestText.text = (PlayerPrefs.HasKey("BestMain")) ? PlayerPrefs.GetInt("BestMain").ToString() : 0.ToString();
        }

        if(trueOrFalseBestText)
        {
            trueOrFalseBestText.text = (PlayerPrefs.HasKey("BestTrueOrFalse")) ? PlayerPrefs.GetInt("BestTrueOrFalse").ToString() : 0.ToString();
        }

        if(startButton)
        {
            startButton.gameObject.GetComponent<Animator>().Play("Show");
        }
    }

    void Update()
    {
        // Space saves a PNG screenshot named with the local time, as Main also does.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            ScreenCapture.CaptureScreenshot("Screenshot_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
        }
    }

    public void playGame()
    {
        SceneManager.LoadScene("LevelSelector");
    }

    /// <summary>
    /// Reloading the active scene starts a fresh run, because Score and Main reset their state in
    /// Start.
    /// </summary>
    public void reloadGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void exitGame()
    {
        SceneManager.LoadScene("Menu");
    }
}
