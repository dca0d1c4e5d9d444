// Stand-in of the Unity engine: HeadlessPlayer, the host's entry (loads the scene, runs frames, pauses and quits the player).
using System;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// What the engine's player does around the scripts, for a host without the engine: the host loads its scene
	/// (LoadScene with a function that creates the scene's objects, e.g. through AddSceneObject), then runs
	/// frames (RunFrame, RunFrames, RunUntil); Tap taps the screen for the next frame.
	/// </summary>
	public static class HeadlessPlayer
	{
		private static readonly Stopwatch _frameClock = new Stopwatch();
		private static Action _buildScene;
		private static bool _sceneLoadRequested;
		private static bool _quitSent;

		/// <summary>Shortest wall time of one frame in seconds (the frame rate cap); 0 runs frames back to back.</summary>
		public static float MinFrameSeconds { get; set; } = 1f / 60f;

		/// <summary>True once Application.Quit was called.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Loads the scene now: the objects of the current scene are destroyed and build creates the new scene's
		/// objects (what the scene file holds). SceneManager.LoadScene runs build again.
		/// </summary>
		public static void LoadScene(string name, Action build)
		{
			_buildScene = build;
			Runtime.ActiveSceneData.Name = name;
			LoadSceneNow();
		}

		/// <summary>
		/// Puts an object of the scene in the active scene: a placeholder game object named name with the component
		/// T, whose serialized fields are filled with blank placeholders (the scene is not written). Awake and
		/// OnEnable run at once; Start before its first Update.
		/// </summary>
		public static T AddSceneObject<T>(string name) where T : Component
		{
			var go = new GameObject(name ?? typeof(T).Name, Runtime.ActiveSceneData, true, 0);
			return (T)Runtime.AddComponent(go, typeof(T));
		}

		/// <summary>Runs one frame: Start, FixedUpdate, Update, animation events, Invoke, coroutines, LateUpdate, end of frame, destruction.</summary>
		public static void RunFrame()
		{
			if (_quitSent)
				return;
			_frameClock.Restart();
			// What the host did between frames (a tap it sent) ends the last frame: the objects it destroyed go now.
			Runtime.RunPendingDestroys();
			Time.BeginFrame();
			Runtime.RunStarts();
			Runtime.RunMessage("FixedUpdate");
			Runtime.RunMessage("Update");
			Animator.RunEvents();
			Invokes.Run();
			Coroutines.RunFrame();
			Runtime.RunMessage("LateUpdate");
			Coroutines.RunEndOfFrame();
			Runtime.RunPendingDestroys();
			Input._tap = null;
			if (_sceneLoadRequested)
				LoadSceneNow();
			if (QuitRequested)
				Quit();
			var rest = MinFrameSeconds - _frameClock.Elapsed.TotalSeconds;
			if (rest > 0)
				Thread.Sleep(TimeSpan.FromSeconds(rest));
		}

		/// <summary>The player taps the screen at position (in pixels) during the next frame, and only then (Input).</summary>
		public static void Tap(Vector2 position)
		{
			Input._tap = position;
		}

		/// <summary>Runs count frames, fewer if the player quits; returns how many ran.</summary>
		public static int RunFrames(int count)
		{
			var i = 0;
			for (; i < count && !_quitSent; i++)
				RunFrame();
			return i;
		}

		/// <summary>Runs frames until condition holds (checked before each frame); false if maxFrames ran first or the player quit.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (var i = 0; i < maxFrames && !_quitSent; i++)
			{
				if (condition())
					return true;
				RunFrame();
			}
			return condition();
		}

		/// <summary>Runs frames until condition holds or the wall-clock timeout passes.</summary>
		public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
		{
			var clock = Stopwatch.StartNew();
			while (clock.Elapsed < timeout && !_quitSent)
			{
				if (condition())
					return true;
				RunFrame();
			}
			return condition();
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			Runtime.Broadcast("OnApplicationFocus", !paused);
			Runtime.Broadcast("OnApplicationPause", paused);
		}

		/// <summary>Sends OnApplicationQuit and destroys every object; no frame runs after it until Reset.</summary>
		public static void Quit()
		{
			if (_quitSent)
				return;
			_quitSent = true;
			Runtime.Broadcast("OnApplicationQuit", null);
			Runtime.UnloadScene(Runtime.ActiveSceneData);
			Runtime.UnloadScene(Runtime.DontDestroyScene);
		}

		/// <summary>Destroys every object and forgets pending calls, the scene and a quit (a fresh player).</summary>
		public static void Reset()
		{
			Runtime.Reset();
			_buildScene = null;
			_sceneLoadRequested = false;
			_quitSent = false;
			QuitRequested = false;
		}

		internal static void RequestSceneLoad()
		{
			_sceneLoadRequested = true;
		}

		private static void LoadSceneNow()
		{
			_sceneLoadRequested = false;
			var old = Runtime.ActiveSceneData;
			Runtime.UnloadScene(old);
			Runtime.ActiveSceneData = new Runtime.SceneData { Name = old.Name, BuildIndex = 0 };
			if (_buildScene != null)
				_buildScene();
			SceneManagement.SceneManager.RaiseLoaded(old, Runtime.ActiveSceneData);
		}
	}
}
