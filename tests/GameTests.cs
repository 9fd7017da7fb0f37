/*
 * Plays the game end to end by typing lines into Player.run and checks what the player prints, the
 * saved prefs and the public state of the scripts. Each test begins at a fresh Menu, with the
 * prefs file deleted and console output captured. The helpers tap and sum read the current round
 * through Main.main. Tests can therefore answer right or wrong on purpose and check sums without
 * knowing the random numbers beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game is driven as a user drives the player. The scripts keep static state, so the tests of this
// one class run one at a time, each from no saved prefs.
public class GameTests
{
    /// <summary>
    /// Once the constructor redirects the console, every printed line lands here; the menu printout
    /// from Player.start stays until the first play clears it, which
    /// menuShowsLevelBestsAndPlaysShow relies on.
    /// </summary>
    private StringWriter output = new StringWriter();

    public GameTests()
    {
        // File.Delete does nothing when the file is absent, so every test starts with no best,
        // level or progress saved.
        File.Delete(PlayerPrefs.file);
        // The redirect comes before start, so that the first Menu printout is captured.
        Console.SetOut(output);
        Player.start();
    }

    // What the player prints for these typed lines; "right" and "wrong" tap such an option of the
    // sum on screen.
    private string play(params string[] lines)
    {
        // Clearing first makes each call return only the text printed for its own lines.
        output.GetStringBuilder().Clear();
        foreach(string line in lines)
        {
            // The words right and wrong are resolved as each line runs, so after an answer the
            // next line already sees the new round's options.
            Player.run(line == "right" || line == "wrong" ? tap(line == "right") : line);
        }
        return output.ToString();
    }

    private static string tap(bool right)
    {
        foreach(GameObject option in Main.main.options)
        {
            // Takes the first option in order whose flag matches; in a true-or-false round that is
            // whichever of True or False is marked.
            if(option.GetComponent<Option>().isTheRight == right) return "tap " + option.name;
        }
        return null;
    }

    // The shown sum's two numbers and its true result.
    private static int[] sum()
    {
        // For a calc text beginning "7 - 3", the groups give a = 7, op "-", b = 3 and result 4; a
        // text that does not match leaves the groups empty and int.Parse throws.
        Match calc = Regex.Match(Main.main.calcText.text, @"^(\d+) ([-+*]) (\d+)");
        int a = int.Parse(calc.Groups[1].Value);
        int b = int.Parse(calc.Groups[3].Value);
        string op = calc.Groups[2].Value;
        return new int[] { a, b, op == "+" ? a + b : op == "-" ? a - b : a * b };
    }

    [Fact]
    public void menuShowsLevelBestsAndPlaysShow()
    {
        Assert.Contains("Scene: Menu\nPlay: Play\nLevel: LEVEL 1\nMainBest: 0\nTrueOrFalseBest: 0\n", output.ToString());
        // The stub Animator keeps the last state played, so this checks that the menu played Show
        // on the Play button.
        Assert.Equal("Show", Player.find("Play").GetComponent<Animator>().state);
    }

    [Fact]
    public void playOpensTheModeChooser()
    {
        Assert.Contains("Scene: LevelSelector\n", play("tap Play"));
    }

    [Fact]
    public void choosingAModePlaysTapAndOpensIt()
    {
        play("tap Play");
        // The tap sound is printed during the frame, before show prints the new scene's name.
        Assert.StartsWith("Sound: tap\nScene: TrueOrFalse\n", play("tap TrueOrFalse"));
    }

    [Fact]
    public void pickRoundHasOneRightOptionAndDistinctWrongOnesAboveIt()
    {
        play("tap Play", "tap Main");
        // Four right answers stay below a level-up, so every operand is from 1 to 5.
        for(int round = 0; round < 5; round++)
        {
            int[] shown = sum();
            Assert.InRange(shown[1], 1, shown[0]);
            Assert.InRange(shown[0], 1, 5);
            HashSet<int> wrong = new HashSet<int>();
            foreach(GameObject option in Main.main.options)
            {
                int value = int.Parse(option.GetComponent<Option>().optionText.text);
                if(option.GetComponent<Option>().isTheRight)
                {
                    Assert.Equal(shown[2], value);
                } else
                {
                    // A wrong value must exceed the true result, and wrong.Add returns false on a
                    // repeat, so duplicates also fail.
                    Assert.True(value > shown[2] && wrong.Add(value));
                }
            }
            Assert.Equal(3, wrong.Count);
            play("right");
        }
    }

    [Fact]
    public void trueOrFalseRoundMarksTrueOnlyForTheResult()
    {
        play("tap Play", "tap TrueOrFalse");
        bool[] seen = new bool[2];
        // Many rounds, so that false results close to the true one come up.
        for(int round = 0; round < 200; round++)
        {
            int shown = int.Parse(Main.main.calcText.text.Split(" = ")[1]);
            bool isTrue = Player.find("True").GetComponent<Option>().isTheRight;
            Assert.NotEqual(isTrue, Player.find("False").GetComponent<Option>().isTheRight);
            Assert.Equal(isTrue, sum()[2] == shown);
            // A false claim must still lie within 10 of the true result.
            if(!isTrue) Assert.InRange(shown, sum()[2] - 10, sum()[2] + 10);
            seen[isTrue ? 1 : 0] = true;
            play("right");
        }
        // Both a true and a false claim must have come up in 200 rounds.
        Assert.Equal(new bool[] { true, true }, seen);
    }

    [Fact]
    public void rightAnswerScoresAndRefillsTheTimeBar()
    {
        play("tap Play", "tap Main");
        // Waiting 2 s runs 100 frames of 0.02 s; with the timeBarSpeed of 0.2 set in Scenes, the
        // bar falls from 1.00 by 0.4 to 0.80.
        Assert.Contains("TimeBar length: 0.80\n", play("wait 2"));
        string shown = play("right");
        Assert.Matches("^Animation: Option. Pop\nSound: tap\n", shown);
        Assert.Contains("Score: 1\n", shown);
        Assert.Contains("TimeBar length: 1.00\nLevelBar length: 0.80\n", shown);
    }

    [Fact]
    public void wrongAnswerEndsTheRoundAndShowsThePanelLater()
    {
        play("tap Play", "tap Main", "right");
        string shown = play("wrong");
        Assert.Contains("Sound: fail\nAd: ", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("BestMain"));
        Assert.True(PlayerPrefs.HasKey("levelProgress"));
        // 0.4 s of waiting is too early for the panel, but 0.6 s in total is enough.
        Assert.DoesNotContain("PanelScore", play("wait 0.4"));
        Assert.Contains("PanelScore: 1\nPanelBest: 1\n", play("wait 0.2"));
        // After game over, taps play no sound and the score stays at 1.
        Assert.DoesNotContain("Sound", play("right", "wrong"));
        Assert.Equal(1, Score.scoreObject.getScore());
    }

    [Fact]
    public void emptyTimeBarEndsTheRoundOnce()
    {
        play("tap Play", "tap TrueOrFalse");
        // 5.9 s is 295 frames with no failure; the next 5 s must fail exactly once.
        Assert.DoesNotContain("fail", play("wait 5.9"));
        string shown = play("wait 5");
        Assert.Single(Regex.Matches(shown, "Sound: fail"));
        Assert.Contains("PanelScore: 0\nPanelBest: 0\n", shown);
    }

    [Fact]
    public void bestIsOnlyRaisedKeptPerModeAndOutlivesTheRun()
    {
        play("tap Play", "tap Main", "right", "right", "wrong", "wait 1", "tap Retry", "right", "wrong");
        // The retry scored 1, and the best of 2 from the earlier game is kept.
        Assert.Contains("PanelScore: 1\nPanelBest: 2\n", play("wait 1"));
        play("tap Home", "tap Play", "tap TrueOrFalse", "right", "wrong");
        Assert.Contains("PanelScore: 1\nPanelBest: 1\n", play("wait 1"));
        // Restarting reloads the Menu from the prefs file, and each best is kept under its own
        // mode; EndsWith includes the blank line that show prints last.
        Player.start();
        Assert.EndsWith("MainBest: 2\nTrueOrFalseBest: 1\n\n", output.ToString());
    }

    [Fact]
    public void fiveRightAnswersRaiseTheLevel()
    {
        play("tap Play", "tap Main", "right", "right", "right", "right");
        string shown = play("right");
        Assert.Contains("Sound: success\n", shown);
        Assert.Contains("Level: 2\nNextLevel: 3\nTimeBar length: 1.00\nLevelBar length: 1.00\n", shown);
    }

    [Fact]
    public void levelProgressIsSavedAtGameOverAndRestoredAfterARestart()
    {
        play("tap Play", "tap Main", "right", "right", "wrong");
        Player.start();
        // The two answers saved at game over carry over into the other mode, so three more reach
        // level 2.
        Assert.Contains("LevelBar length: 0.60\n", play("tap Play", "tap TrueOrFalse"));
        Assert.Contains("Level: 2\n", play("right", "right", "right"));
    }

    [Fact]
    public void operandsFollowTheSavedLevel()
    {
        // With the level saved at 6, operands may reach 10; after 30 rounds, a largest value above
        // 5 shows the wider range is really used.
        PlayerPrefs.SetInt("level", 6);
        play("tap Play", "tap Main");
        int largest = 0;
        for(int round = 0; round < 30; round++)
        {
            int[] shown = sum();
            Assert.InRange(shown[1], 1, shown[0]);
            Assert.InRange(shown[0], 1, 10);
            largest = Math.Max(largest, shown[0]);
            // Losing and retrying at once deals a new sum without any right answer.
            play("wrong", "wait 1", "tap Retry");
        }
        Assert.True(largest > 5);
    }

    [Fact]
    public void retryRestartsTheModeAndHomeOpensTheMenu()
    {
        play("tap Play", "tap TrueOrFalse", "right", "wrong", "wait 1");
        string shown = play("tap Retry");
        Assert.StartsWith("Scene: TrueOrFalse\n", shown);
        Assert.Contains("Score: 0\n", shown);
        Assert.DoesNotContain("PanelScore", shown);
        play("wrong", "wait 1");
        Assert.Contains("Scene: Menu\n", play("tap Home"));
    }

    [Fact]
    public void spaceWritesAScreenshotOfTheTexts()
    {
        Match menu = Regex.Match(play("space"), @"Screenshot: (Screenshot_\d{14}\.png)\n");
        Assert.Contains("Level: LEVEL 1\n", File.ReadAllText(menu.Groups[1].Value));
        play("tap Play", "tap Main");
        Match round = Regex.Match(play("space"), @"Screenshot: (Screenshot_\d{14}\.png)\n");
        // The screenshot file holds the screen texts, so a round's file includes its Calc line.
        Assert.Contains("Calc: ", File.ReadAllText(round.Groups[1].Value));
    }

    [Fact]
    public void gameOverShowsOneBannerNamingTheTestDeviceOnlyInTestMode()
    {
        play("tap Play", "tap Main");
        Assert.Contains("Ad: unit test-banner-unit, size SmartBanner, position Bottom, test devices [SIMULATOR]\n", play("wrong", "wait 1", "tap Retry"));
        // AdManager.ad is static, so this changes the live AdManager before the next game over.
        AdManager.ad.isTest = false;
        string shown = play("wrong");
        Assert.Contains("test devices []\n", shown);
        // Only one banner is on screen after the second game over.
        Assert.Single(Regex.Matches(shown, "Banner: test-banner-unit\n"));
    }
}
