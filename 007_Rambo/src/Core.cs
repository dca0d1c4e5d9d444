using System.Collections;
using System.Diagnostics;
using Rambo.Statistic.Events;
using Rambo.Common;
using Rambo.Configuration;
using Rambo.Server;
using Rambo.Statistic;
using Rambo.Utils;
using UnityEngine;
using Elravan.Common;
using Elravan.Network;
using Elravan.Rambo.Resources;
using Elravan.Utils;
using Logger = Elravan.Log.Logger;
using Stopwatch = System.Diagnostics.Stopwatch;
using Tracer = Elravan.Log.Tracer;
using Object = UnityEngine.Object;
using DateTime = System.DateTime;
using Rambo;

namespace Rambo
{
    public class Core : MonoBehaviour
    {
        public GameObject _globalMap;

        /// <summary>
        /// Waits one frame at a time until the terms are accepted. The game state is initialised
        /// only after that, and the terms component is removed first.
        /// </summary>
        private IEnumerator Initializing()
        {
            var termsOfUse = gameObject.AddComponent<TermsOfUse>();
            while (!termsOfUse.IsAccepted)
                yield return null;

            Object.Destroy(termsOfUse);
            GameStateManager.Init(_globalMap, GetComponent<FpsMeter>());
        }

        /// <summary>
        /// Static, so it measures from the first Awake. Calling Start on a running stopwatch does
        /// not reset it.
        /// </summary>
        private static Stopwatch _sw = new Stopwatch();

        public static void LoadFinished()
        {
            _sw.Stop();
            Log("Loading finished in: " + _sw.ElapsedMilliseconds);
        }

        public static void Log(string s)
        {
            Tracer.LogWarning(s, Elravan.Log.TagType.LogicNetwork);
        }

        /// <summary>
        /// The logger and container are set up first, so that the later steps can log and register.
        /// Timing starts before any loading work.
        /// </summary>
        private void Awake()
        {
            GameStateManager.InitLogger();
            GameStateManager.ResetContainer();

            _sw.Start();
            
#if UNITY_ANDROID && !UNITY_EDITOR
            InitializeFabricAndroid();
#endif

            ShaderQualitySwitcher.SetupShaderQuality(ShaderQualitySwitcher.GetQuality());

            StartCoroutine(Initializing());
        }

        /// <summary>
        /// Calls the Android application's initializeFabric method through JNI, so it relies on the
        /// Android player classes being present.
        /// </summary>
        private void InitializeFabricAndroid()
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            var application = activity.Call<AndroidJavaObject>("getApplication");

            application.Call("initializeFabric");
        }

        private bool _isPaused;
        private DateTime _startPauseTime;

        private void OnApplicationPause(bool pause)
        {
            Tracer.Log("OnApplicationPause " + pause);

            // Records whether the app was paused, for use by the exception manager.
            UncaughtExceptionManager.PausedBeforeExit = pause;

            if (pause)
            {
                _isPaused = true;
                _startPauseTime = DateTime.UtcNow;
                // Pending statistics are flushed on pause, because the process may be killed while
                // in the background.
                SendBatch();
                return;
            }

            if (_isPaused)
            {
                _isPaused = false;

                // If the pause lasted longer than ReloadSleepTime seconds, the session is ended
                // and the app reloads. The session length is counted up to the moment the pause
                // began, not to the resume.
                if ((DateTime.UtcNow - _startPauseTime).TotalSeconds > Config.Instance.ReloadSleepTime)
                {
                    SessionEndEvent ev;

                    if (StatisticSystem.TryCreateEvent(out ev))
                    {
                        ev.SessionDuration = (int)(_startPauseTime - StatisticSystem.SessionStarTime).TotalSeconds;
                        ev.EndCode = "session_end";
                        StatisticSystem.SetSessionData(ev);
                        StatisticSystem.SendEvent(ev);
                    }
                    // Running coroutines are stopped before the reload, so the initializing
                    // sequence cannot continue against the reset state.
                    StopAllCoroutines();
                    GameStateManager.ReloadApp("Reload after sleep");
                }
                else
                {
                    GameStateManager.Resume();
                }
            }
        }

        void OnApplicationQuit()
        {
            SendBatch();
        }

        private void SendBatch()
        {
            // Batches are not sent while the game state is a fight.
            if (!GameStateTools.IsFight(GameStateManager.GameState))
                GameStateManager.SendBatch(false);
        }
    }
}
