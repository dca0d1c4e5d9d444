/*
 * Event classes sent through the event dispatcher. Most carry no data and act only as type
 * markers. The rest take their values in the constructor and keep them in private setters or
 * readonly fields, so an event does not change after it is built. Abstract bases group the
 * mini-game, event and competition notifications under a shared id. The dispatcher matches the
 * exact runtime type, so listeners subscribe to the concrete classes and then read the id to pick
 * their own game, event or competition.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Common;
using Rambo.Clans;
using Rambo.Statistic.Events;

namespace Rambo.Services.ModelServices.Events
{
	public class BasesChangedEvent : IEvent
	{
	}

	public class ClanWarPanalExpanding : IEvent
	{
	}

	public class DataInitedEvent : IEvent
	{
	}

	public class HeadhuntingChangedEvent : IEvent
	{
	}

	public class HeadhuntingGroupPointsLoaded : IEvent
	{
		/// <summary>
		/// Keyed by string; the values are the points info received for each key.
		/// </summary>
		public Dictionary<string, Assets.Scripts.Rambo.Clans.ClanHhPointsInfo> GroupPoints { get; private set; }

		public HeadhuntingGroupPointsLoaded(Dictionary<string, Assets.Scripts.Rambo.Clans.ClanHhPointsInfo> groupPoints)
		{
			GroupPoints = groupPoints;
		}
	}

	public class NpcChainTopUpdated : IEvent
	{
		public string EventId { get; private set; }
		/// <summary>
		/// Exposed as IEnumerable, so subscribers only enumerate the entries and cannot index into
		/// them.
		/// </summary>
		public IEnumerable<Server.NpcChainTopEntry> Top { get; private set; }

		public NpcChainTopUpdated(string eventId, IEnumerable<Server.NpcChainTopEntry> top)
		{
			EventId = eventId;
			Top = top;
		}
	}

	public class InterruptAnimation : IEvent
	{
	}

	public class ModelsChanged : IEvent
	{
	}

	public class ApplicationPaused : IEvent
	{
	}

	public class ApplicationResumed : IEvent
	{
		/// <summary>
		/// The int handed over by whoever raises the resume event.
		/// </summary>
		public int PauseDuration
		{
			get;
			private set;
		}

		public ApplicationResumed(int pauseDuration)
		{
			PauseDuration = pauseDuration;
		}
	}

	public class ClanMemberRemovalCompleted : IEvent
	{
	}

	public class ActivityPeriodChanged : IEvent
	{
		public string ActivityId { get; private set; }

		public ActivityPeriodChanged(string activityId)
		{
			ActivityId = activityId;
		}
	}

	#region Minigames

	/// <summary>
	/// Base for mini-game notifications. Subscribers compare GameId with their own game, because
	/// they subscribe to the concrete subclass and cannot subscribe to this base.
	/// </summary>
	public abstract class MiniGameEvent : IEvent
	{
		public string GameId { get; private set; }

		protected MiniGameEvent(string gameId)
		{
			GameId = gameId;
		}
	}

	public class MiniGameStageChanged : MiniGameEvent
	{
		public MiniGameStageChanged(string gameId) : base(gameId)
		{
		}
	}

	public class MiniGameDestroyed : MiniGameEvent
	{
		public MiniGameDestroyed(string gameId) : base(gameId)
		{
		}
	}

	public class MiniGameOpponentsRefreshed : MiniGameEvent
	{
		public MiniGameOpponentsRefreshed(string gameId) : base(gameId)
		{
		}
	}

	public class ModifierGenerated : MiniGameEvent
	{
		/// <summary>
		/// Always set, unlike the nullable slot id in ModifierRemoved below.
		/// </summary>
		public readonly int ActivatedModifierSlotId;

		public ModifierGenerated(string gameId, int activatedModifierSlotId) : base(gameId)
		{
			ActivatedModifierSlotId = activatedModifierSlotId;
		}
	}

	public class ModifierRemoved : MiniGameEvent
	{
		/// <summary>
		/// Nullable, so a removal can be raised with no slot id at all.
		/// </summary>
		public readonly int? ActivatedModifierSlotId;

		public ModifierRemoved(string gameId, int? activatedModifierSlotId) : base(gameId)
		{
			ActivatedModifierSlotId = activatedModifierSlotId;
		}
	}

	public class ModifierSlotUpdateRequired : MiniGameEvent
	{
		/// <summary>
		/// The slot id passed in when the update is requested.
		/// </summary>
		public readonly int CurrentModifierSlotId;

		public ModifierSlotUpdateRequired(string gameId, int currentModifierSlotId) : base(gameId)
		{
			CurrentModifierSlotId = currentModifierSlotId;
		}
	}

	public class EnergyChanged : MiniGameEvent
	{
		public EnergyChanged(string gameId) : base(gameId)
		{
		}
	}

	public class DuelClubOwnBaseChanged : MiniGameEvent
	{
		public DuelClubOwnBaseChanged(string gameId) : base(gameId)
		{
		}
	}

	public class DuelClubOwnCandidatesChanged : MiniGameEvent
	{
		public DuelClubOwnCandidatesChanged(string gameId) : base(gameId)
		{
		}
	}

	public class DuelClubScoreChanged : MiniGameEvent
	{
		public DuelClubScoreChanged(string gameId) : base(gameId)
		{
		}
	}

	#endregion

	#region Events

	/// <summary>
	/// Base for notifications about a single event, identified by EventId; each subclass is
	/// dispatched and subscribed separately.
	/// </summary>
	public abstract class EventChanged : IEvent
	{
		public string EventId { get; private set; }

		protected EventChanged(string eventId)
		{
			EventId = eventId;
		}
	}

	public class EventPeriodChanged : EventChanged
	{
		public EventPeriodChanged(string eventId) : base(eventId)
		{
		}
	}

	public class EventRestrictionStateChanged : EventChanged
	{
		public EventRestrictionStateChanged(string eventId) : base(eventId)
		{
		}
	}

	public class EventOpponentsRefreshing : EventChanged
	{
		public EventOpponentsRefreshing(string eventId) : base(eventId)
		{
		}
	}

	public class EventOpponentsRefreshed : EventChanged
	{
		public EventOpponentsRefreshed(string eventId) : base(eventId)
		{
		}
	}

	public class EventResultCalculated : EventChanged
	{
		/// <summary>
		/// The int place passed in when the result is raised.
		/// </summary>
		public int Place { get; private set; }

		public EventResultCalculated(string eventId, int place) : base(eventId)
		{
			Place = place;
		}
	}

	public class EventMachmakingChanged : EventChanged
	{
		public EventMachmakingChanged(string eventId) : base(eventId)
		{
		}
	}

    public class EventScoreChanged : EventChanged
    {
        /// <summary>
        /// Carries the value given as score, whereas CompetitionScoreChanged carries a value given
        /// as deltaScore.
        /// </summary>
        public int Score { get; private set; }

        public EventScoreChanged(string eventId, int score) : base(eventId)
        {
            Score = score;
        }
    }
	#endregion

	#region Competitions

	/// <summary>
	/// Base for competition notifications, keyed by CompetitionId, in the same way as the mini-game
	/// and event groups.
	/// </summary>
	public abstract class CompetitionEvent : IEvent
	{
		public string CompetitionId { get; private set; }

		protected CompetitionEvent(string competitionId)
		{
			CompetitionId = competitionId;
		}
	}

	public class CompetitionActiveStateChanged : CompetitionEvent
	{
		public CompetitionActiveStateChanged(string competitionId) : base(competitionId)
		{
		}
	}

	public class CompetitionScoreChanged : CompetitionEvent
	{
		/// <summary>
		/// The int passed as deltaScore; it is not added to any stored total here.
		/// </summary>
		public int DeltaScore { get; private set; }

		public CompetitionScoreChanged(string competitionId, int deltaScore) : base(competitionId)
		{
			DeltaScore = deltaScore;
		}
	}

	public class CompetitionRewardCollected : CompetitionEvent
	{
		public CompetitionRewardCollected(string competitionId) : base(competitionId)
		{
		}
	}

	public class CompetitionGameCompleted : CompetitionEvent
	{
		public CompetitionGameCompleted(string competitionId) : base(competitionId)
		{
		}
	}

	public class CompetitionScrollToUser : CompetitionEvent
	{
		/// <summary>
		/// Names the user whose entry the competition view should move to.
		/// </summary>
		public string UserId { get; private set; }

		public CompetitionScrollToUser(string competitionId, string userId) : base(competitionId)
		{
			UserId = userId;
		}
	}

	public class CompetitionNotificationStateChanged : CompetitionEvent
	{
		public CompetitionNotificationStateChanged(string competitionId) : base(competitionId)
		{
		}
	}

	#endregion

	public class SubscriptionStateChanged : IEvent
	{
	}

	/// <summary>
	/// Payload-free marker, raised only as a signal that feature activation changed.
	/// </summary>
	public class ActivatedFeaturesChanged : IEvent
	{
	}

	// Piggy Bank

	public class PiggyBankReseted : IEvent
	{
	}

	public class PiggyBankOpened : IEvent
	{
	}

	/// <summary>
	/// Names the changed resource type as a string; subscribers that handle only some types filter
	/// on it.
	/// </summary>
	public class PiggyBankResourceChanged : IEvent
	{
		public string ResourceType { get; private set; }

		public PiggyBankResourceChanged(string resourceType)
		{
			ResourceType = resourceType;
		}
	}

	// Free Chest

	public class FreeChestChanged : IEvent
	{
	}

	// Daily gifts

	public class DailyGiftsCollected : IEvent
	{
	}
}
