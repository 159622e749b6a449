// Stand-in for Unity's scene loading and UI images (see UnityEngine.cs).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int buildIndex;

        // Set by the host: lays out the scene of that build index.
        public static Action<int> loader;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            buildIndex = sceneBuildIndex;
            loader(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
