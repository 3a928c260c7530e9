// Stand-in of the engine's services, UI and scene loading (Unity can't run here): only the members that the
// scripts and the host use. There is no browser or screen: what would be shown is written to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A key is down or up during the one frame after the host presses or releases it.
    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>(), down, up;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    // Held in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void Save() { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("opens " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Action onClick;

        public void Click()
        {
            if (enabled)
                onClick();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the start of the next frame.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
