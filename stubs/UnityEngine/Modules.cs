// A plain stand-in for the Unity engine: UI text and images, scenes, events and the old networking base class.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.UI
{
	public partial class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public partial class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public partial class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name => buildIndex < Host.Scenes.Length ? Host.Scenes[buildIndex] : "";
	}

	/// <summary>
	/// LoadScene does not check a non-negative index against the build list, so an unknown index
	/// still clears the scene's objects and becomes the active index. Unity logs an error and loads
	/// nothing.
	/// </summary>
	public static class SceneManager
	{
		public static int sceneCountInBuildSettings => Host.Scenes.Length;
		public static Scene GetActiveScene() => new Scene { buildIndex = World.activeScene };
		// Takes effect at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) => World.pendingScene = sceneBuildIndex;
	}

	public static class SceneUtility
	{
		public static string GetScenePathByBuildIndex(int buildIndex) =>
			buildIndex >= 0 && buildIndex < Host.Scenes.Length ? "Assets/Scenes/" + Host.Scenes[buildIndex] + ".unity" : "";
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.Networking
{
	public class NetworkWriter { }
	public class NetworkReader { }

	public class NetworkBehaviour : MonoBehaviour
	{
		public bool isLocalPlayer { get; internal set; }
		public virtual void OnStartLocalPlayer() { }
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
	}
}
