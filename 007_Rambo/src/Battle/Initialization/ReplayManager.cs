/*
 * Loads a recorded battle and plays it back, then lets the player watch it again or leave. Init
 * closes the open screens, clears the previous map and location state, and fills a loading queue
 * with tasks that pass their results on to later tasks, while the loading screen shows the queue's
 * progress. When the queue completes, the location is initialized, the replay screen is shown, and
 * StartBattle subscribes Update. Each frame, Update advances the battle state by elapsed time and
 * runs each recorded action once its timestamp is reached. ReplayAgain clears only the battle
 * state and reruns battle initialization. Dispose stops loading and destroys what was built.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Battle;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using Elravan.Audio;
using Elravan.Gui;
using UnityEngine;

namespace Rambo.Battle.Initialization
{
	public class ReplayManager : ContainerDependent, IBattleManager
	{
		private ScreenLoading _screenLoading;
		private BattleVisualizer _battleVisualizer;
		/// <summary>
		/// Time.time when the current playback started; Update measures elapsed replay milliseconds
		/// from it, and StartBattle resets it on each run.
		/// </summary>
		private float _battleSyncTime;

		private LoadingQueue _queue;
		private InitBattleTask _initBattleTask;
		private LoadLocationTask _loadLocationTask;
		private ExtractPreloadDataTask _extractDefsTask;
		private LoadUnitPrefabsTask _loadUnitPrefabsTask;
		private LoadMapItemPrefabsTask _loadMapItemPrefabsTask;
		private LevelLocation _location;
		private IReplayDataProvider _replayDataProvider;
		/// <summary>
		/// Working copy of the recorded actions, consumed from the front by Update as each one
		/// executes.
		/// </summary>
		private List<ActionEntry> _replayActions;
		private BattleTimeManager _timeManager;

		private Rambo.Gui.Controllers.ScreenReplay _screenReplay;

		private string _agressorName;

		private string _backButtonCaption;

		private Services.ViewServices.IGuiManager GuiManager { get { return Use<Services.ViewServices.IGuiManager>(); } }
		private Services.ModelServices.IDataCenter DataCenter { get { return Use<Services.ModelServices.IDataCenter>(); } }
		private SharedLogic.ISharedLogic Logic { get { return Use<SharedLogic.ISharedLogic>(); } }

		public evtedor.battle.Defs Defs { get; private set; }
		public evtedor.battle.InitState InitState { get; private set; }

		public event Action End;
		public event Action<BattleManagerErrorArgs> Error;

		public void Init(IReplayDataProvider replayDataProvider, string backButtonCaption, string agressorName)
		{
			_backButtonCaption = backButtonCaption;
			_agressorName = agressorName;
			_replayDataProvider = replayDataProvider;
			// Speed values handed to BattleTimeManager; GetCurrentSpeed and ChangeSpeed only
			// delegate to it, and the same instance is passed to the replay screen.
			_timeManager = new BattleTimeManager(new[] { 1f, 2f, 5f });

			//Close all gui screens
			GuiManager.TryGet<ScreenLocal>(screen => screen.Close());
			GuiManager.TryGet<ScreenGlobal>(screen => screen.Close());
			GuiManager.TryGet<ScreenMain>(screen => screen.Close());
			GuiManager.TryGet<ScreenMine>(screen => screen.Close());
			GuiManager.TryGet<Rambo.Gui.Controllers.PreviewScreens.IScreenPreview>(screen => screen.Close());
			GuiManager.TryGet<Rambo.Gui.Controllers.ScreenReplay>(screen => screen.Close());
			GuiManager.TryGet<ScreenCarrierMain>(screen => screen.Close());

			_screenLoading = GuiManager.TryGetOrCreate<ScreenLoading >(DisplayMode.Screen);

			// Clears map and location state left by the previous scene before the replay's own
			// location is loaded.
			DataCenter.MapView.Reset();
			DataCenter.MapModel.Clear();
			DataCenter.LocationView.Dispose();
			Elravan.Resources.ResourceStorage.Instance.ClearCounters();

			_queue = new LoadingQueue(1);

			_extractDefsTask = new ExtractPreloadDataTask(replayDataProvider);
			_queue.Add(_extractDefsTask);

			// Given the defs task so it can use what that task extracts; the effect manager and
			// battle init tasks below are likewise handed the task objects whose results they
			// depend on.
			_loadUnitPrefabsTask = new LoadUnitPrefabsTask(replayDataProvider, _extractDefsTask);
			_queue.Add(_loadUnitPrefabsTask);

			_loadMapItemPrefabsTask = new LoadMapItemPrefabsTask(replayDataProvider);
			_queue.Add(_loadMapItemPrefabsTask);

			var projectileTypesSubstitutions = Rambo.Battle.LocationEffectManager.GetProjectileTypesSubstitutions(Logic, replayDataProvider.InitState);
			var initBattleEffectManagerTask = new InitBattleEffectManagerTaskAsync(Logic, replayDataProvider, _extractDefsTask, _loadUnitPrefabsTask, _loadMapItemPrefabsTask, Logic.Defs, projectileTypesSubstitutions);
			// Async tasks are wrapped in NodeToTaskAdapter so the LoadingQueue can hold them
			// alongside the ILoadingTask instances.
			_queue.Add(new NodeToTaskAdapter(initBattleEffectManagerTask));

			_loadLocationTask = new LoadLocationTask(replayDataProvider);
			_queue.Add(_loadLocationTask);

			_initBattleTask = new InitBattleTask(null, replayDataProvider, _loadMapItemPrefabsTask, initBattleEffectManagerTask, projectileTypesSubstitutions);
			_queue.Add(_initBattleTask);

			var loadAudioTask = new LoadAudioTaskAsync(RamboAudioBundleLoader.Bundle.AudioBattle);
			_queue.Add(new NodeToTaskAdapter(loadAudioTask));

			var magicTask = new MagicTask();
			_queue.Add(new NodeToTaskAdapter(magicTask));

			//We're dependent on queue containing same number of tasks as the progress provider
			_screenLoading.SetProgressProvider(_queue);

			_queue.Complete += OnQueueComplete;
			_queue.Error += OnQueueError;
			_queue.Start();
		}

		public float GetCurrentSpeed()
		{
			return _timeManager.GetCurrentSpeed();
		}

		public void ChangeSpeed()
		{
			_timeManager.ChangeSpeed();
		}

		private void OnQueueComplete(ILoadingTask task)
		{
			// Cleared so that Dispose does not stop a queue that has already finished.
			_queue = null;
			_location = _loadLocationTask.LevelLocation;
			_location.Initialize();

			_screenReplay = GuiManager.ShowScreen<Rambo.Gui.Controllers.ScreenReplay>();
			_screenReplay.Setup(_backButtonCaption);
			_screenReplay.ReplayAgain += ReplayAgain;
			_screenReplay.ExitReplay += ExitReplay;

			if (_screenLoading != null)
			{
				_screenLoading.Close();
			}
			_screenLoading = null;

			StartBattle();
		}

		private void StartBattle()
		{
			// Copied because Update removes entries as they run, so the provider's list stays
			// whole and ReplayAgain can start again from the first action.
			_replayActions = new List<ActionEntry>(_replayDataProvider.ReplayActions);
			_battleVisualizer = _initBattleTask.BattleVisualizer;
			_battleVisualizer.BattleEnded += OnBattleEnded;

			// Marks replay time zero; Update subscribes only after this, so it never runs without
			// a sync time and action list.
			_battleSyncTime = Time.time;
			UpdateProvider.Instance.SubscribeUpdate(Update);

			// Gathers the battle state's squads for the replay screen; the as-cast stores null for
			// any entry that is not a Squad.
			var squads = new List<evtedor.battle.Squad>();
			for (var i = 0; i < evtedor.battle.State.instance.squads.length; i++)
			{
				squads.Add(evtedor.battle.State.instance.squads[i] as evtedor.battle.Squad);
			}

			_screenReplay.Init(_replayDataProvider.BattleDuration, _agressorName, squads, _timeManager);
		}

		private void OnQueueError(ILoadingTask task)
		{
			if (Error != null)
			{
				Error(new BattleManagerErrorArgs(task.ErrorMsg));
			}
		}

		public void Dispose()
		{
			// Handlers are dropped first so that neither End nor Error can fire while teardown
			// runs.
			End = null;
			Error = null;

			if (_screenReplay != null)
			{
				_screenReplay.ReplayAgain -= ReplayAgain;
				_screenReplay.ExitReplay -= ExitReplay;
			}

			if (_queue != null)
			{
				_queue.StopImmediately();
			}

			if (_location != null)
			{
				GameObject.Destroy(_location.gameObject);
				_location = null;
			}
			UninitBattle();

			GameObjectManager.Instance.DestroyParent(GoType.Battle);
		}

		/// <summary>
		/// The null checks let this run from both ReplayAgain and Dispose, even if StartBattle has
		/// not yet set a visualizer or Init has not created a time manager.
		/// </summary>
		private void UninitBattle()
		{
			if (evtedor.battle.State.instance != null)
			{
				evtedor.battle.State.instance.done();
			}
			UpdateProvider.Instance.UnSubscribeUpdate(Update);
			if (_battleVisualizer != null)
			{
				_battleVisualizer.BattleEnded -= OnBattleEnded;
				_battleVisualizer.Uninit();
				_battleVisualizer = null;
			}
			if (_timeManager != null)
			{
				_timeManager.Uninit();
			}
		}

		private void OnBattleEnded()
		{
			if (_timeManager != null)
			{
				_timeManager.Uninit();
			}
			// Shows the finished menu, whose ReplayAgain and ExitReplay events were hooked up in
			// OnQueueComplete.
			_screenReplay.ShowReplayFinishedMenu();
		}

		private void ReplayAgain()
		{
			//Clean up the battle state
			UninitBattle();

			// Only the effect manager and battle init are rebuilt; the defs, prefab and map item
			// tasks from the first load are reused, and the location and replay screen stay in
			// place.
			_queue = new LoadingQueue(1);

			//Re-add only tasks that are required for re-init
			var projectileTypesSubstitutions = Rambo.Battle.LocationEffectManager.GetProjectileTypesSubstitutions(Logic, _replayDataProvider.InitState);
			var initBattleEffectManagerTask = new InitBattleEffectManagerTaskAsync(Logic, _replayDataProvider, _extractDefsTask, _loadUnitPrefabsTask, _loadMapItemPrefabsTask, Logic.Defs, projectileTypesSubstitutions);
			_queue.Add(new NodeToTaskAdapter(initBattleEffectManagerTask));

			_initBattleTask = new InitBattleTask(null, _replayDataProvider, _loadMapItemPrefabsTask, initBattleEffectManagerTask, projectileTypesSubstitutions);
			_queue.Add(_initBattleTask);

			// Unlike OnQueueComplete, completion goes straight to StartBattle, because the
			// location and replay screen already exist.
			_queue.Complete += delegate
			{
				_queue = null;
				StartBattle();
			};
			_queue.Error += OnQueueError;
			_queue.Start();
		}

		private void ExitReplay()
		{
			if (_screenReplay != null)
			{
				_screenReplay.Close();
			}
			_screenReplay = null;

			if (End != null)
			{
				End();
			}
		}

		private void Update()
		{
			// Elapsed playback in milliseconds, e.g. a start at 10.0 s and Time.time 10.5 gives
			// 500.
			var executedSyncTime = (int)((Time.time - _battleSyncTime) * 1000);
			// Clamps to the next action's timestamp: with an action at 400 and 500 elapsed, the
			// state is updated to 400 so the action runs at its recorded time; elapsed time is
			// recomputed from _battleSyncTime every frame, so the remaining 100 ms is caught up on
			// a later frame.
			if (_replayActions.Count > 0 && executedSyncTime >= _replayActions[0].time)
			{
				executedSyncTime = _replayActions[0].time;
			}
			evtedor.battle.State.instance.update(executedSyncTime);

			// Executes every action whose timestamp the state time has reached; only the front
			// entry is checked, so the recorded actions must be ordered by time.
			while (_replayActions.Count > 0 && evtedor.battle.State.instance.time >= _replayActions[0].time)
			{
				var action = _replayActions[0];
				evtedor.battle.State.instance.execute(action.name, action.posX, action.posY, action.arg);
				_replayActions.RemoveAt(0);
			}
		}
	}
}
