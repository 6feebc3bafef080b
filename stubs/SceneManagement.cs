// Stand-in for Unity's scene manager. LoadScene takes effect at the end of the frame: the old
// scene's objects go (but those kept with DontDestroyOnLoad), the new scene becomes the active
// one, and the host's build callback makes its objects and names it.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static Func<int, string> build;
        static Scene active;
        static int pending = -1;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void Finish()
        {
            if (pending < 0)
            {
                return;
            }
            active = new Scene { buildIndex = pending };
            pending = -1;
            Host.Unload();
            active.name = build(active.buildIndex);
        }

        internal static void Reset()
        {
            active = new Scene();
            pending = -1;
        }
    }
}
