// Stand-in for Firebase Crashlytics and Fabric Crashlytics: nothing is reported beyond a log line.
using Sdk;

namespace Firebase.Crashlytics
{
	public static class Crashlytics
	{
		public static void Log(string message)
		{
			SdkLog.Info("Crashlytics", message);
		}

		public static void SetUserId(string identifier)
		{
		}
	}
}

namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		public static void RecordCustomException(string name, string reason, string stackTraceString)
		{
			SdkLog.Info("Crashlytics", name + ": " + reason);
		}
	}
}
