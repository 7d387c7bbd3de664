// Stand-in for UnityEngine.SceneManagement: loads by build index through Engine; a load takes
// place at the end of the frame, an async one once allowSceneActivation is set.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string name;
        internal Scene(string name) { this.name = name; }
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestSceneAsync(sceneBuildIndex);
    }
}
