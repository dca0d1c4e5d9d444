/*
 * Fetches the loading manifest from the active server and stores the chosen loading screen id in
 * Preferences, then shows the persistent loading screen bound to the progress provider. Success,
 * request error, parse error and Stop all end in Finish, so the node always completes and never
 * fails. A failed request or parse leaves the stored screen id as it was.
 */
using System;
using System.Text;
using Elravan.Gui;
using Rambo.Battle;
using Rambo.Configuration;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.TermsOfUse;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Elravan.Log;

namespace Rambo.Initialization.Tasks
{
	internal class CreateScreenLoadingTaskAsync : Rambo.Initialization.Abstract.LoadingNodeAsync
	{
		public CreateScreenLoadingTaskAsync(IGuiManager guiManager, IProgressProvider progressProvider)
		{
			_guiManager = guiManager;
			_progressProvider = progressProvider;
		}

		protected override float GetTotalVolume()
		{
			return 550;
		}

		protected override void OnExecute()
		{
			Uri baseUrl = new Uri(Config.Instance.ActiveBaseUrl);
			// Resolved as a relative URI: a base path ending in "/api/" gives
			// ".../api/get_loading_manifest", while "/api" without the slash resolves to
			// "/get_loading_manifest".
			Uri requestUri = new Uri(baseUrl, urlSuffix);
			
			_request = new UnityRequest(requestUri.ToString(), TimeOut);

			_request.Success += OnLoadSuccess;
			_request.Error += OnLoadError;
			_request.Load();
		}

		/// <summary>
		/// Disposes the request and completes the node at once, without waiting for a response.
		/// </summary>
		public void Stop()
		{
			_request.Dispose();

			Finish();
		}

		private void OnLoadError(string msg)
		{			
			Tracer.LogError("Can't load info about screen index! Url: " + _request.Url + Environment.NewLine + msg);
			Finish();
		}

		private void OnLoadSuccess(byte[] bytes)
		{
			try
			{
				string str = Encoding.UTF8.GetString(bytes);
				// Parse errors and missing fields are caught below; in both cases Finish still
				// runs.
				var info = JsonFx.Json.JsonReader.Deserialize<LoadingScreenInfo>(str);
				
				Preferences.LoadingScreenId = info.LoadingScreenId;
			}
			catch (Exception e)
			{
				Tracer.LogError("Can't parse info about screen index! " + Environment.NewLine + e);
			}

			Finish();
		}

		private void Finish()
		{
			// Reuses an existing loading screen or creates one, then points it at the shared
			// progress provider before the node completes.
			var loadingScreen = _guiManager.TryGetOrCreate<ScreenLoading>(DisplayMode.Persistent);
			loadingScreen.SetProgressProvider(_progressProvider);

			OnComplete();
		}

		public override string ErrorCode { get { return "LSLBT"; } }

		private const string urlSuffix = "get_loading_manifest";
		private const int TimeOut = 3;

		private UnityRequest _request;
		private IGuiManager _guiManager;
		private IProgressProvider _progressProvider;
	}

	/// <summary>
	/// Matches the manifest JSON: LoadingScreenId is filled by member name.
	/// </summary>
	public class LoadingScreenInfo
	{
		public string LoadingScreenId;
	}
}
