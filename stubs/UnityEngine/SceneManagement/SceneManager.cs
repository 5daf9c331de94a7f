// Stand-in for UnityEngine.SceneManagement: LoadScene swaps the scene roots at the end of the frame; the active scene's name.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name { get { return m_Name; } }
    }

    public class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { m_Name = Engine.s_Scene }; }
    }
}
