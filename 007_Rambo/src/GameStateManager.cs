/*
 * Coordinates the game's top-level state: it builds the service container on first use, runs the
 * startup Initializer, and then moves the player between the home location, global maps, clan
 * carriers, mines, map previews, battles and replays. Most moves follow one pattern: clear the
 * selection and any battle manager, set GameState, bind a ScreenLoading to a fresh LoadingQueue of
 * tasks, and on completion enable the matching view, camera and GUI, then raise SwitchComplete.
 * The shared static fields _queue, _screenLoading and _battleManager track one switch and one
 * battle at a time. It also filters Unity error logs before reporting them, turns server
 * notifications into pinned messages, and tears everything down in Uninit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Crashlytics;
using Elravan.Auth;
using Elravan.Audio;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Network;
using Elravan.Notifications;
using Elravan.Resources;
using Elravan.Server;
using Elravan.Social;
using Rambo.Ads;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.Battle.Initialization.Duel;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Configuration;
using Rambo.Extension;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Gui.Controllers.PreviewScreens;
using Rambo.Gui.Canvases;
using Rambo.Initialization;
using Rambo.Initialization.Promise;
using Rambo.Initialization.Tasks;
using Rambo.Models;
using Rambo.Server;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils;
using Rambo.Views.Common;
using Server;
using lanvetor.rambo.clanData;
using UnityEngine;
using Logger = Elravan.Log.Logger;
using CameraType = Rambo.Common.CameraType;

namespace Rambo
{
	public static class GameStateManager
	{
		public static Type LastScreenPreviewType;

		private static Logger _logger;
		/// <summary>
		/// Startup pipeline created by Init and released by UninitInitializer; its GuiManager and
		/// DeviceInfo also serve as fallbacks when the container cannot yet supply them.
		/// </summary>
		private static Initializer _initializer;
		/// <summary>
		/// The one active battle or replay manager. While it is non-null, StartBattle refuses to
		/// launch another; UninitBattleManager disposes it and clears it.
		/// </summary>
		private static IBattleManager _battleManager;
		/// <summary>
		/// Captured by OnProcessingInited; its completed batch tasks feed UseNotifications, and
		/// SendBatch forwards to it.
		/// </summary>
		private static ProcessingQueue _processingQueue;
		private static ProcessingQueueWatcher _processingQueueWatcher;
		private static IServiceContainer _container;
		private static GameState _gameState;
		/// <summary>
		/// Loading screen shared by every switch path; each path reuses an open one or shows a new
		/// one, and the completion code closes it and nulls this field.
		/// </summary>
		private static ScreenLoading _screenLoading;
		/// <summary>
		/// The queue for the current switch. CreateLoadingQueue stops whatever is still here before
		/// replacing it, and the completion handlers set it back to null.
		/// </summary>
		private static LoadingQueue _queue;

		/// <summary>
		/// Repeat-error filter state for OnLogCallback: the last error text, the frame it arrived
		/// in, and how many identical errors have followed it.
		/// </summary>
		private static string _lastError;
		private static int _lastErrorFrame;
		private static int _successiveErrorsLogged;

		private static FacebookReward _facebookReward;

		/// <summary>
		/// Raised with null after map, location and global-map switches, and with the visualizer
		/// after a battle switch. OnSwitchBattleComplete clears every subscriber after raising it.
		/// </summary>
		public static event Action<BattleVisualizer> SwitchComplete;

		/// <summary>
		/// Raised only by the GameState setter, and only when the value actually changes; Uninit
		/// drops all subscribers.
		/// </summary>
		public static event Action<GameState> GameStateChanged;

		/// <summary>
		/// This accessor and the ones below resolve through Container.Use on every access rather
		/// than caching the result.
		/// </summary>
		private static IDataCenter _dataCenter
		{
			get
			{
				return Container.Use<IDataCenter>();
			}
		}

		private static IGuiManager GuiManager
		{
			get
			{
				return Container.Use<IGuiManager>();
			}
		}

		private static IReloader Reloader
		{
			get
			{
				return Container.Use<IReloader>();
			}
		}

		private static ISharedLogic _sharedLogic
		{
			get
			{
				return Container.Use<ISharedLogic>();
			}
		}

		private static GlobalMapView _globalMapView
		{
			get { return _dataCenter.GlobalMapView; }
		}

		/// <summary>
		/// Builds the container on first access. ResetContainer unregisters its contents but keeps
		/// the same instance, so it is not rebuilt afterwards.
		/// </summary>
		private static IServiceContainer Container
		{
			get
			{
				return _container ?? (_container = CreateServiceContainer());
			}
		}

		public static GameState GameState
		{
			get
			{
				return _gameState;
			}
			// Assigning the current value does nothing, so listeners, the persistent canvas and
			// the trace react only to real changes. Listeners run before the canvas update.
			private set
			{
				if (_gameState == value)
				{
					return;
				}

				_gameState = value;

				if (GameStateChanged != null)
				{
					GameStateChanged(_gameState);
				}

				if (DynamicCanvas.Instance != null)
				{
					DynamicCanvas.Instance.UpdatePersistent(LocationMode.Normal);
				}

				Tracer.Log("Game State changed to " + _gameState);
			}
		}

		/// <summary>
		/// Only the first OpenGlobalMap call zooms the camera to float.MinValue; later openings
		/// keep the camera's existing zoom.
		/// </summary>
		private static bool _firstTimeGlobalMapOpen = true;
		public static bool LevelReloading;
	    /// <summary>
	    /// When true, SendBatch returns null without touching the processing queue.
	    /// </summary>
	    public static bool SendBatchDisabled;
		
		/// <summary>
		/// On a repeat call the existing logger starts a new session instead of being fetched
		/// again. Removing the callback before adding it keeps exactly one subscription however
		/// many times this runs.
		/// </summary>
		public static void InitLogger()
		{
			if (_logger != null)
			{
				_logger.StartNewSession();
			}
			else
			{
				_logger = Logger.Instance;
			}

			Crashlytics.Log("RegisterLogCallback");

			Application.logMessageReceived -= OnLogCallback;
			Application.logMessageReceived += OnLogCallback;
		}

		/// <summary>
		/// All registrations come from InitContainer.Init; the result is stored by the Container
		/// property.
		/// </summary>
		private static IServiceContainer CreateServiceContainer()
		{
			var container = new Container();
			InitContainer.Init(container);

			return container;
		}

		/// <summary>
		/// Any previous initializer is detached and uninitialised first. Handlers are attached
		/// before Init runs, so events raised during Init are not missed. The state becomes
		/// LocationLoading once the initializer has been started.
		/// </summary>
		public static void Init(GameObject globalMap, Rambo.Utils.FpsMeter fpsMeter)
		{
			UninitInitializer();

			_initializer = new Initializer(Container);
			_initializer.Done += OnInitializerDone;
			_initializer.Error += OnInitializerError;
			_initializer.ProcessingQueueInited += OnProcessingInited;
			_initializer.Init(globalMap, fpsMeter);

			LevelReloading = false;

			GameState = GameState.LocationLoading;
		}

		/// <summary>
		/// The container is set before OnContainerSet is called, so the dependent can already use
		/// it inside that callback.
		/// </summary>
		public static void ShareContainer(IContainerDependent containerDependent)
		{
			containerDependent.SetContainer(Container);
			containerDependent.OnContainerSet();
		}

		/// <summary>
		/// One-shot handler: it stores the queue, subscribes UseNotifications so every completed
		/// batch task is scanned for notifications, and then unsubscribes itself.
		/// </summary>
		private static void OnProcessingInited(ProcessingQueue processingQueue)
		{
			_processingQueue = processingQueue;
			_processingQueue.BatchTaskComplete += UseNotifications;
			_initializer.ProcessingQueueInited -= OnProcessingInited;
		}

		private static void ClearProcessingQueueWatcher()
		{
			if (_processingQueueWatcher != null)
			{
				_processingQueueWatcher.Uninit();
				_processingQueueWatcher = null;
			}
		}

		/// <summary>
		/// Only Error and Exception entries are handled; other log types pass through with no
		/// effect. A message identical to the previous error is suppressed once it has repeated
		/// more than twice with no frame gap. For example, the same error logged in frames 10, 11,
		/// 12 and 13 takes counters 0, 1, 2 and 3, so the first three are sent and the fourth is
		/// not.
		/// </summary>
		public static void OnLogCallback(string condition, string stackTrace, LogType type)
		{
			bool sendToAnalytics = true;

			// check if we hit multiples logs of the same error in a row
			if (type == LogType.Error || type == LogType.Exception)
			{
				if (_lastError != condition)
				{
					// it's a new error, reset the counter
					_successiveErrorsLogged = 0;
				}
				else
				{
					// we have an error with the same message. Check how old it is
					++_successiveErrorsLogged;

					// A gap of more than one frame counts as a fresh occurrence and resets the
					// counter. Suppressed entries still update the frame below, so an unbroken
					// flood stays suppressed.
					if (Time.frameCount <= _lastErrorFrame + 1)
					{
						// it's a new error in the next frame
						if (_successiveErrorsLogged > 2)
						{
							sendToAnalytics = false;
						}
					}
					else
					{
						// this is an old error, reset the counter
						_successiveErrorsLogged = 0;
					}
				}

				_lastError = condition;
				_lastErrorFrame = Time.frameCount;
			}

			if (!sendToAnalytics)
			{
				return;
			}

			// send caught errors to analytics
			if ((type == LogType.Error || type == LogType.Exception) &&
				StatisticSystem.TryCreateEvent(out SessionErrorEvent ev, false))
			{
				// The ErrorCode is the hash of the full text, including the stack trace, taken
				// before TakeFirst(4096) shortens the stored message. Identical messages and
				// traces therefore share a code.
				var message = string.Format("{0} - {1}", type, condition);

				if (!string.IsNullOrEmpty(stackTrace))
				{
					message += "\n" + stackTrace;
				}

				ev.ErrorCode = message.GetHashCode().ToString();
				ev.LastWindow = GameStateManager.GuiManager.LastOpenedGui;
				ev.ErrorMessage = message.TakeFirst(4096);

				StatisticSystem.SendEvent(ev);
			}

			// This reporting runs even when TryCreateEvent fails, but not for suppressed repeats.
			if (type == LogType.Error || type == LogType.Exception)
			{
				StatisticSystem.ErrorEvent(type, condition, stackTrace);
			}
		}

		/// <summary>
		/// Installs a ServerDialogHandler, built on the container's GUI manager, as the common
		/// HttpRequest handler.
		/// </summary>
		public static void SetGuiManager()
		{
			HttpRequest.SetCommonHandler(new ServerDialogHandler(Container.Use<IGuiManager>()));
		}

		/// <summary>
		/// Detaches all three handlers so the failed initializer cannot call back again. The reload
		/// dialog's code also carries the server error when the failed node provides one.
		/// </summary>
		static private void OnInitializerError(LoadingNodeFailedException error)
		{
			_initializer.Done -= OnInitializerDone;
			_initializer.Error -= OnInitializerError;
			_initializer.ProcessingQueueInited -= OnProcessingInited;

			if (error.Node is IServerErrorProvider)
			{
				Reloader.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError, (error.Node as IServerErrorProvider).ServerError, error.Node.ErrorCode));
			}
			else
			{
				Reloader.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError, error.Node.ErrorCode));
			}
		}

		/// <summary>
		/// If the message is not a number, TryParse leaves timeLeft at 0.
		/// </summary>
		public static void ShowUnderAttackMessage(Elravan.Server.Result.RequestResult result)
		{
			int timeLeft = 0;
			Int32.TryParse(result.Message, out timeLeft);
			ShowUnderAttackMessage(timeLeft);
		}

		/// <summary>
		/// During startup the container may not return a GUI manager, so the initializer's own
		/// manager is used instead. Both closing the dialog and the timer callback reload the app.
		/// </summary>
		public static void ShowUnderAttackMessage(int timeLeft)
		{
			IGuiManager guiManager = GuiManager;
			
			if (guiManager == null)
			{
				guiManager = _initializer.GuiManager;
			}
	       
			var message = guiManager.ShowDialog<SimpleDialog>(true);
			message.IsModal = false;
			message.OnCloseCallback += OnUnderAttackMessageReload;
			message.InitOkDialogWithTimer("under_attack_title".Localize(), "under_attack_body".Localize(), "ok_button".Localize(), timeLeft, OnUnderAttackMessageReload);
		}

		static private void OnUnderAttackMessageReload()
		{
			Reloader.ReloadApp("Under Attack Reload");
		}

		/// <summary>
		/// The order matters. The state becomes Location first, the auth error handler is removed
		/// before being added so it is never doubled, log limits come from Config, audio starts,
		/// back-button handling is re-enabled, and forced dialogs are shown. The watcher receives
		/// the queue captured by OnProcessingInited, so that event is expected to fire before Done.
		/// </summary>
		static private void OnInitializerDone()
		{
			_initializer.Done -= OnInitializerDone;
			_initializer.Error -= OnInitializerError;

			GameState = GameState.Location;

			Container.Use<IAuthManager>().NetworkError -= AuthManagerOnNetworkError;
			Container.Use<IAuthManager>().NetworkError += AuthManagerOnNetworkError;

			_facebookReward = new FacebookReward(_sharedLogic, Elravan.Social.SocialManager.Instance);

			_logger.MaxLogFileSize = Config.Instance.LogMaxFileSize;
			_logger.MaxLogFiles = Config.Instance.LogMaxFiles;

			Tracer.Log("Initializing done");

			MusicSystem.Instance.PlayJingle(AudioLibrary.Jingle_start);
			MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);

			GuiManager.DisableBackButtonProcessing(false, 0);

			TryShowForcedStartDialogs();
			
			var processingQueueWatcherGO = new GameObject("ProcessingQueueWatcher");
			_processingQueueWatcher = processingQueueWatcherGO.AddComponent<ProcessingQueueWatcher>();
			_processingQueueWatcher.Init(_processingQueue, GuiManager, Config.Instance.UiLockTimeout);

			var mainScreen = GuiManager.TryGet<ScreenMain>();

			if (mainScreen != null)
			{
				mainScreen.OnInitializerDone();
			}
			
			// Called only for the side effect of resolving the ads manager; the result is
			// discarded.
			Container.Use<IAdsManager>();

			// Shows again any pinned message that arrived before the GUI was ready.
			TryShowLastPinnedMessage();

			_dataCenter.OnInitializerDone(_initializer.SessionId);
		    
	        Core.LoadFinished();
	    }

		/// <summary>
		/// One-shot: the handler unsubscribes before showing the reload dialog, so later network
		/// errors do not stack more dialogs.
		/// </summary>
		private static void AuthManagerOnNetworkError(LoaderErrorCode errorCode)
		{
			Container.Use<IAuthManager>().NetworkError -= AuthManagerOnNetworkError;
			Reloader.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.AuthError, errorCode));
		}

		/// <summary>
		/// The forced dialogs are tried in this fixed order each time initialization finishes.
		/// </summary>
		private static void TryShowForcedStartDialogs()
		{
			ResourceSaleDialog.TryToShowForcedDialog(_sharedLogic, _dataCenter, GuiManager);
			OfferDialog.TryToShowForcedDialog(_sharedLogic, _dataCenter, GuiManager);
			TopDialog.TryShowTournamentDialogAtStart(_dataCenter, GuiManager);
			_dataCenter.InboxModel.TryShowForcedMessage();
			_dataCenter.GiftModel.TryToShowForcedDialog();
		}

		/// <summary>
		/// Opens the global map directly, with no loading queue and no SwitchComplete. The audio
		/// load is started but not awaited. Its completion restarts base music only if GameState
		/// counts as a fight at the moment it finishes.
		/// </summary>
		public static void OpenGlobalMap()
		{
			MapItemBase.ClearSelection();
		    
			UninitBattleManager();

			var loadAudioTask = new NodeToTaskAdapter(new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBase));
			loadAudioTask.Complete += _ =>
			{
				if (GameStateTools.IsFight(GameState))
				{
					MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
				}
			};
			loadAudioTask.Start();
			GameState = GameState.GlobalMap;
			ClearViews();
			// ClearViews has just disabled the global map view along with the others, so it is
			// enabled again here.
			_globalMapView.SetEnabled(true);
			CameraManager.Instance.SetActiveCamera(CameraType.GlobalMap);

			if (_firstTimeGlobalMapOpen)
			{
				_firstTimeGlobalMapOpen = false;
				CameraManager.Instance.SetZoom(float.MinValue);
			}

			CameraManager.Instance.SetFogData(_globalMapView.FogData);
			GuiManagerTools.ShowGui(GuiManager, _dataCenter);
		    _dataCenter.GlobalMapView.PlayEffects();
		}

		/// <summary>
		/// Disables all four map views. The camera is reset only when the active camera is not the
		/// global-map one.
		/// </summary>
		private static void ClearViews()
		{
			_dataCenter.GlobalMapView.SetEnabled(false);
			_dataCenter.ClanGlobalMapView.SetEnabled(false);
			_dataCenter.NpcChainGlobalMapView.SetEnabled(false);
			_dataCenter.LocationView.SetEnabled(false);

			if (CameraManager.Instance.ActiveGameCamera != CameraManager.Instance.GetCamera(CameraType.GlobalMap))
			{
				CameraManager.Instance.ResetCamera();
			}
		}

		/// <summary>
		/// The loading screen appears before the asynchronous clan fetch, and the clan-data
		/// overload reuses it once the data arrives.
		/// </summary>
		public static void GoToCarrier(string clanId, Action callback = null)
		{
			_screenLoading = (GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>(true));

			_dataCenter.ClanManager.GetClanInfo(clanId, false, info =>
			{
				GoToCarrier(info.clanData, callback);
			});
		}

		/// <summary>
		/// When already on our own carrier, nothing reloads and the callback runs at once.
		/// </summary>
		public static void GoToOurCarrier(Action callback = null)
		{
			if (GameStateTools.IsOurCarrier(GameState))
			{
				callback?.Invoke();
			}
			else
			{
				GoToCarrier(_sharedLogic.Clan, callback);
			}
		}

		/// <summary>
		/// Picks the state from the clan. Our own clan gives OurCarrier, the current war enemy
		/// gives ClanWarCarrierPreview, and any other clan gives PeaceCarrierPreview. The callback
		/// is registered before the switch, so it fires once when ShowLocation raises
		/// SwitchComplete.
		/// </summary>
		public static void GoToCarrier(ClanDataBase clanData, Action callback = null)
		{
			ScreenClanPreviewViewModel.PreInit(clanData.id, null, LocalScreenBackButton.GetFromGameState());
			
			_dataCenter.ClanGlobalMapView.Clear();
			if (_sharedLogic.Clan != null && clanData.id == _sharedLogic.Clan.id)
			{
				GameState = GameState.OurCarrier;
			}
			else
			{
				if (_sharedLogic.Clan != null && _sharedLogic.Clan.war != null &&
				    _sharedLogic.Clan.war.enemyClanId == clanData.id)
				{
					GameState = GameState.ClanWarCarrierPreview;
				}
				else
				{
					GameState = GameState.PeaceCarrierPreview;
				}
			}
			
			_globalMapView.ClearSelection(true);
			ResourceStorage.Instance.ClearCounters();
			
			if (callback != null)
			{
				AddOnSwitchCompleteCallback(callback);
			}

			SwitchToMap(clanData, clanData.clanBaseLocation);
		}

		/// <summary>
		/// The back button type is chosen from the state before it changes. An empty chainEventId
		/// falls back to the last opened chain event.
		/// </summary>
		public static void OpenNpcChainGlobalMap(string chainEventId = "", Action cb = null)
		{
			ScreenNpcChain.SetBackType(GameStateTools.IsGlobalMap(GameState)
				? BackButtonType.GlobalMap
				: BackButtonType.Home);
			if (cb != null)
			{
				AddOnSwitchCompleteCallback(cb);
			}

			MapItemBase.ClearSelection();

			UninitBattleManager();

			_screenLoading = (GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>(true));
			
			_queue = CreateLoadingQueue();

			var loadAudio = new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBase);
			_queue.Add(new NodeToTaskAdapter(loadAudio));

			var loadNpcChainGlobalMap = new LoadNpcChainGlobalMapTask(
				String.IsNullOrEmpty(chainEventId) ? _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId : chainEventId,
				_dataCenter.NpcChainGlobalMapView);
			_queue.Add(loadNpcChainGlobalMap);

			// The map is shown first; then the queue is dropped and the loading screen closed.
			_queue.Complete += _ =>
			{
				ShowNpcChainGlobalMapAfterLoading();
				_queue = null;
				if (_screenLoading != null)
				{
					_screenLoading.Close();
					_screenLoading = null;
				}
			};

			_screenLoading.SetProgressProvider(_queue);

			_queue.Start();
		}

		private static void ShowNpcChainGlobalMapAfterLoading()
		{
			GameState = GameState.NpcChainGlobalMap;
			ClearViews();
			_dataCenter.NpcChainGlobalMapView.SetEnabled(true);
			CameraManager.Instance.SetActiveCamera(CameraType.NpcChainGlobalMap);

			CameraManager.Instance.SetFogData(_dataCenter.NpcChainGlobalMapView.FogData);
			GuiManagerTools.ShowGui(GuiManager, _dataCenter);

			MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
			
			if (SwitchComplete != null)
			{
				SwitchComplete(null);
			}
		}

		/// <summary>
		/// The back type is set even when there is no clan or no war; in that case the method
		/// returns home without loading.
		/// </summary>
		public static void OpenClanGlobalMap()
		{
			ScreenWar.SetBackType(GameState == GameState.OurCarrier
				? BackButtonType.Carrier
				: BackButtonType.Home);

			if (_sharedLogic.Clan == null || _sharedLogic.Clan.war == null)
			{
				ReturnHome();
				return;
			}

			MapItemBase.ClearSelection();

			UninitBattleManager();

			_screenLoading = (GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>(true));
			_queue = CreateLoadingQueue();

			var loadAudio = new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBase);
			_queue.Add(new NodeToTaskAdapter(loadAudio));

			var loadClanGlobalMap = new LoadClanGlobalMapTask(_dataCenter.ClanGlobalMapView);
			_queue.Add(loadClanGlobalMap);

			_queue.Complete += _ =>
			{
				ShowClanGlobalMapAfterLoading();
				_queue = null;
				if (_screenLoading != null)
				{
					_screenLoading.Close();
					_screenLoading = null;
				}
			};

			_screenLoading.SetProgressProvider(_queue);

			_queue.Start();
		}

		private static void ShowClanGlobalMapAfterLoading()
		{
			GameState = GameState.ClanGlobalMap;
			ClearViews();
			_dataCenter.ClanGlobalMapView.SetEnabled(true);
			CameraManager.Instance.SetActiveCamera(CameraType.ClanGlobalMap);

			_dataCenter.ClanGlobalMapView.PlayClanChestEffects();
			
			CameraManager.Instance.SetFogData(_dataCenter.ClanGlobalMapView.FogData);
			GuiManagerTools.ShowGui(GuiManager, _dataCenter);
			
			MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
			
			if (SwitchComplete != null)
			{
				SwitchComplete(null);
			}
		}

		/// <summary>
		/// Each of these entry points builds a launcher and goes through StartBattle, except
		/// StartClanBattle.
		/// </summary>
		public static void StartCellBattle(string cellId, string mapId, List<string> modifiers = null)
		{
			StartBattle(new CellBattleLauncher(_sharedLogic, cellId, mapId, modifiers));
		}

		public static void StartBattleReportBattle(int battleReportId, string mapId)
		{
			StartBattle(new ReportBattleLauncher(_sharedLogic, battleReportId, mapId));
		}

		public static void StartDuelClubOwnBaseBattle(string miniGameId, int attackId)
		{
			var mapId = _sharedLogic.Queries.GetDuelClubMapId(miniGameId);
			var launcher = new DuelOwnBaseBattleLauncher(_sharedLogic, mapId, miniGameId, attackId);
			StartBattle(launcher);
		}

		public static void StartDuelClubOpponentBaseBattle(string miniGameId, int attackId, string opponentId)
		{
			var launcher = new DuelOpponentBaseBattleLauncher(_sharedLogic, miniGameId, attackId, opponentId);
			StartBattle(launcher);
		}

		/// <summary>
		/// Does not go through StartBattle. It creates a ClanBattleManager directly, stores it, and
		/// opens the clan global map when the battle ends. With both enemyId and mapId non-empty it
		/// targets that member's map; otherwise it targets the enemy carrier.
		/// </summary>
		public static void StartClanBattle(string enemyId, string mapId)
		{
			var battleManager = CreateBattleManager<ClanBattleManager>();
			_battleManager = battleManager;
			battleManager.BattleCanceled += UninitBattleManager;
			battleManager.BattleStarted += () => { GameState = GameState.Fight; };
			battleManager.End += OpenClanGlobalMap;
			if (!String.IsNullOrEmpty(enemyId) && !String.IsNullOrEmpty(mapId))
			{
				battleManager.InitClanMember(enemyId, mapId);
			}
			else
			{
				battleManager.InitEnemyCarrier();
			}
		}

		public static void StartClanWarFirstPeriodBattle(int districtId)
		{
			StartBattle(new ClanWarBattleLauncher(_sharedLogic, districtId));
		}

		public static void StartNpcChainBattle(int chainMapCellId, string mapId, bool resetProgress = false)
		{
			StartBattle(new NpcChainBattleLauncher(_sharedLogic, chainMapCellId, mapId, resetProgress));
		}

		public static void StartClanHeadhantingBattle(ClanBattleHHParams clanHhMapIndex)
		{
			StartBattle(new HeadhuntingBattleLauncher(_sharedLogic, clanHhMapIndex));
		}

		/// <summary>
		/// Every battle manager receives the shared container before its own Init runs.
		/// </summary>
		private static T CreateBattleManager<T>() where T : IBattleManager, new()
		{
			var battleManager = new T();
			battleManager.SetContainer(Container);

			return battleManager;
		}

		/// <summary>
		/// Passed to the launcher as its start callback. An error shows a dialog that returns home
		/// on close, and a cancel disposes the manager. On start, views and camera switch to the
		/// local island before GameState becomes Fight.
		/// </summary>
		static private void DoStartBattle(BattleManager battleManager)
		{
			_battleManager = battleManager;

			battleManager.Error += (args) =>
			{
				var dialog = GuiManager.ShowDialog<SimpleDialog>(true);
				dialog.InitOkDialog("lockErrorCaption".Localize(), (args.ErrorMessage ?? "noService").Localize(), "ok_button".Localize());
				dialog.OnCloseCallback += ReturnHome;
			};

			battleManager.BattleCanceled += UninitBattleManager;
			battleManager.BattleStarted += () =>
			{
				ClearViews();
				_dataCenter.LocationView.SetEnabled(true);
				CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);
				GameState = GameState.Fight;
			};
			battleManager.SwitchBattleComplete += OnSwitchBattleComplete;
		}

		/// <summary>
		/// Only one battle at a time: a second call is logged and ignored. Notifications are
		/// planned and squads updated on the primary owned map before the launcher runs.
		/// </summary>
		public static void StartBattle(BattleLauncher launcher)
		{
			if (_battleManager != null)
			{
				Tracer.LogError("try to start second battle");
				return;
			}

			PlanNotifications();
			_globalMapView.ClearSelection(false);

			if (_dataCenter.MapModel.IsPrimaryOwnedMap())
			{
				_sharedLogic.Commands.UpdateAllSquads();
			}
			
			launcher.TryStartBattle(DoStartBattle);
		}

		/// <summary>
		/// After one raise, all subscribers are dropped, including any pending one-shot callbacks.
		/// </summary>
		private static void OnSwitchBattleComplete(BattleVisualizer battleVisualizer)
		{
			if (SwitchComplete != null)
			{
				SwitchComplete(battleVisualizer);
			}
			SwitchComplete = null;
		}

		private static void UninitBattleManager()
		{
			if (_battleManager != null)
			{
				_battleManager.Dispose();
				_battleManager = null;
			}
		}

		/// <summary>
		/// Works out where to go afterwards from the state before it becomes Fight. Our carrier
		/// leads back there, the clan global map back to it, and a previous enemy map (not our own
		/// user) to its clan preview or the enemy carrier. Anything else goes home. isLocation is
		/// also taken first, to pick the button label.
		/// </summary>
		public static void WatchReplay(string agressorName, IReplayDataProvider replayData, string prevMapId = null,
			string prevEnemyId = null, bool prevMapIsCarrier = false)
		{
			bool isLocation = GameStateTools.IsLocation(GameState);
			PlanNotifications();

			ClearViews();

			_dataCenter.LocationView.SetEnabled(true);
			CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);

			Action cb = () => { ReturnHome(true); };

			if (GameStateTools.IsOurCarrier(GameState))
			{
				cb = () => { GoToOurCarrier(); };
			}
			else if (GameStateTools.IsClanGlobalMap(GameState))
			{
				cb = OpenClanGlobalMap;
			}
			else if (!String.IsNullOrEmpty(prevMapId) && !String.IsNullOrEmpty(prevEnemyId) &&
					 prevEnemyId != _sharedLogic.Data.self.userId)
			{
				if (!prevMapIsCarrier)
				{
					cb = () => { MapClanPreview(prevEnemyId, prevMapId); };
				}
				else
				{
					cb = () => { GoToCarrier(_sharedLogic.Clan.war.enemyClanId); };
				}
			}

			GameState = GameState.Fight;

			var battleManager = CreateBattleManager<ReplayManager>();
			_battleManager = battleManager;
			_battleManager.End += () => { OnReplayFinished(cb); };

			battleManager.Init(replayData, (string) (isLocation ? "go_home" : "back_button").Localize(), agressorName);
		}

		/// <summary>
		/// The replay manager is disposed first. If the current map is the primary owned one, its
		/// view and model are rebuilt, and only then does the return callback run.
		/// </summary>
		static private void OnReplayFinished(Action cb)
		{
			UninitBattleManager();

			if (_sharedLogic.Queries.IsPrimaryOwnedMap())
			{
				_dataCenter.MapView.Init(new MapPreviewParameters());
				_dataCenter.MapModel.Reinit();
			}

			cb.Invoke();
		}

		// default is HOME
		public static void ReturnHome()
		{
			ReturnHome(false);
		}

		// default is HOME
		public static void ReturnHome(Action cb)
		{
			if (cb != null)
			{
				AddOnSwitchCompleteCallback(cb);
			}
			ReturnHome(false);
		}

		/// <summary>
		/// fromGlobalMap is read before GameState is overwritten. Coming from a global map while on
		/// the primary owned map, the location is already loaded, so it is only shown again. Every
		/// other case reloads through SwitchToMap with map id "-1".
		/// </summary>
		static private void ReturnHome(bool fromReplay)
		{
			UninitBattleManager();

			var fromGlobalMap = GameStateTools.IsGlobalMap(GameState) ||
				GameStateTools.IsNpcChainGlobalMap(GameState);
			
			GameState = GameState.LocationLoading;
			_globalMapView.ClearSelection(true);
			// Switch from Global map to Location
			if (fromGlobalMap && _sharedLogic.Queries.IsPrimaryOwnedMap())
			{
				ShowLocation(GameState.Location);
			}
			// Switch from Battle or Replay to Location
			else
			{
				SwitchToMap("-1", null, GameState.Location);
			}
		}

		/// <summary>
		/// The handler removes itself before calling cb, so cb runs once. The local starts as null
		/// so the lambda can refer to its own delegate.
		/// </summary>
		private static void AddOnSwitchCompleteCallback(Action cb)
		{
			Action<BattleVisualizer> onSwitchComplete = null;

			onSwitchComplete = _ =>
			{
				SwitchComplete -= onSwitchComplete;
				cb();
			};

			SwitchComplete += onSwitchComplete;
		}
		
		/// <summary>
		/// The caller's callback is subscribed before ApplyMineCapture, and multicast delegates run
		/// in subscription order, so it runs first.
		/// </summary>
		public static void GoToMine(string mineMapId, string cellId, Action cb = null)
		{
			UninitBattleManager();
			GameState = GameState.OurMineLoading;
			_globalMapView.ClearSelection(true);

			if (cb != null)
			{
				AddOnSwitchCompleteCallback(cb);
			}
			
			AddOnSwitchCompleteCallback(_dataCenter.MapModel.ApplyMineCapture);
			SwitchToMap(mineMapId, cellId, GameState.OurMine);
		}

		/// <summary>
		/// Queue order: send batch, audio, clan map switch, clan market, effect manager, item
		/// views. Our own base uses ItemState damage and the war enemy's base uses EnemyClanBase.
		/// For our own base the queue starts only after fresh clan info is fetched and the
		/// donate-limit reset completes.
		/// </summary>
		private static void SwitchToMap(ClanDataBase clanData, string location)
		{
			PlanNotifications();

			_screenLoading = (GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>(true));
			_queue = CreateLoadingQueue();

			var sendBatchTask = new SendBatchLoadingTask(_sharedLogic);
			_queue.Add(sendBatchTask);

			var loadAudio = new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBase);
			_queue.Add(new NodeToTaskAdapter(loadAudio));

			var isUserBase = clanData.id == _sharedLogic.Data.self.clanId;
			var isEnemyBase = _sharedLogic.Clan != null && _sharedLogic.Clan.war != null &&
				_sharedLogic.Clan.war.enemyClanId == clanData.id;

			DamageSource damageSource = DamageSource.None;
			if (isUserBase)
			{
				damageSource = DamageSource.ItemState;
			}
			else if (isEnemyBase)
			{
				damageSource = DamageSource.EnemyClanBase;
			}
			var switchToClanMapTask = new SwitchToClanMapTask(_dataCenter, clanData, location, !isUserBase, damageSource);
			_queue.Add(switchToClanMapTask);

			var loadClanMarketTask = new LoadClanMarketTask();
			_queue.Add(loadClanMarketTask);

			var initMapEffectManagerTasks = new InitMapEffectManagerTaskAsync(Container);
			_queue.Add(new NodeToTaskAdapter(initMapEffectManagerTasks));

			var loadMapItemViewsTask = new LoadMapItemViewsTaskAsync(_dataCenter);
			_queue.Add(new NodeToTaskAdapter(loadMapItemViewsTask));

			// No state is passed to ShowLocation, so GameState stays as GoToCarrier set it;
			// clanData goes to the GUI.
			_queue.Complete += _ =>
			{
				_queue = null;
				ShowLocation(null, clanData);
			};

			_screenLoading.SetProgressProvider(_queue);

			if (isUserBase)
			{
				_dataCenter.ClanManager.GetClanInfo(clanData.id, true, (c) =>
				{
					_sharedLogic.Commands.TryResetClanDonateResourcesLimit(() => { _queue.Start(); });
				});
			}
			else
			{
				_queue.Start();
			}
		}

		/// <summary>
		/// GameState is applied only when the queue completes, through ShowLocation.
		/// </summary>
		private static void SwitchToMap(string mapId, string cellId, GameState state)
		{
			PlanNotifications();

			_screenLoading = (GuiManager.TryGet<ScreenLoading>() ?? GuiManager.ShowScreen<ScreenLoading>(true));
			_queue = CreateLoadingQueue();

			var loadAudio = new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBase);
			_queue.Add(new NodeToTaskAdapter(loadAudio));

			var switchToMapTask = new SwitchToMapTask(_dataCenter, _sharedLogic, mapId, cellId, null, null, false, DamageSource.ItemState);
			_queue.Add(switchToMapTask);

			var initMapEffectManagerTasks = new InitMapEffectManagerTaskAsync(Container);
			_queue.Add(new NodeToTaskAdapter(initMapEffectManagerTasks));

			var loadMapItemViewsTask = new LoadMapItemViewsTaskAsync(_dataCenter);
			_queue.Add(new NodeToTaskAdapter(loadMapItemViewsTask));

			_queue.Complete += _ =>
			{
				_queue = null;
				ShowLocation(state);
			};

			_screenLoading.SetProgressProvider(_queue);

			_queue.Start();
		}

		/// <summary>
		/// Order: optional state, view and camera, location initialisation, GUI, closing the
		/// loading screen, music, pending battle result, and finally SwitchComplete(null), which
		/// triggers any one-shot callbacks.
		/// </summary>
		private static void ShowLocation(GameState? state, ClanDataBase clanData = null)
		{
			if (state.HasValue)
			{
				GameState = state.Value;
			}
			ClearViews();
			_dataCenter.LocationView.SetEnabled(true);
			CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);

			_dataCenter.LocationView.Initialize();

			GuiManagerTools.ShowGui(GuiManager, _dataCenter, clanData);

			if (_screenLoading != null)
			{
				_screenLoading.Close();
				_screenLoading = null;
			}

			MusicSystem.Instance.PlayMusic(AudioLibrary.Music_base);
			
			_sharedLogic.Commands.TryApplyBattleResult();

			if (SwitchComplete != null)
			{
				SwitchComplete(null);
			}
		}

		/// <summary>
		/// Runs a version check for the given user behind a blocking overlay. Status "ok" continues
		/// with cb. Any other status shows a yes/no dialog whose yes button opens res.Link, and cb
		/// is never called.
		/// </summary>
		private static void PreviewCheck(string userId, Action cb)
		{
			var task = new CheckVersionRequest(userId);
			GuiManagerTools.ShowTaskBlockingOverlay(GuiManager, task);

			task.Complete += request =>
			{
				var res = JsonFx.Json.JsonReader.Deserialize<CheckVersionResult>(request.ResponseBody);
				if (res.Status == "ok")
				{
					cb();
				}
				else
				{
					string error = res.Status;

					Tracer.Log("Check version error : " + error);

					var dialog = GuiManager.ShowDialog<SimpleDialog>(true);
					dialog.InitYesNoDialog("version_conflict".Localize(),
						error.Localize(),
						"update_game_button".Localize(), "cancel_button".Localize());
					dialog.OnYesCallback += () => Application.OpenURL(res.Link);
				}
			};

			task.Start();
		}

		/// <summary>
		/// The version check runs only for an open cell with a player. An empty cellId, an unknown
		/// cell or a cell without a player goes straight to the preview.
		/// </summary>
		public static void MapCellPreview(string cellId, string mapId)
		{
			bool visitorRestricted = false;
			string userId = null;

			if (!String.IsNullOrEmpty(cellId))
			{
				var cell = _dataCenter.GlobalMapModel.GetOpenCell(cellId);
				if (cell != null)
				{
					if (cell.PlayerId != null)
					{
						userId = cell.PlayerId;
					}
					else
					{
						visitorRestricted = true;
					}
				}
			}

			Action cb = () =>
			{
				GameState = GameState.MapPreview;
				MapPreview(new SwitchToMapTask(_dataCenter, _sharedLogic, mapId, cellId), () =>
				{
					var screenCellPreview = GuiManager.ShowScreen<ScreenCellPreview>();
					screenCellPreview.ViewModel.Init(cellId, mapId);
				});
			};

			if (visitorRestricted || userId == null)
			{
				cb();
			}
			else
			{
				PreviewCheck(userId, cb);
			}
		}

		/// <summary>
		/// Throws if the report id is not in the player's battle reports. An empty aggressor id
		/// skips the version check.
		/// </summary>
		public static void MapBattleReportPreview(int battleReportId, string id)
		{
			lanvetor.rambo.battleReport.BattleReport report = null;
			if (!_sharedLogic.Data.self.battleReports.TryGetValue(battleReportId, out report))
			{
				throw new Exception("No battleReport with id = " + battleReportId + " to switch to");
			}

			Action cb = () =>
			{
				GameState = GameState.MapPreview;
				MapPreview(new SwitchToMapTask(_dataCenter, _sharedLogic, id, null, null, battleReportId),
					() =>
					{
						var screenRevengePreview = GuiManager.ShowScreen<ScreenRevengePreview>();
						screenRevengePreview.ViewModel.Init(battleReportId, id);
					});
			};

			if (String.IsNullOrEmpty(report.aggressorId))
			{
				cb();
			}
			else
			{
				PreviewCheck(report.aggressorId, cb);
			}
		}

		/// <summary>
		/// The back button type is read before GameState becomes MapPreview.
		/// </summary>
		public static void ClanWarFirstPeriodMapPreview(int districtId)
		{
			var backButonType = LocalScreenBackButton.GetFromGameState();

			lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap currentMap =
				_sharedLogic.Data.self.clanWarFirstPeriod.districts[districtId].state.pending.currentMap;
			GameState = GameState.MapPreview;
			MapPreview(
				new SwitchToClanWarFirstPeriodMapTask(_dataCenter, _sharedLogic, currentMap.mapId, currentMap.location,
					MapItemStatModifier.Default),
				() =>
				{
					var screenClanWarFirstPeriodPreview = GuiManager.ShowScreen<ScreenClanWarFirstPeriodPreview>();
					screenClanWarFirstPeriodPreview.ViewModel.Init(districtId, backButonType);
				});
		}

		/// <summary>
		/// Any open ScreenNpcChain has its squads container cleared before the preview loads.
		/// </summary>
		public static void NpcChainEnemyMapPreview(int chainMapCellId)
		{
			var backButonType = LocalScreenBackButton.GetFromGameState();
			
			GameState = GameState.MapPreview;

			GuiManager.TryGet<ScreenNpcChain>(screen => { screen.ClearSquadsContainer(); });
			
			MapPreview(new SwitchToNpcChainMapTask(_dataCenter, _sharedLogic, chainMapCellId),
				() =>
				{
					var screenCellPreview = GuiManager.ShowScreen<ScreenNpcChainCellPreview>();
					screenCellPreview.ViewModel.Init(chainMapCellId, backButonType);
				});
		}

		public static void ClanHeadhuntingMapPreview(string mapId, string hhId, string location)
		{
			GameState = GameState.MapPreview;
			MapPreview(
				new SwitchToClanWarFirstPeriodMapTask(_dataCenter, _sharedLogic, mapId, location,
					MapItemStatModifier.Default), () =>
				{
					var screenPreview = GuiManager.ShowScreen<ScreenClanHeadhantingPreview>();
					screenPreview.ViewModel.Init(mapId, hhId);
				});
		}

		/// <summary>
		/// The location id comes from the first entry of the cell's location definition.
		/// </summary>
		public static void InformersBasePreview(string cellId, string mapId)
		{
			string locationId = _sharedLogic.Defs.globalMap.cells[cellId].location.First().Value;
			GameState = GameState.MapPreview;
			MapPreview(new SwitchToMapTask(_dataCenter, _sharedLogic, mapId, cellId, locationId,
				null, true, DamageSource.InformersBase), () =>
			{
				var screenCellPreview = GuiManager.ShowScreen<ScreenCellPreview>();
				screenCellPreview.ViewModel.Init(cellId, mapId);
			});
		}

		/// <summary>
		/// The back type is read inside the action, so it reflects the state at the moment the
		/// action runs, after any version check.
		/// </summary>
		public static void MapVisitPreview(string mapId, string userId = null)
		{
			Action q = () =>
			{
				var backButtonType = LocalScreenBackButton.GetFromGameState();

				GameState = GameState.MapPreview;
				MapPreview(new SwitchToMapTask(_dataCenter, _sharedLogic, mapId, null), () =>
				{
					var screenForeignPreview = GuiManager.ShowScreen<ScreenForeignPreview>();
					screenForeignPreview.ViewModel.Init(mapId, type: backButtonType);
				});
			};

			if (String.IsNullOrEmpty(userId))
			{
				q();
			}
			else
			{
				PreviewCheck(userId, q);
			}
		}

		/// <summary>
		/// Previews the skin on the player's current map id using the skin's location. The main
		/// screen is closed before the skin preview screen opens.
		/// </summary>
		public static void BaseSkinPreview(string baseSkinId)
		{
			var backButonType = LocalScreenBackButton.GetFromGameState();

			GameState = GameState.MapPreview;
			MapPreview(new SwitchToMapTask(_dataCenter, _sharedLogic, _sharedLogic.Data.map.id, null,
				_sharedLogic.Defs.baseSkins[baseSkinId].locationId), () =>
				{
					var mainScreen = GuiManager.TryGet<ScreenMain>();
					if (mainScreen != null)
					{
						mainScreen.Close();
					}

					var screenBaseSkinPreview = GuiManager.ShowScreen<ScreenBaseSkinPreview>();
					screenBaseSkinPreview.ViewModel.Init(baseSkinId, type: backButonType);
				});
		}

		/// <summary>
		/// Always runs the version check. There is no completion callback; the screen is prepared
		/// beforehand through PreInit with the ClanWar back type.
		/// </summary>
		public static void MapClanPreview(string enemyId, string mapId)
		{
			PreviewCheck(enemyId, () =>
			{
				GameState = GameState.ClanWarPlayerBasePreview;
				ScreenClanPreviewViewModel.PreInit(mapId, enemyId, BackButtonType.ClanWar);
				MapPreview(new SwitchToMapTask(_dataCenter, _sharedLogic, mapId, null), null);
			});
		}

		/// <summary>
		/// Shows the generic preview screen after loading and passes it to callback for its
		/// view-model setup.
		/// </summary>
		public static void DuelClubPreview<TPreview>(lanvetor.rambo.gameData.DuelClubMapData mapData, List<string> modifierIds, Action<TPreview> callback) where TPreview : IScreenPreview
		{
		    GameState = GameState.MapPreview;
		    MapPreview(new SwitchToDuelClubMapPreview(_dataCenter, _sharedLogic, mapData, modifierIds), () =>
		    {
		        callback(GuiManager.ShowScreen<TPreview>());
		    });
		}

		/// <summary>
		/// Each duel-club preview collects map data and stage modifiers from the game model, then
		/// opens its own screen type.
		/// </summary>
		public static void DuelClubOpponentMapPreview(string gameId, string opponentId)
		{
		    var mapData = _dataCenter.DuelClubGamesModel[gameId].GetOpponentData(opponentId).MapData;
		    var modifierIds = _dataCenter.DuelClubGamesModel[gameId].GetStageRelevantBaseModifiers(mapData);

		    var initParams = new DuelClubPreviewOpponentInitParams(gameId, opponentId);
		    DuelClubPreview<ScreenDuelClubPreviewOpponent>(mapData, modifierIds, preview => preview.ViewModel.Init(initParams));
		}

		public static void DuelClubOwnMapPreview(string gameId)
		{
		    var mapData = _dataCenter.DuelClubGamesModel[gameId].GetOwnBaseData();
		    var modifierIds = _dataCenter.DuelClubGamesModel[gameId].GetStageRelevantBaseModifiers(mapData);
	        
		    var initParams = new DuelClubPreviewInitParams(gameId);
		    DuelClubPreview<ScreenDuelClubPreviewSelf>(mapData, modifierIds, preview => preview.ViewModel.Init(initParams));
		 }

		public static void DuelClubCandidateMapPreview(int baseIndex, string gameId)
		{
		    var mapData = _dataCenter.DuelClubGamesModel[gameId].GetOwnBaseCandidate(baseIndex);
		    var modifierIds = _dataCenter.DuelClubGamesModel[gameId].GetStageRelevantBaseModifiers(mapData);

		    var initParams = new DuelClubPreviewCandidateInitParams(gameId, baseIndex);
		    DuelClubPreview<ScreenDuelClubPreviewCandidate>(mapData, modifierIds, preview => preview.ViewModel.Init(initParams));
		}

		/// <summary>
		/// Callers set GameState before calling. A new ScreenLoading is always shown here, and the
		/// queue has no audio task. On completion the GUI is shown, the callback runs and the
		/// loading screen closes, without raising SwitchComplete.
		/// </summary>
		private static void MapPreview(ILoadingTask switchTask, Action queueCompleteCallback)
		{
			PlanNotifications();

			if (_dataCenter.MapModel.IsPrimaryOwnedMap())
			{
				_sharedLogic.Commands.UpdateAllSquads();
			}

			ClearViews();
			_dataCenter.LocationView.SetEnabled(true);
			CameraManager.Instance.SetActiveCamera(CameraType.LocalIsland);

			_screenLoading = GuiManager.ShowScreen<ScreenLoading>(true);

			_queue = CreateLoadingQueue();

			_queue.Add(switchTask);

			var initMapEffectManagerTasks = new InitMapEffectManagerTaskAsync(Container);
			_queue.Add(new NodeToTaskAdapter(initMapEffectManagerTasks));

			var loadMapItemViewsTask = new LoadMapItemViewsTaskAsync(_dataCenter);
			_queue.Add(new NodeToTaskAdapter(loadMapItemViewsTask));

			_queue.Complete += _ =>
			{
				_queue = null;
				GuiManagerTools.ShowGui(GuiManager, _dataCenter);

				if (queueCompleteCallback != null)
				{
					queueCompleteCallback();
				}

				_screenLoading.Close();
			};

			_screenLoading.SetProgressProvider(_queue);

			_queue.Start();
		}

		public static void ReloadApp(string reason)
		{
			Reloader.ReloadApp(reason);
		}

		public static SimpleDialog ReloadAppDialog(ComplexErrorCode errorCode, bool withSendLog = true)
		{
			return Reloader.ReloadAppDialog(errorCode, withSendLog);
		}

		public static void Resume()
		{
			MusicSystem.Instance.Resume();
		}

		/// <summary>
		/// The network type stays "Unknown" when the initializer or its device info is absent.
		/// </summary>
		public static void OnBundleLoadingError(Bundle bundle)
		{
			var networkType = "Unknown";
			if (_initializer != null && _initializer.DeviceInfo != null)
			{
				networkType = _initializer.DeviceInfo.GetNetworkType();
			}

			Tracer.LogError("Bundle loading error : " + bundle.Name + ". " + bundle.ErrorCode +
			                ". NetworkType = " + networkType);

			Reloader.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.BundleLoadError, bundle.ErrorCode));
		}

		/// <summary>
		/// Teardown order: battle, state None, watcher, Facebook reward, loading queue, event
		/// unsubscriptions, initializer, GameStateChanged listeners, and the logger last.
		/// </summary>
		public static void Uninit()
		{
			UninitBattleManager();
			GameState = GameState.None;

			ClearProcessingQueueWatcher();
			
			if (_facebookReward != null)
			{
				_facebookReward.Dispose();
			}

			StopLoadingQueue();

			if (ResourceStorage.Instance != null)
			{
				ResourceStorage.Instance.BundleLoadError -= OnBundleLoadingError;
			}
	        
			if (_processingQueue != null)
			{
				_processingQueue.BatchTaskComplete -= UseNotifications;
			}

			UninitInitializer();

			GameStateChanged = null;

			if (_logger != null)
			{
				_logger.Dispose();
			}
		}

		private static void StopLoadingQueue()
		{
			if (_queue != null)
			{
				_queue.StopImmediately();
			}

			_queue = null;
		}

		/// <summary>
		/// Every switch path gets a fresh queue, and any unfinished previous queue is stopped
		/// first.
		/// </summary>
		private static LoadingQueue CreateLoadingQueue()
		{
			StopLoadingQueue();
			return new LoadingQueue(1, TaskQueueMode.AllCompleteIfAnyError);
		}

		public static void CloseApp()
		{
			if (Application.isEditor)
			{
				StopEditorApplication();
			}
			else
			{
				Application.Quit();
			}
		}

		static private void StopEditorApplication()
		{
		}

		/// <summary>
		/// Returns at once when there is no initializer. Otherwise all handlers are detached before
		/// Uninit, so it cannot call back into this class.
		/// </summary>
		static private void UninitInitializer()
		{
			if (_initializer == null)
			{
				return;
			}

			_initializer.Done -= OnInitializerDone;
			_initializer.Error -= OnInitializerError;
			_initializer.ProcessingQueueInited -= OnProcessingInited;
			_initializer.Uninit();
			_initializer = null;
		}

		/// <summary>
		/// The as cast yields null when the value is not an array of dictionaries, and the overload
		/// then ignores it.
		/// </summary>
		public static void UseNotifications(IProcessingTask task)
		{
			if (task.Response != null &&
			    task.Response.ContainsKey("notifications"))
			{
				var results = task.Response["notifications"] as Dictionary<string, object>[];

				UseNotifications(results);
			}
		}

		/// <summary>
		/// The last pinned text and end time are kept so TryShowLastPinnedMessage can show them
		/// again after the GUI is rebuilt.
		/// </summary>
		static private string _lastPinnedMessageText;
		static private long _lastPinnedMessageTime;

		/// <summary>
		/// Each entry needs "type" and "data". A time value must be a boxed long, or the unboxing
		/// cast throws. A time of 0 is skipped, and unknown types are only logged.
		/// </summary>
		public static void UseNotifications(Dictionary<string, object>[] notifications)
		{
			if (notifications == null)
			{
				return;
			}

			foreach (var result in notifications)
			{
				string resultType = (string) result["type"];

				var d = result["data"] as Dictionary<string, object>;

				switch (resultType)
				{
					case "sessionSafeTill":
						var safeTillTime = (long) d["time"];
						
						if (safeTillTime != 0)
						{
							DisplayPinnedMessage("session_safe_till", safeTillTime);
						}
						break;
					
					case "sessionUnsafeTill":
						var unsafeTillTime = (long) d["time"];

						if (unsafeTillTime != 0)
						{
							DisplayPinnedMessage("session_unsafe_till", unsafeTillTime);
						}
						break;

					default:
						Tracer.LogError("unknown notification type: " + result["type"]);
						break;
				}
			}
		}

		public static void StopGameLoading()
		{
			if (_initializer != null)
			{
				_initializer.StopQueue();
			}
		}

		public static void ResetContainer()
		{
			if (_container == null)
			{
				return;
			}
			Tracer.Log("Reset container");
			_container.UnRegisterAll();
		}

		/// <summary>
		/// The text and time are stored before the GUI checks, so a message arriving before the GUI
		/// exists can be shown later. The provider recomputes diff = time - now each call. With
		/// time = now + 90000 it formats 90000; once diff goes negative, the text is hidden and 0
		/// is shown.
		/// </summary>
		public static void DisplayPinnedMessage(string text, long time)
		{
			_lastPinnedMessageText = text;
			_lastPinnedMessageTime = time;

			if (GuiManager == null || _sharedLogic == null)
			{
				return;
			}

			var screenMessage = GuiManager.TryGet<ScreenMessage>();

			if (screenMessage == null)
			{
				return;
			}
			
			screenMessage.ShowPinnedTextUpdated(() =>
			{
				long diff = time - _sharedLogic.TimeProvider.GetTime();
				if (diff < 0)
				{
					screenMessage.HidePinnedText();
					diff = 0;
				}

				// The localized text is used as the format string, with the remaining time as {0}.
				return string.Format(text.Localize(), diff.MsToFormatedString());
			});
		}

		/// <summary>
		/// An expired or unset message is cleared. For example, a stored time of 0 against any
		/// positive current time gives a negative diff, so nothing is shown.
		/// </summary>
		public static void TryShowLastPinnedMessage()
		{
			long diff = _lastPinnedMessageTime - _sharedLogic.TimeProvider.GetTime();
			if (diff < 0)
			{
				_lastPinnedMessageText = null;
				_lastPinnedMessageTime = 0;
				return;
			}

			if (_lastPinnedMessageText != null)
			{
				DisplayPinnedMessage(_lastPinnedMessageText, _lastPinnedMessageTime);
			}
		}

		/// <summary>
		/// Returns null when sending is disabled or before the processing queue exists.
		/// </summary>
		public static SendBatchTask SendBatch(bool force = false)
		{
		    if (SendBatchDisabled)
		    {
		        return null;
		    }

			if (_processingQueue != null)
			{
				return _processingQueue.SendBatch(force);
			}

			return null;
		}

		/// <summary>
		/// Local notifications are planned only while the current map is the player's primary map
		/// and the manager instance exists.
		/// </summary>
		static private void PlanNotifications()
		{
			if (_sharedLogic.Data.map.id == _sharedLogic.Data.self.primaryMap)
			{
				if (LocalNotificationManager.Instance != null)
				{
					LocalNotificationManager.Instance.PlanNotifications();
				}
			}
		}
		
		/// <summary>
		/// Reads from the initializer's device info, so it requires Init to have run.
		/// </summary>
		public static string getLauncherURI()
		{
			return _initializer.DeviceInfo.getLauncherURI();
		}
	}
}
