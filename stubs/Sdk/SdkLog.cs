// The one log line an SDK stand-in writes where the real SDK would send something (analytics, sign-in, ads, billing).
using System;

namespace Sdk
{
	internal static class SdkLog
	{
		public static void Info(string sdk, string message)
		{
			Console.WriteLine("[" + sdk + "] " + message);
		}
	}
}
