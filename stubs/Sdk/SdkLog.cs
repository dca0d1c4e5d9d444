// The one log line an SDK stand-in writes where the real SDK would send something (analytics, sign-in, ads, billing).
namespace Sdk
{
	internal static class SdkLog
	{
		public static void Info(string sdk, string message)
		{
			UnityEngine.Debug.Log("[" + sdk + "] " + message);
		}
	}
}
