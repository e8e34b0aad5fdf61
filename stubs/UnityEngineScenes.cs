// Part of the plain stand-in for the Unity engine, not the engine.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string current;
        public static Action<string> builder;

        public static void LoadScene(string sceneName)
        {
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            current = sceneName;
            builder(sceneName);
        }
    }
}
