// Stand-in for the Unity engine: scene loading through the host's registered scenes.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>
        /// Lists all live roots, kept ones too; Unity lists only this scene's.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            Engine.objects.Where(o => !o.Dead && !o.prefab && o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.Load(Engine.scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene < 0 ? "" : Engine.scenes[Engine.activeScene].name };
    }
}
