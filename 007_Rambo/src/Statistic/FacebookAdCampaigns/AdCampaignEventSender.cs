/*
 * Base for one-shot Facebook campaign senders. When the container is set, it subscribes to the
 * subclass trigger only if the campaign is active and not yet triggered; Dispose unsubscribes.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using Elravan.Common;
	using Elravan.Log;
	using Rambo.Common;
	using Rambo.Services.ModelServices;

	internal abstract class AdCampaignEventSender : ContainerDependent
	{
		protected abstract bool IsTriggered { get; }
		protected abstract bool IsActive { get; }
		protected abstract void SubscribeTrigger();
		protected abstract void UnsubscribeTrigger();

		protected AdCampaignEventSender()
		{
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			// Players who already meet the trigger are not subscribed, so nothing is sent for
			// progress made before this point.
			if (!IsActive || IsTriggered) { return; }

			SubscribeTrigger();
		}

		public void Dispose()
		{
			UnsubscribeTrigger();
		}
	}
}
