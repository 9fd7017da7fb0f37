// The player, the program's start: it does the engine's part and no more. It loads "Menu", runs every
// script's Start before its first Update, then reads typed commands from standard input, one a line:
//   tap NAME       a click on the visible object of that name
//   space          the Space key
//   wait SECONDS   frames of game time
// After each line it prints the scene's name, each visible text, the time and level bars' lengths and
// each banner ad on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const float frameTime = 0.02f;

    private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    public static void Main()
    {
        start();
        string line;
        while((line = Console.ReadLine()) != null)
        {
            run(line);
        }
    }

    // Opens "Menu" as a new start of the game does.
    public static void start()
    {
        Time.time = 0;
        BannerView.shown.Clear();
        SceneManager.LoadScene("Menu");
        endFrame();
        show();
    }

    public static void run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        if(words[0] == "tap" && words.Length == 2)
        {
            GameObject tapped = find(words[1]);
            if(tapped)
            {
                frame(tapped);
            } else
            {
                Console.WriteLine(words[1] + " is not on screen");
            }
        } else if(words[0] == "space")
        {
            Input.keyDown = KeyCode.Space;
            frame(null);
        } else if(words[0] == "wait" && words.Length == 2)
        {
            int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frameTime);
            for(int i = 0; i < frames; i++) frame(null);
        } else
        {
            Console.WriteLine("Commands: tap NAME, space, wait SECONDS");
        }
        show();
    }

    // The visible object of that name, or null.
    public static GameObject find(string name)
    {
        foreach(GameObject shown in SceneManager.objects)
        {
            if(shown.name == name && shown.activeInHierarchy) return shown;
        }
        return null;
    }

    private static void frame(GameObject tapped)
    {
        Time.deltaTime = frameTime;
        Time.time += frameTime;
        startAll();
        if(tapped)
        {
            Input.mouseUp = true;
            Button button = tapped.GetComponent<Button>();
            if(button) button.onClick();
            if(tapped.GetComponent<Collider2D>())
            {
                foreach(MonoBehaviour script in scripts(tapped)) call(script, "OnMouseOver");
            }
        }
        foreach(MonoBehaviour script in scripts(null)) call(script, "Update");
        foreach(var invoke in MonoBehaviour.invokes.ToArray())
        {
            if(Time.time >= invoke.time && MonoBehaviour.invokes.Remove(invoke)) call(invoke.behaviour, invoke.methodName);
        }
        Input.keyDown = KeyCode.None;
        Input.mouseUp = false;
        endFrame();
    }

    private static void endFrame()
    {
        if(SceneManager.loading != null)
        {
            SceneManager.swap();
            started.Clear();
            startAll();
        }
    }

    private static void startAll()
    {
        foreach(MonoBehaviour script in scripts(null))
        {
            if(started.Add(script)) call(script, "Start");
        }
    }

    // The scripts on the visible objects, or on the one object given.
    private static List<MonoBehaviour> scripts(GameObject only)
    {
        List<MonoBehaviour> found = new List<MonoBehaviour>();
        foreach(GameObject shown in SceneManager.objects)
        {
            if(!shown.activeInHierarchy || (only && shown != only)) continue;
            foreach(Component component in shown.components)
            {
                if(component is MonoBehaviour script) found.Add(script);
            }
        }
        return found;
    }

    private static void call(MonoBehaviour script, string methodName)
    {
        MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if(method != null) method.Invoke(script, null);
    }

    private static void show()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.Write(ScreenCapture.screen());
        foreach(string bar in new string[] { "TimeBar", "LevelBar" })
        {
            GameObject shown = find(bar);
            if(shown) Console.WriteLine(bar + " length: " + shown.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach(BannerView banner in BannerView.shown) Console.WriteLine("Banner: " + banner.adUnitId);
        Console.WriteLine();
    }
}
