/*
 * Asks the Facebook SDK in Init for both the deferred app link and the launch app link. Each
 * callback raises GotAppLink with the result's TargetUrl when that URL is not null. The empty
 * default handler lets the event be raised without a null check.
 */
namespace Rambo.Services.ModelServices.AppLinks.Concrete
{
	using System;
	using Facebook.Unity;
	using Elravan.Log;
	
	internal class FbAppLinkProvider : IAppLinkProvider
	{
		public event Action<string> GotAppLink = _ => { };

		public void Init()
		{
			FB.Mobile.FetchDeferredAppLinkData(DefferedFbCallback);
			FB.GetAppLink(DeepFbCallback);
		}

		public void Dispose()
		{
		}

		private void DefferedFbCallback(IAppLinkResult result)
		{
			Tracer.Log("fb deffered link : " + result, Elravan.Log.TagType.FB);
			if (result.TargetUrl != null)
				GotAppLink(result.TargetUrl);
		}

		private void DeepFbCallback(IAppLinkResult result)
		{
			Tracer.Log("fb deep link : " + result, Elravan.Log.TagType.FB);
			if (result.TargetUrl != null)
				GotAppLink(result.TargetUrl);
		}
	}
}
