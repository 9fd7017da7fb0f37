// Stand-in for the engine's scene files, which are not written: each of the four scenes that src/ loads
// by name is built in code as the editor would have laid it out, with the scripts of src/ on their
// objects, the public fields they are given, and the buttons' clicks joined to UIManager.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void build(string name)
    {
        if(name == "Menu")
        {
            menu();
        } else if(name == "LevelSelector")
        {
            levelSelector();
        } else if(name == "Main" || name == "TrueOrFalse")
        {
            round(name == "TrueOrFalse");
        } else
        {
            // A scene name not built here throws when the frame ends, whereas Unity's
            // SceneManager.LoadScene logs an error for a scene it cannot load instead of throwing.
            throw new System.ArgumentException("No scene named " + name);
        }
    }

    private static Text text(string name, string value, GameObject parent = null)
    {
        GameObject shown = new GameObject(name);
        if(parent) shown.transform.parent = parent.transform;
        Text label = shown.AddComponent<Text>();
        label.text = value;
        return label;
    }

    private static Button button(string name, System.Action click, GameObject parent = null)
    {
        Button pressed = text(name, name, parent).gameObject.AddComponent<Button>();
        pressed.onClick = click;
        return pressed;
    }

    // A labelled object with a collider, so that its script hears OnMouseOver.
    private static GameObject tappable(string name, string label)
    {
        GameObject tapped = text(name, label).gameObject;
        tapped.AddComponent<Collider2D>();
        return tapped;
    }

    private static void addAudio(GameObject holder)
    {
        holder.AddComponent<AudioSource>();
        AudioManager audio = holder.AddComponent<AudioManager>();
        audio.tapSound = new AudioClip { name = "tap" };
        audio.successSound = new AudioClip { name = "success" };
        audio.failSound = new AudioClip { name = "fail" };
    }

    private static void menu()
    {
        UIManager ui = new GameObject("UI").AddComponent<UIManager>();
        ui.startButton = button("Play", ui.playGame);
        ui.startButton.gameObject.AddComponent<Animator>();
        ui.levelText = text("Level", "");
        ui.mainBestText = text("MainBest", "");
        ui.trueOrFalseBestText = text("TrueOrFalseBest", "");
    }

    private static void levelSelector()
    {
        addAudio(new GameObject("Audio"));
        tappable("Main", "Pick the answer").AddComponent<Mode>().modeName = "Main";
        tappable("TrueOrFalse", "True or false").AddComponent<Mode>().modeName = "TrueOrFalse";
    }

    private static void round(bool trueOrFalse)
    {
        GameObject game = new GameObject("Game");
        Main main = game.AddComponent<Main>();
        game.AddComponent<Score>();
        LevelBar levelBar = game.AddComponent<LevelBar>();
        addAudio(game);
        AdManager ad = game.AddComponent<AdManager>();
        ad.adId = "test-banner-unit";
        ad.isTest = true;
        UIManager ui = game.AddComponent<UIManager>();

        main.timeBarSpeed = 0.2f;
        main.timeBar = new GameObject("TimeBar");
        main.calcText = text("Calc", "");
        main.scoreText = text("Score", "");
        main.playerLevelText = text("PlayerLevel", "");
        string[] names = trueOrFalse ? new string[] { "True", "False" } : new string[] { "Option1", "Option2", "Option3", "Option4" };
        main.options = new GameObject[names.Length];
        for(int i = 0; i < names.Length; i++)
        {
            main.options[i] = tappable(names[i], names[i]);
            main.options[i].AddComponent<Animator>();
            main.options[i].AddComponent<Option>().optionText = main.options[i].GetComponent<Text>();
        }

        main.deadPanel = new GameObject("DeadPanel");
        main.deadPanel.SetActive(false);
        main.panelScoreText = text("PanelScore", "", main.deadPanel);
        main.panelBestText = text("PanelBest", "", main.deadPanel);
        button("Retry", ui.reloadGame, main.deadPanel);
        button("Home", ui.exitGame, main.deadPanel);

        // Each right answer moves the bar's x on by 0.1, so five take it from -0.6475 to -0.1475: full.
        levelBar.levelBarReference = new GameObject("LevelFrame");
        levelBar.levelBarReference.transform.position = new Vector3(0, -4, 0);
        levelBar.progressBar = new GameObject("LevelBar");
        levelBar.progressBar.transform.parent = levelBar.levelBarReference.transform;
        levelBar.progressBar.transform.position = new Vector3(-0.6475f, -4, 0);
        levelBar.actualLevelText = text("Level", "");
        levelBar.nextLevelText = text("NextLevel", "");
        levelBar.applyTimePenality = true;
    }
}
