/*
 * Relays ads manager events to one callback: the constructor subscribes to the availability,
 * reward and close events, and each of them, whatever placement it concerns, invokes onAdChanged.
 * The placement is used only by IsAvailable. Dispose must be called to unsubscribe, or the manager
 * keeps the watcher and its callback alive.
 */
using UnityEngine;
using System;
using lanvetor.rambo.gameData;

using Rambo;

namespace Rambo.Ads
{
	public class AdWatcher
	{
		public AdWatcher(AdsManager.AdPlacements placement, Action onAdChanged = null)
		{
			this.onAdChanged = onAdChanged;
			this.placement = placement;
			AdsManager.Instance.OnAdAvailableEvent += OnAdAvailble;
			AdsManager.Instance.OnRewardEvent += OnRewardAd;
			AdsManager.Instance.OnAdClosedEvent += OnAdClosed;
		}

		public void Dispose()
		{
			AdsManager.Instance.OnAdAvailableEvent -= OnAdAvailble;
			AdsManager.Instance.OnRewardEvent -= OnRewardAd;
			AdsManager.Instance.OnAdClosedEvent -= OnAdClosed;
			onAdChanged = null;
		}

		public bool IsAvailable()
		{
			return AdsManager.Instance.IsAdAvailable(placement);
		}

		private void OnAdAvailble(string placementType, bool isAvailble)
		{
			UpdateOffer();
		}

		private void OnRewardAd(VideoRewardReceivedData obj)
		{
			UpdateOffer();
		}

		private void OnAdClosed()
		{
			UpdateOffer();
		}

		private void UpdateOffer()
		{
			if(onAdChanged != null)
				onAdChanged();
		}

		private Action onAdChanged;
		private AdsManager.AdPlacements placement;
	}
}
