/*
 * Downloads the locale strings and loads them into Locale, falling back to the reserve CDN when a
 * request fails. Start resets a failed reserve state, records the URL in use and issues the
 * request. LoaderOnError chooses between retrying and raising Error. LoaderOnComplete records a
 * reserve success and passes the body to OnLoaded. The CDN state lives on the shared Config
 * instance, so other loaders reading CdnConnectionState see the changes made here.
 */
using System;

using Rambo.Configuration;
using Rambo.Utils;

using Elravan.Log;
using Elravan.Locale;
using Elravan.Network;
using Elravan.Server;
using JsonFx.Json;
using Elravan.Network.WebRequestBridge;

namespace Rambo.Initialization.Tasks
{
	public class LoadLocaleTask : ILoadingTask
	{
		public LoadLocaleTask()
		{
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public bool SendLoadingEvent { get; private set; }
		public string ErrorMsg { get; private set; }

		public string ErrorCode { get { return "LLT"; } }

		public void Start()
		{
			// A ReserveFailed state left by an earlier run is reset to None, so this run may fall
			// back to the reserve again.
			if (Config.Instance.CdnConnectionState == ReserveConnectionState.ReserveFailed)
				Config.Instance.CdnConnectionState = ReserveConnectionState.None;
			// Kept to detect whether Config has switched URLs by the time an error arrives.
			_requestUrl = Config.Instance.GetUrl(UrlType.LOCALE);

			_request = new HttpRequest(UrlType.LOCALE, "locales", "GET", Config.Instance.LocaleVersion);
			_request.PrintLoadedData = false;
			_request.Complete += LoaderOnComplete;
			_request.Error += LoaderOnError;
			_request.Start();
		}

		private void ResetLocalePref()
		{
			UnityEngine.PlayerPrefs.SetString("locale", null);
			UnityEngine.PlayerPrefs.Save();
		}

		private void LoaderOnError(HttpRequest requestLoader)
		{
			requestLoader.Complete -= LoaderOnComplete;
			requestLoader.Error -= LoaderOnError;

			// The error code is read before the field is cleared, for the warning below.
			var errCode = _request.ErrorCode;
			_request = null;

			var url = Config.Instance.GetUrl(UrlType.LOCALE);
			// Retry order, traced: if the URL changed since Start, it retries at once. Otherwise a
			// failure in state None moves to TryUseReserve and retries. A failure in any other
			// state sets ReserveFailed and raises Error.
			if (url != _requestUrl)
			{
				Tracer.LogWarning(string.Format("Base cdn url get status failed:{0}", requestLoader.ErrorCode), TagType.LOADER);
				Start();
				return;
			}
			if(Config.Instance.CdnConnectionState == ReserveConnectionState.None )
			{
				Config.Instance.CdnConnectionState = ReserveConnectionState.TryUseReserve;
				Tracer.LogWarning(string.Format("Base cdn url get status failed: ERROR_CODE = " + errCode), TagType.LOADER);
				Start();
				return;
			}

			Config.Instance.CdnConnectionState = ReserveConnectionState.ReserveFailed;

			if (Error != null)
			{
				Error(this);
			}
		}

		private void LoaderOnComplete(HttpRequest requestLoader)
		{
			requestLoader.Complete -= LoaderOnComplete;
			requestLoader.Error -= LoaderOnError;

			// A success after falling back is recorded as ReserveSuccess; a success in any other
			// state leaves the state unchanged.
			if (Config.Instance.CdnConnectionState == ReserveConnectionState.TryUseReserve)
				Config.Instance.CdnConnectionState = ReserveConnectionState.ReserveSuccess;
			OnLoaded(requestLoader.ResponseBody);
			_request = null;
		}

		public void Stop()
		{
			if (_request != null)
			{
				_request.Stop();
			}
		}

		private void OnLoaded(string text)
		{
			var error = false;

			try
			{
				// Previously loaded locale strings are unloaded before the new dictionary is
				// added.
				Converter.UnloadLocales();
				var dic = JsonReader.Deserialize<System.Collections.Generic.Dictionary<string, string>>(text);
				Locale.AddStrings(dic);
			}
			catch (Exception e)
			{
				// In LOCAL and EDITOR loader modes a parse failure is swallowed and Complete is
				// still raised. In other modes the cached locale response is dropped, so a later
				// request fetches it again, and Error is raised.
				if (Config.Instance.ResourceLoaderType != Elravan.Rambo.Resources.ResourceLoaderType.LOCAL &&
				    Config.Instance.ResourceLoaderType != Elravan.Rambo.Resources.ResourceLoaderType.EDITOR)
				{
					WebRequestFactory.Instance.ClearCachedItem(Config.Instance.GetUrl(UrlType.LOCALE));
					Tracer.LogError(e.Message + e.StackTrace, TagType.ERROR);
					error = true;
				}
			}

			if (error)
			{
				if (Error != null)
				{
					Error(this);
				}
			}
			else
			{
				if (Complete != null)
				{
					Complete(this);
				}
			}
		}

		private string GetUrl()
		{
			switch (Config.Instance.ResourceLoaderType)
			{
			case Elravan.Rambo.Resources.ResourceLoaderType.LOCAL:
			case Elravan.Rambo.Resources.ResourceLoaderType.EDITOR:
				return string.Format("Assets/Locales/{0}.json", Locale.Current.Shortcut);
			case Elravan.Rambo.Resources.ResourceLoaderType.WEB_START:
			case Elravan.Rambo.Resources.ResourceLoaderType.WEB:
				return string.Format("{0}{1}", Config.Instance.ActiveCdnUrl, Config.Instance.LocaleUrl);
			default:
				return null;
			}
		}

		private HttpRequest _request;
		private string _requestUrl;
	}
}
