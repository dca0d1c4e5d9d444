/*
 * One-shot Facebook campaign sender tied to player level. It listens to LevelChanged, and once the
 * level reaches the configured trigger while the campaign is still within its time window after
 * registration, it unsubscribes and logs both the level-achieved and initiated-checkout events.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using Elravan.Common;
	using Elravan.Log;
	using Elravan.SharedLogic;
	using Rambo.Models;
	using Rambo.Services.ModelServices;
	using Rambo.SharedLogic;
	using lanvetor.rambo.defData;

	internal class AchievedLevelEventSender : AdCampaignEventSender
	{
		public AchievedLevelEventSender()
		{
		}

		/// <summary>
		/// Example: a levelTrigger of 10 fires once Player.Level is 10 or more.
		/// </summary>
		protected override bool IsTriggered => Def.levelTrigger <= Player.Level;
		AchievedLevelEventParameters Def => Use<ISharedLogic>().Defs.facebookAdCampaignEvents.achievedLevelParameters;
		PlayerModel Player => Use<IDataCenter>().PlayerModel;

		protected override void SubscribeTrigger()
		{
			Player.LevelChanged += TrySendEvent;
		}

		protected override bool IsActive => Def != null && IsTimeValid;
		/// <summary>
		/// The campaign stays active only while the time since registration is below
		/// maxTimeSinceRegister.
		/// </summary>
		bool IsTimeValid => 
			!TimeSinceRegisterChecker.TimeSinceRegisterPassed(Use<ISharedLogic>(), Def.maxTimeSinceRegister);

		bool CanSendEvent() => IsTriggered && IsActive;

		void SendEvent()
		{
			// The configured trigger level is reported, not the player's current level.
			AchievedLevelEvent.Send(Def.levelTrigger);
			FakeInitiateCheckoutEvent.Send();
		}

		protected override void UnsubscribeTrigger()
		{
			Player.LevelChanged -= TrySendEvent;
		}

		void TrySendEvent(int newLevel)
		{
			if (!CanSendEvent())
				return;

			// Unsubscribing before sending stops later level changes from reaching this sender.
			UnsubscribeTrigger();
			SendEvent();
		}
	}
}
