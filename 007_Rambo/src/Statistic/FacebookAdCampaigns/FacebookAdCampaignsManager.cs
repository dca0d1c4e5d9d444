/*
 * Service that owns the Facebook campaign senders. Initialize creates the level and real-spend
 * senders and gives each one this service's container. Reset disposes them and clears the list so
 * Initialize can build them again.
 */
namespace Rambo.Statistic.FacebookAdCampaigns
{
	using Elravan.Common;
	using System.Collections.Generic;
	using Elravan.Log;

	internal class FacebookAdCampaignsManager : ServiceBase, IFacebookAdCampaignsManager
	{
		bool isInitialized;
		readonly List<AdCampaignEventSender> senders = new List<AdCampaignEventSender>();

		public FacebookAdCampaignsManager()
		{
		}

		public void Initialize()
		{
			// A second Initialize logs an error and disposes the old senders before new ones are
			// made, so trigger subscriptions are not doubled.
			if (isInitialized)
			{
				Tracer.LogError("FacebookAdCampaignsManager initialized more then one time per session!");
				Reset();
			}

			CreateSenders();
			isInitialized = true;
		}

		void CreateSenders()
		{
			AddSender<AchievedLevelEventSender>();
			AddSender<SpendRealSender>();
		}

		void AddSender<T>() where T : AdCampaignEventSender, new()
		{
			var logicHandler = new T();
			ShareContainer(logicHandler);
			senders.Add(logicHandler);
		}

		public void Reset()
		{
			ClearSenders();
			isInitialized = false;
		}

		void ClearSenders()
		{
			// Dispose unsubscribes each sender from its player event before the list is emptied.
			foreach (var sender in senders)
			{
				sender.Dispose();
			}

			senders.Clear();
		}
	}
}
