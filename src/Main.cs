/*
 * Runs the arithmetic quiz one round at a time. setCalc draws an operator and two numbers sized by
 * the stored level, works out the result, writes the equation and marks the Option objects. Update
 * shrinks the time bar. An empty bar or a wrong tap leads to gameOver; a right tap leads to win,
 * which restores the bar and builds the next round. The scene name selects multiple-choice play
 * ("Main") or true-or-false play ("TrueOrFalse"). Score, LevelBar, AudioManager and AdManager are
 * reached through the static instances each one sets in its Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    public static Main main;

    public bool isAlive;
    /// <summary>
    /// True when the equation shown in TrueOrFalse is correct. getExpectedResult sets it and
    /// setOptions reads it.
    /// </summary>
    public bool trueOrFalse;

    public float timeBarSpeed;

    private int calcOperator;
    public int playerLevel;

    private float expectedResult;

    /// <summary>
    /// Seconds since the current round began; win sets it back to 0.
    /// </summary>
    public float timer;
    /// <summary>
    /// Counts up to 1 and is never reset, so the bar is held still during the first second of the
    /// scene only.
    /// </summary>
    public float startTimer;

    private Vector2 calcNumbers;

    private Vector3 timeBarStartScale;

    public Text calcText;
    public Text playerLevelText;
    public Text scoreText;
    public Text panelScoreText;
    public Text panelBestText;

    public GameObject timeBar;
    public GameObject[] options;
    public GameObject deadPanel;

    void Start()
    {
        main = this;
        isAlive = true;

        timeBarStartScale = timeBar.transform.localScale;
        timer = 0;
        startTimer = 0;
        scoreText.text = "0";
        playerLevel = (PlayerPrefs.HasKey("level")) ? PlayerPrefs.GetInt("level") : 1;

        if(playerLevelText)
        {
            playerLevelText.text = playerLevel.ToString();
        }

        setCalc();
    }

    void Update()
    {
        timer += Time.deltaTime;

        if(startTimer < 1) startTimer += Time.deltaTime;

        // The isAlive guard makes gameOver run once; after that neither branch changes the bar.
        if(timeBar.transform.localScale.x <= 0 && isAlive)
        {
            gameOver();
        } else
        {
            if(isAlive && startTimer >= 1)
                timeBar.transform.localScale += new Vector3(-(timeBarSpeed * Time.deltaTime), 0, 0);
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            ScreenCapture.CaptureScreenshot("Screenshot_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png");
        }
    }

    public void gameOver()
    {
        // This is cleared first so that Option taps and the bar check in Update stop before the
        // end-of-run work starts.
        isAlive = false;
        LevelBar.levelBar.saveProgress();
        Score.scoreObject.setHighscore(Score.scoreObject.getScore()); 
        AudioManager.audioManager.playFailSound();
        AdManager.ad.showBannerAd();
        showDeadPanel();
    }

    private void showDeadPanel()
    {
        if(deadPanel)
        {
            // Invoke looks the method up by its string name, so renaming setActivePanel breaks
            // this call.
            Invoke("setActivePanel", 0.5f);
        }
    }

    public void setActivePanel()
    {
        panelScoreText.text = Score.scoreObject.getScore().ToString();
        if(SceneManager.GetActiveScene().name == "Main")
        {
            // This runs after gameOver has called setHighscore, so the best shown already includes
            // this run's score.
            panelBestText.text = (PlayerPrefs.HasKey("BestMain")) ? PlayerPrefs.GetInt("BestMain").ToString() : 0.ToString();
        } else
        {
            panelBestText.text = (PlayerPrefs.HasKey("BestTrueOrFalse")) ? PlayerPrefs.GetInt("BestTrueOrFalse").ToString() : 0.ToString();
        }
        deadPanel.SetActive(true);
    }

    public void win()
    {
        isAlive = true;
        timer = 0;

        resetBar();
        setCalc();

        Score.scoreObject.addPoint();
        scoreText.text = Score.scoreObject.getScore().ToString();

        LevelBar.levelBar.addScore(0.2f);
    }
    
    private void resetBar()
    {
        timeBar.transform.localScale = timeBarStartScale;
    }

    private void setCalc()
    {
        calcOperator = getOperator();

        calcNumbers.x = getRandomCalcNumber();
        calcNumbers.y = getRandomCalcNumber();

        // Ordering the pair so that x >= y keeps subtraction non-negative: drawing 3 and then 7
        // gives 7 - 3 = 4.
        if(calcNumbers.x < calcNumbers.y)
        {
            float aux = calcNumbers.x;
            calcNumbers.x = calcNumbers.y;
            calcNumbers.y = aux;
        }

        expectedResult = getExpectedResult();

        if(calcText)
        {
            setTextCalc();
        }

        setOptions();
    }

    private void setOptions()
    {
        if(SceneManager.GetActiveScene().name == "Main")
        {
            // The right answer goes into a random slot. Each other slot gets a value 1 to 9 above
            // the previous wrong one, counting from the result, so all wrong values are distinct
            // and larger than the result. With a result of 12 they might read 15, 21 and 24.
            int randomOption = Random.Range(0, options.Length);
            options[randomOption].GetComponent<Option>().isTheRight = true;
            options[randomOption].GetComponent<Option>().optionText.text = expectedResult.ToString();
            int optionNumbers = 0;

            for(int i = 0; i < options.Length; i++)
            {
                if(i == 0) optionNumbers = (int)expectedResult;

                if(randomOption != i)
                {
                    options[i].GetComponent<Option>().isTheRight = false;
                    optionNumbers = getRandomOption(optionNumbers);
                    options[i].GetComponent<Option>().optionText.text = optionNumbers.ToString();
                }
            }
        } else if(SceneManager.GetActiveScene().name == "TrueOrFalse")
        {
            if(trueOrFalse)
            {
                options[0].GetComponent<Option>().isTheRight = true;
                options[1].GetComponent<Option>().isTheRight = false;
            } else
            {
                options[0].GetComponent<Option>().isTheRight = false;
                options[1].GetComponent<Option>().isTheRight = true;
            }   
        }
    }

    private int getRandomOption(int result)
    {
        return Mathf.Abs(Random.Range(result + 1, result + 10));
    }

    private void setTextCalc()
    {
        string operatorText = "";

        if(calcOperator == 0)
        {
            operatorText = "+";
        } else if(calcOperator == 1)
        {
            operatorText = "-";
        } else if(calcOperator == 2)
        {
            operatorText = "*";
        }
        
        string calc = "";

        if(SceneManager.GetActiveScene().name == "Main")
        {
            calc = string.Format("{0} {1} {2}", calcNumbers.x, operatorText, calcNumbers.y);

        } else
        {
            // Outside Main the result shown may be the shifted one from getExpectedResult. The
            // operands are whole numbers, so the int cast loses nothing.
            calc = string.Format("{0} {1} {2} = {3}", calcNumbers.x, operatorText, calcNumbers.y, (int)expectedResult);
        }

        calcText.text = calc;
    }

    private float getExpectedResult()
    {
        float result = 0;
        if(calcOperator == 0)
        {
            result = calcNumbers.x + calcNumbers.y;
        } else if(calcOperator == 1)
        {
            result = calcNumbers.x - calcNumbers.y;
        } else if(calcOperator == 2)
        {
            result = calcNumbers.x * calcNumbers.y;
        }

        if(SceneManager.GetActiveScene().name == "TrueOrFalse")
        {
            // A coin flip decides whether this round's equation is shown true.
            if(Random.Range(0, 2) == 0)
            {
                trueOrFalse = true;
            } else
            {
                trueOrFalse = false;
                // A false round moves the result 1 to 9 up or down, so it never equals the true one.
                result += (Random.Range(0, 2) == 0) ? Random.Range(1, 10) : -Random.Range(1, 10);
            }
        }

        return result;
    }

    private int getRandomCalcNumber()
    {
        int playerLevel = (PlayerPrefs.HasKey("level")) ? PlayerPrefs.GetInt("level") : 1;
        // The int overload excludes the upper bound: level 1 gives 1 to 5, and level 3 gives 1 to
        // 7.
        return Mathf.Abs(Random.Range(1, (5 + playerLevel)));
    }
    private int getOperator()
    {
        // Returns 0, 1 or 2, which setTextCalc and getExpectedResult map to +, - and *.
        return Random.Range(0, 3);
    }
}
