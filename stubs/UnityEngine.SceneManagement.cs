// Stand-in for the game engine's scene API (namespace UnityEngine.SceneManagement). The scene files are
// not written: Scenes.cs builds each scene in code, and the player swaps it in once the frame ends.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The objects of the active scene.
        public static List<GameObject> objects = new List<GameObject>();
        public static string loading;
        private static Scene active;

        public static void LoadScene(string sceneName)
        {
            loading = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Called by the player when a frame ends: the scene that LoadScene named replaces the active one.
        public static void swap()
        {
            active.name = loading;
            loading = null;
            objects.Clear();
            MonoBehaviour.invokes.Clear();
            Scenes.build(active.name);
        }
    }
}
