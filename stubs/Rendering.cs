// Stand-in for the Unity engine: what the game's scripts call.
using System;

namespace UnityEngine.Experimental.Rendering
{
    public static class RenderPipeline
    {
        public static event Action<Camera[]> beginFrameRendering;
        internal static void Render(Camera[] cameras) => beginFrameRendering?.Invoke(cameras);
    }
}

namespace UnityEngine.Experimental.Rendering.HDPipeline
{
    public class DecalProjectorComponent : Component
    {
        public Material m_Material;
        /// <summary>
        /// Does nothing here, unlike HDRP, where it applies changed settings such as the material
        /// to the drawn decal.
        /// </summary>
        public void OnValidate() { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Color color; }

    public class RawImage : Component { public Texture texture; }
}

namespace UnityEngine.SceneManagement
{
    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        internal static (string name, Action build)[] scenes;
        internal static int? next;
        public static string current;
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
        public static void LoadScene(string sceneName) => next = Array.FindIndex(scenes, s => s.name == sceneName);

        internal static void Build(int index)
        {
            (current, next) = (scenes[index].name, null);
            scenes[index].build();
        }
    }
}
