// Stand-in for Unity's scene loading, UnityEngine.UI and TextMeshPro (not rebuilt).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The build's scene list, by index: filled by the start.
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) { LoadScene(scenes.FindIndex(s => s.name == name)); }

        /// <summary>
        /// Loads at once; Unity completes the load next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            GameObject.all.Clear();
            Engine.coroutines.Clear();
            active = new Scene { name = scenes[index].name };
            scenes[index].build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}
