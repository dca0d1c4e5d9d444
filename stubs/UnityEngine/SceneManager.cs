// Stand-in of the Unity engine: scenes and SceneManager (the scene's objects are built by the host; loading rebuilds it at the end of the frame).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		private readonly Runtime.SceneData _data;

		internal Scene(Runtime.SceneData data)
		{
			_data = data;
		}

		public int handle { get { return _data != null ? _data.Handle : 0; } }
		public string name { get { return _data != null ? _data.Name : null; } }
		public int buildIndex { get { return _data != null ? _data.BuildIndex : -1; } }
		public bool isLoaded { get { return _data != null && _data.Loaded; } }
		public int rootCount { get { return _data != null ? _data.Roots.Count : 0; } }
		public string path { get { return _data != null ? "Assets/Scenes/" + _data.Name + ".unity" : null; } }

		public bool IsValid()
		{
			return _data != null;
		}

		public GameObject[] GetRootGameObjects()
		{
			var list = new List<GameObject>();
			if (_data != null)
				foreach (var t in _data.Roots)
					list.Add(t.gameObject);
			return list.ToArray();
		}

		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object other) { return other is Scene && (Scene)other == this; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, Scene> activeSceneChanged;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return 1; } }

		public static Scene GetActiveScene()
		{
			return new Scene(Runtime.ActiveSceneData);
		}

		/// <summary>Reloads the host's scene at the end of the frame (there is one scene, index 0).</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			HeadlessPlayer.RequestSceneLoad();
		}

		public static void LoadScene(string sceneName)
		{
			HeadlessPlayer.RequestSceneLoad();
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			HeadlessPlayer.RequestSceneLoad();
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			HeadlessPlayer.RequestSceneLoad();
		}

		internal static void RaiseLoaded(Runtime.SceneData old, Runtime.SceneData now)
		{
			if (old != null && sceneUnloaded != null)
				sceneUnloaded(new Scene(old));
			if (sceneLoaded != null)
				sceneLoaded(new Scene(now), LoadSceneMode.Single);
			if (activeSceneChanged != null)
				activeSceneChanged(new Scene(old), new Scene(now));
		}
	}
}
