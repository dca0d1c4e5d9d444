/*
 * Downloads the bundle manifest text and checks that it is a non-empty JSON array of BundleInfo,
 * using the base/reserve CDN state on Config. In LOCAL and EDITOR loader modes no request is made
 * and Manifest is an empty builder. Errors, including a bad manifest body, go through
 * RequestOnError, which either re-runs OnExecute or reports a LoadingNodeFailedException.
 */
using System;
using System.Text;
using Rambo.Configuration;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Elravan.Rambo.Resources;
using Elravan.Log;
using Elravan.Resources;
using Elravan.Server;
using Elravan.Network;
using JsonFx.Json;

namespace Rambo.Initialization.Tasks
{
	public class LoadManifestTaskAsync : LoadingNodeAsync
	{
		private HttpRequest _request;
		private string _requestUrl;

		public LoadManifestTaskAsync()
		{
		}

		protected override float GetTotalVolume()
		{
			return 900;
		}

		public override string ErrorCode { get { return "LMT"; } }

		public System.Text.StringBuilder Manifest {get;private set;}

		protected override void OnExecute()
		{
			if (Config.Instance.ResourceLoaderType == ResourceLoaderType.LOCAL ||
			    Config.Instance.ResourceLoaderType == ResourceLoaderType.EDITOR)
			{
				Manifest = new StringBuilder(string.Empty);
				OnComplete();
				return;
			}

			// Resetting a previous ReserveFailed lets this run fall back to the reserve once more;
			// retries re-enter here through OnExecute.
			if (Config.Instance.CdnConnectionState == ReserveConnectionState.ReserveFailed)
				Config.Instance.CdnConnectionState = ReserveConnectionState.None;

			_requestUrl = Config.Instance.GetUrl(UrlType.MANIFEST);

			_request = new HttpRequest(UrlType.MANIFEST, "manifest", "GET", 1);
			_request.PrintLoadedData = false;
			_request.Complete += RequestOnComplete;
			_request.Error += RequestOnError;
			_request.Start();
		}

		private void RequestOnError(HttpRequest task)
		{
			task.Complete -= RequestOnComplete;
			task.Error -= RequestOnError;

			var url = Config.Instance.GetUrl(UrlType.MANIFEST);
			// A changed URL means Config switched addresses since the request started, so it
			// retries without touching the state. Otherwise None escalates to TryUseReserve with a
			// retry, and any other state ends in ReserveFailed and failure.
			if (url != _requestUrl)
			{
				Tracer.LogWarning(string.Format("Base cdn url get status failed:{0}", task.ErrorCode), TagType.LOADER);
				OnExecute();
				return;
			}
			if (Config.Instance.CdnConnectionState == ReserveConnectionState.None)
			{
				Config.Instance.CdnConnectionState = ReserveConnectionState.TryUseReserve;
				Tracer.LogWarning(string.Format("Base cdn url get status failed:{0}", task.ErrorCode), TagType.LOADER);
				OnExecute();
				return;
			}

			Config.Instance.CdnConnectionState = ReserveConnectionState.ReserveFailed;

			OnError(new LoadingNodeFailedException(this, null));
		}

		private void RequestOnComplete(HttpRequest task)
		{
			// Manifest is set before validation, so it keeps the received text even when
			// validation fails.
			Manifest = new StringBuilder(_request.ResponseBody);

			task.Complete -= RequestOnComplete;
			task.Error -= RequestOnError;

			try
			{
				var manifestText = Manifest.ToString().Trim();
				if (manifestText.Length <= 0)
				{
					throw new InvalidOperationException("Empty manifest loaded");
				}

				// Parsing proves the text is valid JSON. A throw here, like an empty or
				// whitespace-only body, is marked JSON_BAD_FORMAT and handled as a request error,
				// which may trigger the reserve retry.
				var bundles = JsonReader.Deserialize<BundleInfo[]>(manifestText);
			}
			catch (Exception e)
			{
				var errorMessage = string.Format("Parse manifest error:{0}", e);
				Tracer.LogWarning(errorMessage, TagType.LOADER);

				task.SetError(LoaderErrorCode.JSON_BAD_FORMAT, errorMessage);
				RequestOnError(task);
				return;
			}

			if (Config.Instance.CdnConnectionState == ReserveConnectionState.TryUseReserve)
				Config.Instance.CdnConnectionState = ReserveConnectionState.ReserveSuccess;

			OnComplete();
		}

		public void Stop()
		{
			if (_request != null)
			{
				_request.Stop();
			}
		}
	}
}
