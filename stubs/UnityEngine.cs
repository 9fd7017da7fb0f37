// Stand-in for the game engine's core API (namespace UnityEngine): only the types and members that src/
// and the player call. The engine itself is not rebuilt; the player (Player.cs) runs its frames.
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A missing object counts as false in a condition.
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Pending Invoke calls; the player runs each once its game time has come.
        public static List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        // A new object belongs to the scene that is being built.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        // An object shows only when it and every object it hangs under are active.
        public bool activeInHierarchy
        {
            get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach(Component component in components)
            {
                if(component is T found) return found;
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position;
        public Transform parent;
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    // Keeps ints and strings by key in a file in the working folder, so that saves outlive the run.
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";

        private static Dictionary<string, string> load()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if(File.Exists(file))
            {
                foreach(string line in File.ReadAllLines(file))
                {
                    string[] pair = line.Split('=', 2);
                    prefs[pair[0]] = pair[1];
                }
            }
            return prefs;
        }

        private static void set(string key, string value)
        {
            Dictionary<string, string> prefs = load();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach(KeyValuePair<string, string> pair in prefs) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key)
        {
            return load().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            string value = GetString(key);
            return (value == "") ? 0 : int.Parse(value);
        }

        public static void SetInt(string key, int value)
        {
            set(key, value.ToString());
        }

        public static string GetString(string key)
        {
            string value;
            return load().TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            set(key, value);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        // The int form leaves out max.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        // The float form can give max itself.
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(0, (1 << 24) + 1) / (1 << 24);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return System.Math.Abs(value);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        None,
        Space
    }

    // The player sets what was typed for one frame and clears it after.
    public static class Input
    {
        public static KeyCode keyDown;
        public static bool mouseUp;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }
    }

    public static class ScreenCapture
    {
        // The screen is the visible texts, one "Name: text" a line.
        public static string screen()
        {
            string texts = "";
            foreach(GameObject shown in SceneManager.objects)
            {
                Text text = shown.GetComponent<Text>();
                if(text && shown.activeInHierarchy) texts += shown.name + ": " + text.text + "\n";
            }
            return texts;
        }

        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllText(filename, screen());
            System.Console.WriteLine("Screenshot: " + filename);
        }
    }

    public class AudioClip : Object
    {
    }

    // Sound is printed: the clip's name.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("Sound: " + clip.name);
        }
    }

    // Keeps the state it was told to play, and prints it.
    public class Animator : Component
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
            System.Console.WriteLine("Animation: " + gameObject.name + " " + stateName);
        }
    }

    // Marks an object whose scripts are sent OnMouseOver when it is tapped.
    public class Collider2D : Component
    {
    }
}
