/*
 * Init subscribes to push notification changes and then checks the current notification straight
 * away, so a notification that arrived before Init is still handled. GotAppLink is raised only
 * when the notification's "deepLink" entry is a string. Dispose unsubscribes and clears the last
 * notification.
 */
namespace Rambo.Services.ModelServices.AppLinks.Concrete
{
	using System;
	using Elravan.Log;
	using Rambo.Statistic;
	using Rambo.Utils;

	public class PushAppLinkProvider : IAppLinkProvider
	{
		public event Action<string> GotAppLink = _ => { };

		public void Init()
		{
			StatisticSystem.OnPushNotificationChanged += OnPushNotificationChanged;
			OnPushNotificationChanged();
		}

		public void Dispose()
		{
			StatisticSystem.OnPushNotificationChanged -= OnPushNotificationChanged;
			StatisticSystem.ClearLastNotification();
		}

		private void OnPushNotificationChanged()
		{
			string deepLink = Rambo.Utils.Utils.Get<string, object>(StatisticSystem.PushNotification, "deepLink") as string;
			if (deepLink == null) 
				return;

			Tracer.Log("Push notification deepLink: " + deepLink, Elravan.Log.TagType.FB);
			GotAppLink(deepLink);
		}
	}
}
