// Stand-in of the Unity engine: Time, the frame clock (wall-clock deltas, scaled by timeScale, advanced by each frame).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch _clock = Stopwatch.StartNew();
		private static double _lastFrameClock = -1;

		// The clocks add up in double, as the engine keeps them: a float sum would stop taking the short frames'
		// deltas once it is large (after many frames at a high timeScale), and time would stand still.
		private static double _time;
		private static double _unscaledTime;

		public static float time { get { return (float)_time; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)_unscaledTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		private const float maximumDeltaTime = 0.3333333f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		public static float realtimeSinceStartup
		{
			get { return (float)_clock.Elapsed.TotalSeconds; }
		}

		/// <summary>Moves the clock to the start of a new frame.</summary>
		internal static void BeginFrame()
		{
			var now = _clock.Elapsed.TotalSeconds;
			var delta = _lastFrameClock < 0 ? 0f : (float)(now - _lastFrameClock);
			_lastFrameClock = now;
			frameCount++;
			unscaledDeltaTime = delta;
			_unscaledTime += delta;
			deltaTime = System.Math.Min(delta, maximumDeltaTime) * timeScale;
			_time += deltaTime;
			smoothDeltaTime = smoothDeltaTime == 0f ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
		}
	}
}
