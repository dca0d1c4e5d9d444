/*
 * Looks for a Facebook app link when loading starts and, if the link names a battle, downloads
 * that battle's replay and plays it before loading continues. Start points a static handler at
 * LoadReplayOrFinishTask and asks the SDK for the app link. The first result repoints the handler
 * at ReloadAppOnReplay, so any later app-link result reloads the app instead of starting a second
 * replay. A parsed battle id goes through LoadReplayRequest, then deserialization, then a
 * ReplayManager, and the replay's end or error becomes the task's Complete or Error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Facebook.Unity;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Server;
using Rambo.Battle.Initialization;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class FacebookReplayTask : ILoadingTask
    {
        #region Constructors

        public FacebookReplayTask(InitDataCenterTask dataCenterTask, InitSharedLogicTask sharedLogicTask, GuiManager guiManager, LoadingQueue queue)
        {
            _queue = queue;
            _dataCenterTask = dataCenterTask;
            _sharedLogicTask = sharedLogicTask;
            _guiManager = guiManager;
        }

        #endregion

        #region Properties
        #region ILoadingTask Members

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; protected set; }

        public int Weight
        {
            get { return 2; }
        }

        public float Progress
        {
            get { return -1.0f; }
        }

        public string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "FBSR"; }
        }

        #endregion
        #endregion

        #region Fields

        private readonly GuiManager _guiManager;
        private readonly InitDataCenterTask _dataCenterTask;
        private readonly InitSharedLogicTask _sharedLogicTask;
        private readonly LoadingQueue _queue;
        /// <summary>
        /// Static, so it outlives a single task instance and lets a later instance recognise the
        /// battle that was loaded last.
        /// </summary>
        private static string _lastBattleId;

        private ReplayManager _replayManager;
        private LoadReplayRequest _loadReplayRequest;
        private string _battleId;
        private string _attackerName;
        private bool _done;

        #endregion

        #region Methods

        #region ILoadingTask Members

        public void Start()
        {
            FacebookDeepLinkHandler.SetCallback(LoadReplayOrFinishTask);
            // Without an initialized SDK no app link can be requested, so the task completes at
            // once with no replay.
            if (FB.IsInitialized)
            {
                FB.GetAppLink(FacebookDeepLinkHandler.Handler);
            }
            else
            {
                OnTaskComplete();
            }
        }

        private void OnTaskComplete()
        {
            // Clearing _battleId here means that after completion ReloadAppOnReplay finds no
            // previous battle and relies on _done alone.
            _battleId = null;
            _done = true;
            if (Complete != null)
                Complete(this);
        }

        private void OnTaskError()
        {
            if (Error != null)
                Error(this);
        }

        /// <summary>
        /// Handles app-link results that arrive after the first one, and ignores error or empty
        /// results. A parsed link reloads the app when loading is already done, or when a replay
        /// for a different battle is in progress. For example, while "b1" is loading, a new link
        /// for "b2" reloads the app, but a repeated "b1" does nothing. A failed parse writes null
        /// to both fields through the out parameters.
        /// </summary>
        private void ReloadAppOnReplay(IResult fbResult)
        {
            if (!string.IsNullOrEmpty(fbResult.Error))
                return;
            if (string.IsNullOrEmpty(fbResult.RawResult))
                return;

            Tracer.Log("Facebook deep link (ReloadAppOnReplay): " + fbResult.RawResult, TagType.Ads);

            string oldBattleId = _battleId;
            if (TryParseReplayData(fbResult.RawResult, out _battleId, out _attackerName))
            {
                if (_done || (oldBattleId != null && oldBattleId != _battleId))
                {
                    GameStateManager.ReloadApp("facebook og replay");
                }
            }
        }

        private void LoadReplayOrFinishTask(IResult fbResult)
        {
            // Swapped first, before any early return, so every later result goes to
            // ReloadAppOnReplay, whatever this one turns out to be.
            FacebookDeepLinkHandler.SetCallback(ReloadAppOnReplay);
            if (!string.IsNullOrEmpty(fbResult.Error))
            {
                OnTaskError();
                return;
            }

            // An empty raw result carries no link, so the task finishes normally rather than
            // failing.
            if (string.IsNullOrEmpty(fbResult.RawResult))
            {
                OnTaskComplete();
                return;
            }

            Tracer.Log("Facebook deep link (LoadReplayOrFinishTask): " + fbResult.RawResult, TagType.Ads);

            if (TryParseReplayData(fbResult.RawResult, out _battleId, out _attackerName))
            {
                Tracer.Log(string.Format("Successfully parsed data. battleId = {0}, attackerName = {1}", _battleId, _attackerName), TagType.Ads);
                
                // Comparing against the static last id skips a battle already loaded by an earlier
                // run of this task. The id is recorded before the download starts, so the same
                // link is not tried again even if its download fails.
                if (_lastBattleId == _battleId)
                {
                    Tracer.Log("Same battleId as last one. Skipping task", TagType.Ads);
                    OnTaskComplete();
                    return;
                }

                _lastBattleId = _battleId;

                LoadReplayData(_battleId);
            }
            else
            {
                Tracer.Log("Could not parse replay data", TagType.Ads);
                OnTaskComplete();
            }
        }

        private void LoadReplayData(string battleId)
        {
            Tracer.Log("Loading replay " + battleId, TagType.Ads);
            
            _loadReplayRequest = new LoadReplayRequest(battleId);
            // Both handlers unsubscribe both events, so the request calls back into this task at
            // most once.
            _loadReplayRequest.Complete += OnLoadingReplayComplete;
            _loadReplayRequest.Error += OnLoadingReplayError;
            _loadReplayRequest.Start();
        }

        private void OnLoadingReplayComplete(HttpRequest request)
        {
            Tracer.Log("Replay loaded", TagType.Ads);
            
            _loadReplayRequest.Complete -= OnLoadingReplayComplete;
            _loadReplayRequest.Error -= OnLoadingReplayError;

            IReplayDataProvider dataProvider;
            // A null dialog means the provider from the out parameter starts the replay. Otherwise
            // no replay runs, and the task completes only when the returned dialog is closed.
            var dialog = GuiManagerTools.DeserializeReplayOrShowDialog(_guiManager, request.ResponseBody, out dataProvider);
            if (dialog == null)
            {
                StartReplay(dataProvider);
            }
            else
            {
                dialog.OnCloseCallback += OnTaskComplete;
            }
        }

        private void OnLoadingReplayError(HttpRequest request)
        {
            _loadReplayRequest.Complete -= OnLoadingReplayComplete;
            _loadReplayRequest.Error -= OnLoadingReplayError;

            OnTaskError();
        }

        private bool TryParseReplayData(string uri, out string battleId, out string attacker)
        {
            var dictionary = new Dictionary<string, string>();
            bool parseMode = false;
            StringBuilder keyBuilder = null;
            StringBuilder valueBuilder = null;
            try
            {
                foreach (char ch in uri)
                {
                    if (parseMode)
                    {
                        switch (ch)
                        {
                            case '&':
                                // A pair with no '=' before '&' still has a null valueBuilder
                                // here, so ToString throws and the catch makes the whole link fail
                                // to parse.
                                dictionary[keyBuilder.ToString()] = valueBuilder.ToString();
                                keyBuilder = new StringBuilder();
                                valueBuilder = null;
                                break;
                            case '=':
                                valueBuilder = new StringBuilder();
                                break;
                            default:
                                if (valueBuilder == null)
                                    keyBuilder.Append(ch);
                                else
                                    valueBuilder.Append(ch);
                                break;
                        }
                    }
                    else
                    {
                        if (ch == '?')
                        {
                            parseMode = true;
                            keyBuilder = new StringBuilder();
                        }
                    }
                }

                // The last pair has no trailing '&'; it is kept here when it has a value.
                if (valueBuilder != null)
                    dictionary[keyBuilder.ToString()] = valueBuilder.ToString();

                battleId =
                    dictionary.ContainsKey("battleId")
                        ? dictionary["battleId"]
                        : null;
                // Only the escaped '=' padding is restored, and any other percent escape reaches
                // the decoder unchanged. Invalid Base64 throws into the catch and fails the parse
                // even when a battle id was found.
                attacker =
                    dictionary.ContainsKey("attacker")
                        ? Encoding.UTF8.GetString(Convert.FromBase64String(dictionary["attacker"].Replace("%3D", "=")))
                        : null;

                return battleId != null;
            }
            catch (Exception e)
            {
                Tracer.LogWarning(string.Format("Error parsing replay data:\n{0}\n{1}\n{2}", e.GetType(), e.Message, e.StackTrace), TagType.Ads);
                battleId = null;
                attacker = null;
                return false;
            }
        }

        private void StartReplay(IReplayDataProvider dataProvider)
        {
            // The replay manager takes its services from the data center's container.
            _replayManager = new ReplayManager();
            // Done before Init, so Init already runs with the shared container in place.
            _dataCenterTask.DataCenter.ShareContainer(_replayManager);
            _replayManager.End += OnReplayComplete;
            _replayManager.Error += OnReplayError;
            _replayManager.Init(dataProvider, Locale.TryGet("exit_dialog_title"), _attackerName);
        }

        public void Stop()
        {
            UninitReplayManager();
        }

        private void OnReplayError(BattleManagerErrorArgs args)
        {
            UninitReplayManager();
            OnTaskError();
        }

        /// <summary>
        /// Called from Stop, on replay error and on replay end. It disposes and drops any manager,
        /// and stops any request still held, finished or not, before dropping it. Both fields end
        /// up null, so a repeated call finds nothing left to release.
        /// </summary>
        private void UninitReplayManager()
        {
            if (_replayManager != null)
            {
                _replayManager.Error -= OnReplayError;
                _replayManager.Dispose();
                _replayManager = null;
            }
            if (_loadReplayRequest != null)
            {
                _loadReplayRequest.Stop();
            }
            _loadReplayRequest = null;
        }

        private void OnReplayComplete()
        {
            UninitReplayManager();

            // The loading screen is shown again and bound to the queue, so the remaining tasks
            // report their progress once the replay has ended.
            var screenLoading = _guiManager.ShowScreen<ScreenLoading>();
            screenLoading.SetProgressProvider(_queue);
            
            OnTaskComplete();
        }

        #endregion

        #endregion

        /// <summary>
        /// A static indirection: the SDK is always handed the fixed Handler method, while the
        /// target it forwards to can be swapped. A result that arrives while no callback is set is
        /// dropped.
        /// </summary>
        private static class FacebookDeepLinkHandler
        {
            private static FacebookDelegate<IResult> _callback;

            public static void SetCallback(FacebookDelegate<IResult> callback)
            {
                _callback = callback;
            }

            public static void Handler(IResult result)
            {
                if (_callback != null)
                    _callback(result);
            }
        }
    }
}
