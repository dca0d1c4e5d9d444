// Stand-in for the DeltaDNA SDK's DDNA singleton: starts a session for the user, records nothing (a log line per event), no push notifications.
using System;
using Sdk;

namespace DeltaDNA
{
	public class DDNA
	{
		private static DDNA _instance;

		public static DDNA Instance
		{
			get { return _instance ?? (_instance = new DDNA()); }
		}

		private DDNA()
		{
			AndroidNotifications = new AndroidNotifications();
		}

		public bool isActiveAndEnabled { get; private set; }

		public string UserID { get; private set; }

		public string SessionID { get; private set; }

		public string EnvironmentKey { get; private set; }

		public string AndroidRegistrationID { get; private set; }

		public AndroidNotifications AndroidNotifications { get; private set; }

		public void StartSDK(Configuration configuration, string userID)
		{
			UserID = userID;
			SessionID = Guid.NewGuid().ToString();
			EnvironmentKey = configuration.environmentKeyDev;
			isActiveAndEnabled = true;
			SdkLog.Info("DeltaDNA", "StartSDK user " + userID);
		}

		public void RecordEvent(GameEvent gameEvent)
		{
			SdkLog.Info("DeltaDNA", "RecordEvent " + gameEvent.Name);
		}

		public void Upload()
		{
		}
	}

	/// <summary>No device: registration never finishes and no notification arrives.</summary>
	public class AndroidNotifications
	{
		public event Action<string> OnDidRegisterForPushNotifications;

		public event Action<string> OnDidFailToRegisterForPushNotifications;

		public event Action<string> OnDidLaunchWithPushNotification;

		public event Action<string> OnDidReceivePushNotification;

		public void RegisterForPushNotifications(bool secondary)
		{
		}
	}
}
