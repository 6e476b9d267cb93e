// Stand-in for Unity's scene loading and UI text.
using System;

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static Action[] scenes;
        static int active;
        public static Scene GetActiveScene() => new(active);

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            // Runs the scene builder at once, unlike Unity, which loads the scene in the next
            // frame.
            scenes[active = sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }
}
