/*
 * Reads the launcher URI from the device info provider in Init and raises GotAppLink with it at
 * once, without checking it, even when null or empty; HandleLink ignores such values.
 */
namespace Rambo.Services.ModelServices.AppLinks.Concrete
{
	using System;
	using Elravan.Log;
	using Elravan.Native.DeviceInfo;

	internal class IntentAppLinkProvider : IAppLinkProvider
	{
		private readonly IDeviceInfoProvider _deviceInfo;

		public event Action<string> GotAppLink = _ => { };

		public IntentAppLinkProvider(IDeviceInfoProvider deviceInfo)
		{
			_deviceInfo = deviceInfo;
		}

		public void Init()
		{
			string link = _deviceInfo.getLauncherURI();
			Tracer.Log("Intent link : " + link, Elravan.Log.TagType.FB);
			GotAppLink(link);
		}

		public void Dispose()
		{
		}
	}
}
