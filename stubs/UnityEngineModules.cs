// Stand-in for the Unity engine's UI, scene and event modules: only what src/ and example/ call.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }

    public class Image
    {
        public Sprite sprite;
    }

    public class Button
    {
        public Image image;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string activeScene = "";

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            // Here the load happens at once and destroys every object; Unity completes a LoadScene
            // in the next frame.
            Engine.objects.ToList().ForEach(Engine.DestroyNow);
            Engine.dueDestroys.Clear();
            activeScene = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems { }
