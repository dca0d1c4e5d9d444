/*
 * Two test ad providers that fake an ad network with timers and in-game dialogs. Each one reports
 * its content options as available two seconds after Init. It hides availability while its dialog
 * is up and restores it through a five-second coroutine. The offerwall variant rewards either at
 * once or after a delay chosen in its dialog, and it refills only on close. The video variant
 * rewards when its dialog reports the ad as watched, and it refills after both reward and close.
 */
using System.Collections;
using System.Collections.Generic;
using lanvetor.rambo.defData;
using Elravan.Common;
using Elravan.Log;
using Elravan.SharedLogic;
using Elravan.Utils;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Ads.Test;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Ads
{
	public class TestOfferwallManager : AdProvider, ITestOfferwallManager
	{
		/// <summary>
		/// This is the only input to IsAdAvailable, which gives the same answer for every content
		/// option. It is false from construction until the init coroutine runs, and again from each
		/// Show until a refill coroutine ends.
		/// </summary>
		private bool _isAdAvailble;

		public override void Init()
		{
			base.Init();
			StartCoroutine(onInitWait());
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			Tracer.Log("TestAd Manager Terminated", TagType.Ad);
		}

		public override bool IsAdAvailable(AdContentOptionDef args)
		{
			return _isAdAvailble;
		}

		public override string Provider
		{
			get { return "testAdOfferwall"; }
		}

		public override void Show(AdContentOptionDef args)
		{
			Tracer.Log("Showing ad", TagType.Ad);

			// Cleared before base.Show, so any availability check made while the dialog is open
			// answers false.
			_isAdAvailble = false;
			base.Show(args);

			// The handlers are attached to the dialog instance returned by this call.
			var dialog = Use<IGuiManager>().ShowDialog<TestAdOfferWallDialog>();
			dialog.OnAdCloseEvent += OnClosed;
			
			dialog.OnOfferCompleteNowEvent += Dialog_OnOfferCompleteNowEvent;
			dialog.OnOfferCompleteWaitEvent += Dialog_OnOfferCompleteWaitEvent;
		}

		/// <summary>
		/// Waits the given number of seconds before rewarding; for example, 30 means the reward
		/// fires 30 s later. The reward amount is not used here.
		/// </summary>
		private void Dialog_OnOfferCompleteWaitEvent(int reward, int second)
		{
			StartCoroutine(RewardAfterSeconds(second));
		}

		private void Dialog_OnOfferCompleteNowEvent(int reward)
		{
			OnReward();
		}

		protected void OnWatched()
		{
		}

		protected override void OnReward(bool checkIsWatched = true)
		{
			_isWatched = false;
			base.OnReward();
			Tracer.Log("TestAdfferWall Reward:", TagType.Ad);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			StartCoroutine(RequestOfferwall());
		}

		private IEnumerator onInitWait()
		{
			yield return new WaitForSeconds(2.0f);
			var result = new List<AdContentOptionDef>();
			// Every configured content option is reported, since this provider does not tell
			// options apart.
			result.AddRange(ContentOptions.Values);
			_isAdAvailble = true;
			OnAdAvailable(result, _isAdAvailble);

			yield return null;
		}

		private IEnumerator RequestOfferwall()
		{
			yield return new WaitForSeconds(5.0f);
			_isAdAvailble = true;
			var result = new List<AdContentOptionDef>();
			result.AddRange(ContentOptions.Values);
			OnAdAvailable(result, true);
			yield return null;
		}

		IEnumerator RewardAfterSeconds(int seconds)
		{
			yield return new WaitForSeconds(seconds);
			OnReward();
			yield return null;
		}
	}




	class TestVideoAdManager : AdProvider, ITestVideoAdManager
	{
		private bool _isAdAvailble;
		public override void Init()
		{
			Tracer.Log("test ad provider inilized ", TagType.Ad);
			base.Init();
			StartCoroutine(onInitWait());
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			Tracer.Log("TestAd Manager Terminated",TagType.Ad);
		}

		public override bool IsAdAvailable(AdContentOptionDef args)
		{
			return _isAdAvailble;
		}

		public override string Provider
		{
			get { return "testVideoAd"; }
		}

		public override void Show(AdContentOptionDef args)
		{
			Tracer.Log("Showing ad",TagType.Ad);
			_isAdAvailble = false;
			base.Show(args);
			var adDialog = Use<IGuiManager>().ShowDialog<TestAdDialog>();
			adDialog.OnAdWatchedEvent += OnReward;
			adDialog.OnCloseEvent += OnClosed;
		}

		/// <summary>
		/// Starts a refill, as OnClosed also does. A reward followed by a close therefore schedules
		/// two availability reports, each five seconds after its trigger.
		/// </summary>
		protected override void OnReward(bool checkIsWatched = true)
		{
			base.OnReward();
			StartCoroutine(RequestVideo());
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			StartCoroutine(RequestVideo());
		}

		private IEnumerator onInitWait()
		{
			yield return new WaitForSeconds(2.0f);
			var result = new List<AdContentOptionDef>();
			result.AddRange(ContentOptions.Values);
			_isAdAvailble = true;
			OnAdAvailable(result, _isAdAvailble);

			yield return null;
		}

		private IEnumerator RequestVideo()
		{
			yield return new WaitForSeconds(5.0f);
			_isAdAvailble = true;
			var result = new List<AdContentOptionDef>();
			result.AddRange(ContentOptions.Values);
			OnAdAvailable(result, _isAdAvailble);
			yield return null;
		}
	}
}
