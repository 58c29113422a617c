// Stand-in for the Unity engine (UnityEngine.SceneManagement): a load asks the host's builder for the named scene at the next frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static Scene active;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string name) => Runtime.pendingScene = name;
	}
}
