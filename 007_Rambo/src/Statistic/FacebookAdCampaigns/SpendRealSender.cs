/*
 * One-shot Facebook campaign sender tied to real currency spent. It listens to RealSpentChanged,
 * and once the player's total spend reaches the configured trigger within the time window after
 * registration, it unsubscribes and logs the spent-credits event.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using Elravan.SharedLogic;
	using Rambo.Models;
	using Rambo.Services.ModelServices;
	using Rambo.SharedLogic;
	using lanvetor.rambo.defData;

	internal class SpendRealSender : AdCampaignEventSender
	{
		public SpendRealSender()
		{
		}

		/// <summary>
		/// Example: a realTrigger of 100 fires once RealSpent is 100 or more.
		/// </summary>
		protected override bool IsTriggered => EventParameters.realTrigger <= Player.RealSpent;
		protected override bool IsActive => EventParameters != null && IsTimeValid;

		/// <summary>
		/// The campaign is active only while the time since registration is below
		/// maxTimeSinceRegister.
		/// </summary>
		bool IsTimeValid => !TimeSinceRegisterChecker.TimeSinceRegisterPassed(
			Use<ISharedLogic>(), EventParameters.maxTimeSinceRegister);

		SpendRealEventPrameters EventParameters
			=> Use<ISharedLogic>().Defs.facebookAdCampaignEvents.spendRealParameters;

		PlayerModel Player
			=> Use<IDataCenter>().PlayerModel;

		protected override void SubscribeTrigger()
		{
			Player.RealSpentChanged += TrySendEvent;
		}

		void TrySendEvent(int newReal)
		{
			if (!CanSendEvent())
				return;

			// Unsubscribing before sending stops later spend changes from reaching this sender.
			UnsubscribeTrigger();
			SendEvent();
		}

		bool CanSendEvent() => IsTriggered && IsActive;

		protected override void UnsubscribeTrigger()
		{
			Player.RealSpentChanged -= TrySendEvent;
		}

		void SendEvent()
		{
			// The trigger amount is reported, not the player's actual total.
			SpentCreditsEvent.Send(EventParameters.realTrigger);
		}
	}
}
