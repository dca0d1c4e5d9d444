/*
 * Schedules the next refresh of clan headhunting data. Each HeadhuntingChangedEvent stops
 * everything and, for a clan created before the activity start, subscribes and arms an update.
 * Arming builds up to four candidate times (init-group check, day end, result, event start), wraps
 * each in a DeferredAction and starts only the earliest on the global ticks. When it fires, its
 * step runs with RestartUpdateAction as the continuation, so each update schedules the next.
 * Changes to start time, rival group or result set a flag, and rescheduling happens once the
 * logic's change batch is applied. Schedules that land in the past are delayed and counted, and
 * past a limit no more are armed.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Rambo.Clans;

using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

using Elravan;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Gui.Controllers;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using Rambo.Utils;

using Tracer = Elravan.Log.Tracer;

#endregion

namespace Rambo.Models.Headhunting
{
	public class HeadhuntingUpdater : ModelBase
	{
		#region Constants

		/// <summary>
		/// Once more than this many consecutive schedules fall at or before the current time,
		/// RestartUpdateAction stops arming actions until Start resets the counter.
		/// </summary>
		private const int MaxSkippedUpdateCount = 15;

		#endregion

		#region Fields

		/// <summary>
		/// Starts as an empty lambda so it can be invoked without a null check; OnDispose resets it
		/// the same way to drop subscribers.
		/// </summary>
		public event Action UpdateFinished = () => { };

		/// <summary>
		/// The single pending action; every restart disposes it before building the next, so at
		/// most one is armed.
		/// </summary>
		private DeferredAction _updateAction;
		/// <summary>
		/// In-flight matching-state request; a new check stops the previous one before replacing
		/// it.
		/// </summary>
		private ClanHeadhuntingStateRequest _stateRequest;
		/// <summary>
		/// Rebuilt from the clan members after each refresh completes, and disposed on Stop.
		/// </summary>
		private List<ClanHeadhuntingMemberBattleTicker> _memberBattleTickers;
		/// <summary>
		/// Count of consecutive schedules whose chosen time was not in the future; any future time
		/// resets it to 0.
		/// </summary>
		private int _skippedUpdateCounter;
		/// <summary>
		/// Set by the data-change handlers and consumed after the batch, so several field changes
		/// in one batch cause one reschedule.
		/// </summary>
		private bool _updateTickerNeeded;
		/// <summary>
		/// While false, GetInitGroupTime re-anchors the init check to the current time;
		/// TryInitGroup sets it and Start clears it.
		/// </summary>
		private bool _initGroupStarted;
		/// <summary>
		/// Time of the next init-group check, kept between schedules once the check has started.
		/// </summary>
		private double _initGroupTime;

		#endregion

		#region Private properties

		private ClanHeadhuntingData Data => Logic.Clan.headhunting;

		private ActivityModel Activity => DataCenter.HeadhuntingModel.Activity;

		/// <summary>
		/// Start of the initialization window: the clan's start time minus the configured
		/// initialization duration.
		/// </summary>
		private double InitializationTime => Data.startTime - Logic.Defs.headhunting.initializationDuration;

		/// <summary>
		/// True only when the model reports the clan initialized and the current time has reached
		/// the window start.
		/// </summary>
		private bool IsInitializationPassed => DataCenter.HeadhuntingModel.IsInitialized(Logic.Clan) && Logic.TimeProvider.GetTime() >= InitializationTime;

		/// <summary>
		/// A clan created exactly at the activity start does not qualify, because the comparison is
		/// strict.
		/// </summary>
		private bool IsClanSuitableForEvent => Logic.Clan != null && Logic.Clan.creationTime < Activity.StartTime;

		/// <summary>
		/// Strictly greater, so the 16th consecutive skipped schedule is the first one that counts
		/// as an error.
		/// </summary>
		private bool IsFrequentUpdateError => _skippedUpdateCounter > MaxSkippedUpdateCount;

		#endregion

		#region Overrides

		/// <summary>
		/// Subscribes to the event and to data changes at once, so a data-change batch can arm an
		/// update before any HeadhuntingChangedEvent arrives.
		/// </summary>
		public override void OnContainerSet()
		{
			base.OnContainerSet();

			Dispatcher.Subscribe<HeadhuntingChangedEvent>(this, OnHeadhuntingChanged);

			Subscribe();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Stop runs first so no stale action, ticker or handler survives; scheduling restarts only
		/// for a suitable clan.
		/// </summary>
		private void OnHeadhuntingChanged(HeadhuntingChangedEvent evt)
		{
			Stop();

			if (IsClanSuitableForEvent && Logic.Clan != null)
			{
				Start();
			}
		}

		/// <summary>
		/// Clears the init flag and the skip counter so a new event does not inherit the throttle
		/// from a previous one.
		/// </summary>
		private void Start()
		{
			_initGroupStarted = false;
			_skippedUpdateCounter = 0;

			Subscribe();
			RestartUpdateAction();
		}

		/// <summary>
		/// Leaves the skip counter as it is; only Start resets it.
		/// </summary>
		private void Stop()
		{
			Unscribe();
			DisposeUpdateAction();
			DisposeMemberBattleTickers();
		}

		/// <summary>
		/// Unsubscribes first because C# events accept the same handler twice, so repeated calls
		/// would otherwise double-fire. The data handlers are attached only when the clan has
		/// headhunting data.
		/// </summary>
		private void Subscribe()
		{
			Unscribe();

			Logic.BatchChangesApplied += LogicOnBatchChangesApplied;

			if (!Logic.Clan.HasHeadhunting())
			{
				return;
			}

			Data.startTimeChanged += OnValueChanged;
			Data.rivalGroupIdChanged += OnValueChanged;
			Data.resultChanged += OnValueChanged;
		}

		/// <summary>
		/// Runs after each applied batch, but reschedules only if a watched field changed during
		/// it.
		/// </summary>
		private void LogicOnBatchChangesApplied()
		{
			if (!_updateTickerNeeded)
			{
				return;
			}

			_updateTickerNeeded = false;
			RestartUpdateAction();
		}

		/// <summary>
		/// Generic so one handler fits each change event's value type; the value itself is ignored.
		/// </summary>
		private void OnValueChanged<T>(T value)
		{
			_updateTickerNeeded = true;
		}

		/// <summary>
		/// Removing a handler that was never added does nothing in C#, so this is harmless before
		/// the first Subscribe.
		/// </summary>
		private void Unscribe()
		{
			Logic.BatchChangesApplied -= LogicOnBatchChangesApplied;

			if (!Logic.Clan.HasHeadhunting())
			{
				return;
			}

			Data.startTimeChanged -= OnValueChanged;
			Data.rivalGroupIdChanged -= OnValueChanged;
			Data.resultChanged -= OnValueChanged;
		}

		/// <summary>
		/// Always disposes the current action first. It then returns with nothing armed when
		/// throttled, when there is no clan, or when no candidate time exists.
		/// </summary>
		private void RestartUpdateAction()
		{
			DisposeUpdateAction();

			if (IsFrequentUpdateError)
			{
				return;
			}

			if(Logic.Clan == null)
			{
				return;
			}

			_updateAction = GetNextUpdateAction();

			if (_updateAction == null)
			{
				return;
			}

			_updateAction.Start();
		}

		/// <summary>
		/// Returns true when the chosen time is not in the future; equal times count as skipped.
		/// For example, nextUpdateTime 4000 with currentTime 4000 increments the counter and logs
		/// once the limit is passed.
		/// </summary>
		private bool UpdateTimeSkippedCheck(double nextUpdateTime, double currentTime)
		{
			if (nextUpdateTime > currentTime)
			{
				_skippedUpdateCounter = 0;
				return false;
			}

			_skippedUpdateCounter++;

			if (IsFrequentUpdateError)
			{
				Tracer.LogError("Headhunting update being called too often!", TagType.Error);
			}

			return true;
		}

		/// <summary>
		/// Asks the server whether matching is finished for the clan's start time, and reports the
		/// answer through the callback.
		/// </summary>
		private void CheckMatchingState(Action<bool> callback)
		{
			if (_stateRequest != null)
			{
				_stateRequest.Stop();
			}

			_stateRequest = new ClanHeadhuntingStateRequest(Logic.SessionId, Data.startTime);
			// On error the callback reports matching as not finished, so the done continuation
			// still runs and the next check is scheduled.
			_stateRequest.Complete += request =>
			{
				// The callback reads the request before the field is cleared, so the order of
				// these two lines matters.
				callback.Invoke(_stateRequest.IsMatchingFinished);
				_stateRequest = null;
			};
			_stateRequest.Error += request =>
			{
				Tracer.LogError("Headhunting state info request error!", TagType.Error);
				_stateRequest = null;
				callback.Invoke(false);
			};

			_stateRequest.Start();
		}

		/// <summary>
		/// When the model says a group cannot be initialized, it skips the server and still calls
		/// done, so the chain keeps scheduling. Clan data is refreshed only when matching has
		/// finished.
		/// </summary>
		private void CheckMatchingState(Action done)
		{
			if (!DataCenter.HeadhuntingModel.CanInitGroup())
			{
				done.Invoke();
				return;
			}

			CheckMatchingState(
				isFinished =>
				{
					if (!isFinished)
					{
						done();
						return;
					}

					UpdateClanHeadhunting(done);
				});
		}

		/// <summary>
		/// Marks the init check as started, so later schedules step _initGroupTime forward by the
		/// checking interval instead of resetting it to now.
		/// </summary>
		private void TryInitGroup(Action done)
		{
			_initGroupStarted = true;
			CheckMatchingState(done);
		}

		/// <summary>
		/// Refreshes clan headhunting through the server commands. On completion it replaces the
		/// member tickers, creating one per member, when headhunting data exists, then raises
		/// UpdateFinished and continues with done.
		/// </summary>
		private void UpdateClanHeadhunting(Action done)
		{
			Logic.ServerCommands.UpdateClanHeadhunting(
				() =>
				{
					if (Logic.Clan.HasHeadhunting())
					{
						DisposeMemberBattleTickers();
						_memberBattleTickers = new List<ClanHeadhuntingMemberBattleTicker>();

						foreach (var member in Data.members.Values)
						{
							_memberBattleTickers.Add(new ClanHeadhuntingMemberBattleTicker(member, Logic));
						}
					}

					UpdateFinished();
					done.Invoke();
				});
		}

		/// <summary>
		/// When the tick fires, the step runs with RestartUpdateAction as its continuation; this is
		/// how each update arms the next.
		/// </summary>
		private DeferredAction CreateAction(double time, Action<Action> action, string name)
		{
			return new DeferredAction(Logic, time, name, () => action(RestartUpdateAction));
		}

		/// <summary>
		/// A null time means the candidate does not apply, and it is dropped.
		/// </summary>
		private void TryAddAction(
			double? time,
			Action<Action> action,
			ICollection<DeferredAction> actions,
			string name)
		{
			if (time.HasValue)
			{
				actions.Add(CreateAction(time.Value, action, name));
			}
		}

		/// <summary>
		/// Example: candidates at 3000 and 5000 with currentTime 4000 pick 3000. Because 3000 is
		/// not after 4000, it counts as skipped and is moved to 5000.
		/// </summary>
		private DeferredAction GetNextUpdateAction()
		{
			var currentTime = Logic.TimeProvider.GetTime();
			var actions = new List<DeferredAction>();

			TryAddAction(GetInitGroupTime(currentTime), TryInitGroup, actions, "init check");
			TryAddAction(GetCurrentDayEndTime(currentTime), UpdateClanHeadhunting, actions, "day end");
			TryAddAction(GetCalculateResultTime(currentTime), UpdateClanHeadhunting, actions, "result");
			TryAddAction(GetNextEventTime(currentTime), UpdateClanHeadhunting, actions, "start");

			if (actions.Count == 0)
			{
				return null;
			}

			// Min orders the actions through DeferredAction's IComparable, that is, by Time.
			var min = actions.Min();
			Tracer.Log("HH next update action is: " + min, TagType.Error);

			if (UpdateTimeSkippedCheck(min.Time, currentTime))
			{
				// Time is in milliseconds since the Unix epoch, as ToString reads it, so this
				// delays the action by one second.
				min.Time = currentTime + 1000;
			}

			return min;
		}

		/// <summary>
		/// Day-end candidate: null without data, before the init window or after the end time. When
		/// more days have expired than resets were counted, it returns now, which the skip check
		/// then delays by 1000. It is also null on the last event day.
		/// </summary>
		private double? GetCurrentDayEndTime(double currentTime)
		{
			if (!Logic.Clan.HasHeadhunting())
			{
				return null;
			}

			var endTimePassed = Data.IsEndTimePassed(currentTime);

			if (!IsInitializationPassed || endTimePassed)
			{
				return null;
			}

			var isResetAlreadyTriggered = Data.GetExpiredDaysCount(Logic) > Data.resetsCounter;
			if (isResetAlreadyTriggered)
			{
				return currentTime;
			}

			var isLastEventDay = DataCenter.HeadhuntingModel.IsLastEventDay();

			return isLastEventDay ? (double?) null : Activity.CurrentStageFinishTime;
		}

		/// <summary>
		/// Start candidate, taken from GetRandomTime over the window from init start to activity
		/// start. It applies only while the activity is unfinished, the model is not active, and
		/// the clan's start time differs from the activity start. Both start times are compared as
		/// whole numbers after a long cast, and a clan without data counts as 0.
		/// </summary>
		private double? GetNextEventTime(double currentTime)
		{
			var defs = Logic.Defs.headhunting;
			var startTime = Activity.StartTime;
			var targetTime = startTime - defs.initializationDuration;
			var endtime = Activity.FinishTime;
			var startTimeInt = (long) startTime;
			var clanStartTimeInt = Logic.Clan.HasHeadhunting() ? (long) Data.startTime : 0;
			var startTimePassed = startTimeInt == clanStartTimeInt;
			var isActive = DataCenter.HeadhuntingModel.IsActive(Logic.Clan);
			return currentTime < endtime && !startTimePassed && !isActive
				? (double?) Rambo.Utils.Utils.GetRandomTime(targetTime, startTime, currentTime)
				: null;
		}

		/// <summary>
		/// Result candidate: only when there is no result yet, a non-empty rival id exists and the
		/// reward expiry is at least 1. It lies between endTime plus the minimum delay and endTime
		/// plus the maximum delay.
		/// </summary>
		private double? GetCalculateResultTime(double currentTime)
		{
			if (!Logic.Clan.HasHeadhunting())
			{
				return null;
			}

			var resultIsNull = Data.result == null;
			var hasRival = !string.IsNullOrEmpty(Data.rivalGroupId);
			var hasRewardExpireTime = Data.rewardExpireTime >= 1;
			var shouldDoCheck = resultIsNull && hasRewardExpireTime && hasRival;
			if (!shouldDoCheck)
			{
				return null;
			}

			var min = Data.endTime + Logic.Defs.headhunting.minCalculateResultDelay;
			var max = Data.endTime + Logic.Defs.headhunting.maxCalculateResultDelay;
			return Rambo.Utils.Utils.GetRandomTime(min, max, currentTime);
		}

		private double? GetInitGroupTime(double currentTime)
		{
			if (!Logic.Clan.HasHeadhunting())
			{
				return null;
			}

			// Here an empty rival id counts as having a rival, unlike GetCalculateResultTime,
			// which uses IsNullOrEmpty.
			var hasRival = Data.rivalGroupId != null;
			var shouldCheck = IsInitializationPassed && !hasRival && !DataCenter.HeadhuntingModel.IsMembersAbsent();
			if (!shouldCheck)
			{
				return null;
			}

			var checkingInterval = Logic.Defs.headhunting.stateCheckingInterval;
			// Before TryInitGroup, this returns exactly now. The chosen minimum is then at or
			// before now, so GetNextUpdateAction always treats it as skipped and delays it by
			// 1000.
			if (!_initGroupStarted)
			{
				_initGroupTime = currentTime;
			}

			// Picks the first point now + k*interval past the clan start. Example: interval 60000
			// and start 150000 ahead give 150000/60000+1=3.5, truncated to 3, so the check is at
			// now+180000. If the start is 300000 in the past, -5+1 is clamped to 1, giving
			// now+60000.
			if (_initGroupTime < currentTime)
			{
				var leftToStart = Data.startTime - currentTime;
				var skipTimes = Math.Truncate(Math.Max(leftToStart / checkingInterval + 1, 1));
				_initGroupTime = currentTime + Logic.Defs.headhunting.stateCheckingInterval * skipTimes;
			}

			return _initGroupTime;
		}

		/// <summary>
		/// Disposes each ticker and empties the list, keeping the list object.
		/// </summary>
		private void DisposeMemberBattleTickers()
		{
			if (_memberBattleTickers != null)
			{
				foreach (var ticker in _memberBattleTickers)
				{
					ticker.Dispose();
				}
				_memberBattleTickers.Clear();
			}
		}

		private void DisposeUpdateAction()
		{
			if (_updateAction != null)
			{
				_updateAction.Dispose();
			}

			_updateAction = null;
		}

		#endregion

		#region ModelBase

		/// <summary>
		/// Stops all scheduling and replaces UpdateFinished so no subscriber outlives the model.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			Stop();
			UpdateFinished = () => { };
		}

		#endregion

		#region Deferred action

		/// <summary>
		/// One-shot wrapper over GlobalTicks.AddAt. Time can still be changed until Start reads it.
		/// </summary>
		private class DeferredAction : IDisposable, IComparable
		{
			#region Sctatic fields

			/// <summary>
			/// Unix epoch, used only to print Time as a UTC date.
			/// </summary>
			private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

			#endregion

			#region Fields

			private readonly ISharedLogic _logic;
			private readonly Action _action;
			private ITickEvent _executeTick;
			private readonly string _name;

			#endregion

			#region Properties

			public double Time { get; set; }

			#endregion

			#region Life cycle

			public DeferredAction(ISharedLogic logic, double time, string name, Action action)
			{
				_logic = logic;
				_action = action;
				Time = time;
				_name = name;
			}

			#endregion

			#region IComparable impl

			int IComparable.CompareTo(object obj)
			{
				var other = obj as DeferredAction;
				// Anything that is not a DeferredAction, including null, sorts after this one.
				return other != null ? Time.CompareTo(other.Time) : 1;
			}

			#endregion

			#region Methods

			public void Start()
			{
				if (_executeTick != null)
				{
					// A second Start without Dispose throws; Dispose clears the tick, so the
					// action can then be started again.
					throw new InvalidOperationException("Deferred action has already been started.");
				}

				_executeTick = _logic.GlobalTicks.AddAt(Time, _action);
			}

			public void Dispose()
			{
				if (_executeTick != null)
				{
					_executeTick.Dispose();
				}

				_executeTick = null;
			}

			public override string ToString()
			{
				// Format "f" gives the full date and a short time in the current culture.
				return _name + " UTC " + Epoch.AddMilliseconds(Time).ToString("f");
			}

			#endregion
		}

		#endregion
	}

}
