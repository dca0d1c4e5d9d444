/*
 * Presents one competition, keyed by Id, to the UI: timing, score, place and restrictions come
 * from the event model found through EventId, fixed settings come from the competition definition,
 * and per-player state comes from the competition data. Initialize must run once: it stores Id,
 * subscribes to dispatcher events for score, period and restriction changes, asks the logic to
 * update the competition, schedules the announce tick, and then hooks the change events of the
 * player's competition data. The handlers translate those changes into competition-level events.
 * CompetitionsModel holds one child per competition definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Fx.Chest;
using evtedor.modules;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
	public class CompetitionModel : ModelBase, IEventModel, IChildModel, IStatueBuyToolHelper, IEventTimeProvider
	{
		/// <summary>
		/// Pending tick that fires OnAnnounced; it is replaced by UpdateAnnounceTick and disposed
		/// in OnDispose.
		/// </summary>
		private ITickEvent _announceTick;

		/// <summary>
		/// Last seen event score, used to turn each absolute score update into a delta; seeded from
		/// Event.Score when the competition data is hooked.
		/// </summary>
		private int _score;

		public string Id { get; private set; }

		/// <summary>
		/// A definition without uiOrder sorts as 0.
		/// </summary>
		public int UiOrder => Defs.uiOrder ?? default;

		public string EventId => Logic.Queries.GetCompetitionEventId(Id);

		public double OpponentsRefreshPeriod => Defs.opponentsRefreshPeriod;

		public string ScoreIcon => Defs.scoreIcon;

		public Color AlertColor => Defs.alertColor.ToColor();

		public int AlertDelay => Defs.alertDelay;

		/// <summary>
		/// True only while the event is still Expected and the clock has passed StartTime minus the
		/// announce duration; with a start of 1000 and a duration of 300, it is announced from 700.
		/// </summary>
		public bool IsAnnounced => Period == EventPeriod.Expected && Logic.TimeProvider.GetTime() >= AnnounceTime;

		public bool IsActive => Period.IsActive() || IsAnnounced;

		public string AnnouncePoster => Defs.announce.poster;

		public LocalizedString AnnounceDescription => Defs.announce.description.Localize();

		public IEnumerable<CompetitionRewardDef> RewardsDefs => Logic.Queries.GetCompetitionRewards(Id);

		/// <summary>
		/// 0 when the event has no player-level restriction, so no player is low level.
		/// </summary>
		public int MinLevel => Event.Restrictions.playerLevel != null ? Event.Restrictions.playerLevel.minLevel : 0;

		public bool IsLowLevel => DataCenter.PlayerModel.Level < MinLevel;

		public LocalizedString CompetitionName => Defs.name.Localize();

		public LocalizedString CompetitionDescription => Defs.description.Localize();

		private IEventModel Event => DataCenter.EventsModel[EventId];

		private CompetitionDef Defs => Logic.Defs.competitions[Id];

		/// <summary>
		/// Null when the logic data, its competitions dictionary or this competition's entry is
		/// missing; HasData guards the members that read it.
		/// </summary>
		private CompetitionData Data =>
			Logic.Data != null && Logic.Data.self.competitions != null &&
			Logic.Data.self.competitions.ContainsKey(Id) ? Logic.Data.self.competitions[Id] : null;

		public int MinScore => Logic.Queries.GetCompetitionMinScore(Id);

		public bool IsQualified => Score >= MinScore;

		/// <summary>
		/// A statue that can still be collected keeps this false, so IsRewardsAvailable stays true
		/// until the statue is claimed as well.
		/// </summary>
		public bool IsRewardCollected => HasData && Data.commonRewardCollected && !CanCollectStatue;

		public bool CanCollectStatue => Logic.Queries.CanCollectCompetitionStatue(Id, Logic.TimeProvider.GetTime());

		public bool IsRewardsAvailable => IsResultCalculated && IsQualified && !IsRewardCollected;

		public string MiniGameId => HasData ? Data.gameId : null;

		public bool HasMiniGame => MiniGameId != null;

		public bool IsMiniGameActive => HasMiniGame && Period == EventPeriod.Active;

		public bool HasNotification => Logic.Queries.HasCompetitionNotification(Id, Logic.TimeProvider.GetTime());

		private bool HasData => Data != null;

		private double AnnounceTime => StartTime - Defs.announce.duration;

		public double StartTime => Event.StartTime;

		public double FinishTime => Event.FinishTime;

		public double EndTime => Event.EndTime;

		public double RemainingTime => Event.RemainingTime;

		public int? StageIndex => Event.StageIndex;

		public int ActiveStagesCount => Event.ActiveStagesCount;

		public EventPeriod Period => Event.Period;

		/// <summary>
		/// Explicit IEventModel.Id returns the event's id, not the competition Id.
		/// </summary>
		string IEventModel.Id => Event.Id;

		RestrictionsDef IEventModel.Restrictions => Event.Restrictions;

		public bool IsRestricted => Event.IsRestricted;

		public int Score => Event.Score;

		public int Place => Event.Place;

		public bool IsResultCalculated => Event.IsResultCalculated;

		public bool IsMatchmaking => Event.IsMatchmaking;

		public IEnumerable<PlayerGameData> OpponentsData => Event.OpponentsData;

		/// <summary>
		/// The statue buy tool treats the event end time as its expiry.
		/// </summary>
		double IStatueBuyToolHelper.ExpireTime => EndTime;


		public CompetitionModel()
		{
		}

		/// <summary>
		/// A second call throws because Id is already set; Id must be assigned first because nearly
		/// every property resolves through it.
		/// </summary>
		public void Initialize(string eventId)
		{
			if (Id != null)
			{
				throw new InvalidOperationException("Competition model was initialized!");
			}

			Id = eventId;

			Use<IEventDispatcher>().Subscribe<EventScoreChanged>(this, OnEventScoreChanged);
			Use<IEventDispatcher>().Subscribe<EventPeriodChanged>(this, OnEventPeriodChanged);
			Use<IEventDispatcher>().Subscribe<EventRestrictionStateChanged>(this, OnEventRestrictionStateChanged);

			UpdateCompetition();
			UpdateAnnounceTick();
			
			// Hooking player data last seeds _score from the event after the update above has run.
			Subscribe(Logic.Data.self);
		}

		public void TryCollectRewards()
		{
			if (!IsRewardsAvailable)
			{
				return;
			}

			// Picks the reward tier for the current place; if no tier matches, nothing is
			// collected.
			var rewards = GetRewards();

			if (rewards == null)
			{
				return;
			}

			// The handler is only run at the end, and only if the common reward was collected by
			// this call.
			var resourcesHandler = RewardResourcesRecievedHandler.Create(Logic, rewards.resources);

			// Order is common reward, then statue, then resource handling. The statue step runs
			// even when the common reward was collected earlier (resourcesCollected is false), so
			// a pending statue can still be claimed.
			TryCollectRewards(rewards, resourcesCollected =>
			{
				TryCollectStatue(rewards.statue, () =>
				{
					if (resourcesCollected)
					{
						resourcesHandler.Handle();
					}
				});
			});
		}

		public void ClearNotification()
		{
			Logic.Commands.ClearCompetitionNotification(Id);
		}

		public void RefreshOpponents()
		{
			Event.RefreshOpponents();
		}

		public void TryCalculateResult()
		{
			Event.TryCalculateResult();
		}

		void IStatueBuyToolHelper.CollectStatue(Vector2 position, Action done)
		{
			// The map position is truncated to integer cell coordinates.
			Logic.Commands.CollectCompetitionStatue(Id, (int)position.x, (int)position.y, done);
		}

		private CompetitionRewardDef GetRewards()
		{
			// Returns null when no tier's place range contains Place.
			return RewardsDefs.FirstOrDefault(def => Place.InRange(def.minPlace, def.maxPlace));
		}
		
		private void OnEventScoreChanged(EventScoreChanged parameters)
		{
			// The dispatcher delivers score changes of every event, so others are ignored.
			if (parameters.EventId != EventId)
			{
				return;
			}

			// Dispatches the change, not the total: a stored 40 and a new 55 give a delta of 15.
			Use<IEventDispatcher>().Dispatch(new CompetitionScoreChanged(Id, parameters.Score - _score));
			_score = parameters.Score;
		}

		private void UpdateCompetition()
		{
			Logic.Commands.UpdateCompetition(Id);
		}

		private void OnEventPeriodChanged(EventPeriodChanged parameters)
		{
			if (EventId != parameters.EventId)
			{
				return;
			}

			// The logic is updated before dispatching so listeners read refreshed state.
			UpdateCompetition();

			Dispatcher.Dispatch(new CompetitionActiveStateChanged(Id));
			Dispatcher.Dispatch(new CompetitionNotificationStateChanged(Id));
		}

		private void OnEventRestrictionStateChanged(EventRestrictionStateChanged parameters)
		{
			if (EventId != parameters.EventId)
			{
				return;
			}

			UpdateCompetition();

			Dispatcher.Dispatch(new CompetitionNotificationStateChanged(Id));
		}

		private void OnRewardCollected(bool value)
		{
			Use<IEventDispatcher>().Dispatch(new CompetitionRewardCollected(Id));
		}

		private void OnStatueChanged(object value)
		{
			// Only the statue becoming null counts as a collected reward.
			if (value != null)
			{
				return;
			}

			Use<IEventDispatcher>().Dispatch(new CompetitionRewardCollected(Id));
		}

		private void OnGameIdChanged(string gameId)
		{
			// A cleared game id means the mini game finished.
			if (gameId != null)
			{
				return;
			}

			Use<IEventDispatcher>().Dispatch(new CompetitionGameCompleted(Id));
		}

		private void OnNotificationTimeChanged(double notificationTime)
		{
			Dispatcher.Dispatch(new CompetitionNotificationStateChanged(Id));
		}

		private void OnAnnounced()
		{
			Dispatcher.Dispatch(new CompetitionActiveStateChanged(Id));
		}

		private void UpdateAnnounceTick()
		{
			// Drops any earlier tick first, so at most one announce tick is pending.
			DisposeAnnounceTick();

			// Scheduled only while the announce time is still ahead; after it, IsAnnounced already
			// reflects the state.
			if (Logic.TimeProvider.GetTime() < AnnounceTime)
			{
				_announceTick = Use<ITickingService>().Global.AddAt(AnnounceTime, OnAnnounced);
			}
		}

		private static bool CanShowChestResult(OpenChestResult result)
		{
			// Results without a base resource, or whose base resource has type "real", are shown
			// in the chest display; the rest are filtered out.
			return result.baseResource == null || result.baseResource.type == "real";
		}

		private void TryCollectRewards(CommonRewardDef rewards, Action<bool> collected)
		{
			// Already collected: reports false so the caller skips resource handling but still
			// tries the statue.
			if (HasData && Data.commonRewardCollected)
			{
				collected.Invoke(false);
				return;
			}

			Logic.ServerCommands.CollectCompetitionReward(Id, results =>
			{
				var chestManager = new OpenChestManager(this);

				// Reports true only after the chest display finishes.
				chestManager.ShowCommonReward(rewards, results.Where(CanShowChestResult), () => { collected.Invoke(true); });
			});
		}

		private void TryCollectStatue(string statue, Action done)
		{
			// Without a collectable statue the chain continues at once.
			if (!CanCollectStatue)
			{
				done.Invoke();
				return;
			}

			Use<IBuyToolService>().BuyStatue(statue, this, done);
		}

		/// <summary>
		/// Also serves as the ItemChanged handler, so entries of other competitions and null data
		/// are ignored.
		/// </summary>
		private void Subscribe(string competitionId, CompetitionData competitionData)
		{
			if (Id != competitionId || competitionData == null)
			{
				return;
			}

			competitionData.commonRewardCollectedChanged += OnRewardCollected;
			competitionData.statueChanged += OnStatueChanged;
			competitionData.gameIdChanged += OnGameIdChanged;
			competitionData.notificationTimeChanged += OnNotificationTimeChanged;

			// Seeds the score so the next delta is measured from the current value.
			_score = Event.Score;
		}

		private void Subscribe(DispatchingDictionary<string, CompetitionData, CompetitionData> competitions)
		{
			if (competitions == null)
			{
				return;
			}

			// Catches later replacement of this competition's entry.
			competitions.ItemChanged += Subscribe;

			Subscribe(Id, competitions.ContainsKey(Id) ? competitions[Id] : null);
		}

		private void Subscribe(PlayerData playerData)
		{
			// A replaced competitions dictionary is hooked again through the overload below.
			playerData.competitionsChanged += Subscribe;
			Subscribe(playerData.competitions);
		}

		/// <summary>
		/// Mirrors Subscribe, but only unhooks the entry present now.
		/// </summary>
		private void Unscribe(PlayerData playerData)
		{
			playerData.competitionsChanged -= Subscribe;

			if (playerData.competitions == null)
			{
				return;
			}

			playerData.competitions.ItemChanged -= Subscribe;

			if (!playerData.competitions.ContainsKey(Id))
			{
				return;
			}

			var competition = playerData.competitions[Id];
			competition.commonRewardCollectedChanged -= OnRewardCollected;
			competition.statueChanged -= OnStatueChanged;
			competition.gameIdChanged -= OnGameIdChanged;
			competition.notificationTimeChanged -= OnNotificationTimeChanged;
		}

		private void DisposeAnnounceTick()
		{
			_announceTick?.Dispose();
			_announceTick = null;
		}

		protected override void OnDispose()
        {
	        base.OnDispose();
	        DisposeAnnounceTick();

	        // Logic data can be absent at dispose time.
	        if (Logic.Data != null)
	        {
				Unscribe(Logic.Data.self);
			}
        }
	}


	public class CompetitionsModel : ModelsContainer<CompetitionModel>
	{
		/// <summary>
		/// One child model per competition definition key.
		/// </summary>
		protected override IEnumerable<string> ChildModelIdentifiers => Logic.Defs.competitions.Keys;

		public CompetitionsModel()
		{
		}

		public void ClearNotifications()
		{
			// Only competitions that currently have a notification are cleared.
			foreach (var competitionModel in DataCenter.CompetitionsModel.Where(model => model.HasNotification))
			{
				competitionModel.ClearNotification();
			}
		}
	}
}
