// Stand-in for the Unity engine's UI and scene management: only the members that src/ and the
// example call.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float maxValue = 1;

        /// <summary>
        /// Clamped to the range 0 to maxValue.
        /// </summary>
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scenes by build index, each a method that builds its objects; the host registers them.
        /// </summary>
        public static Action[] scenes = { };
        static int active = -1, pending = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Length) Debug.LogError("No scene with build index " + sceneBuildIndex);
            else pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            active = pending;
            pending = -1;
            Engine.Clear();
            scenes[active]();
        }
    }
}
