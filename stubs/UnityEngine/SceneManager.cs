// Stand-in of the Unity engine: scenes and SceneManager (the scene's objects are built by the host; loading rebuilds it at the end of the frame).
using System;

namespace UnityEngine.SceneManagement
{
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

		public bool IsValid()
		{
			return _data != null;
		}

		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object other) { return other is Scene && (Scene)other == this; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, Scene> activeSceneChanged;

		public static Scene GetActiveScene()
		{
			return new Scene(Runtime.ActiveSceneData);
		}

		/// <summary>Reloads the host's scene at the end of the frame (there is one scene, index 0).</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			HeadlessPlayer.RequestSceneLoad();
		}

		internal static void RaiseLoaded(Runtime.SceneData old, Runtime.SceneData now)
		{
			if (activeSceneChanged != null)
				activeSceneChanged(new Scene(old), new Scene(now));
		}
	}
}
