/*
 * Rewarded video ad provider built on the IronSource SDK. Setup in OnContainerSet requires the
 * configured platform key and subscribes to the SDK's static rewarded-video events. It then
 * initializes the agent for rewarded video and offerwall with the current user id, and
 * re-initializes after each completed auth. SDK callbacks are turned into the base provider's
 * reward, close and availability calls. After a close or a failed show, availability is read again
 * from the agent, so listeners learn whether another video is ready.
 */
using Elravan.Auth;
using Elravan.Common;
using Rambo.Configuration;
using Elravan.Log;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using System;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an IronSourceEvents component alongside this one.
/// </summary>
[CreateMonoObject("IronSourceEvents", true)]
[RequireComponent(typeof(IronSourceEvents))]
public class IronSourceVideoAdService : Rambo.Ads.AdProvider, IIronSourceVideoAdService
{

    public string Key
    {
        get { return Config.Instance.AdPlatformKey; }
    }
		public override void OnContainerSet()
		{
			base.OnContainerSet();

			// Throws before any SDK call, so an empty key stops setup without subscribing
			// anything.
			if (string.IsNullOrEmpty(Key))
			{
				throw new ArgumentNullException("AdPlatformKey is null");
			}

			Tracer.Log(string.Format("IS: init"), TagType.Ad);

			//Add AdInfo Rewarded Video Events
			IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
			IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
			IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
			IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
			IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
			IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
			IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

			IronSource.Agent.shouldTrackNetworkState(true);
			IronSource.Agent.validateIntegration();
			IronSource.Agent.setConsent(true);
			IronSource.Agent.setUserId(Use<ISharedLogic>().Data.self.userId);
      IronSource.Agent.init(Key, new[] { IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.OFFERWALL });
    
            // After every completed auth, UpdateUserId sets the user id current at that time and
            // calls init again.
            Use<IAuthManager>().AuthComplete += UpdateUserId;
      
    }

  private void UpdateUserId(AuthData auth)
  {
    IronSource.Agent.setUserId(Use<ISharedLogic>().Data.self.userId);
    IronSource.Agent.init(Key, new[] { IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.OFFERWALL });
  }

  /// <summary>
  /// Pushes the current user id to the SDK as its dynamic user id; Show calls this just before each
  /// video.
  /// </summary>
  public void ReSetUserId()
    {
        string userId = Use<ISharedLogic>().Data.self.userId;
        IronSource.Agent.setDynamicUserId(userId);
				Tracer.Log(string.Format("IS: setUserId: '{0}', AdvertisingId: '{1}'", userId, IronSource.Agent.getAdvertiserId()), TagType.Ad);
    }

		private void RewardedVideoAdShowFailedEvent(IronSourceError obj)
		{
			Tracer.LogWarning(string.Format("IS: ad show error: {0}", obj), TagType.Ad);

			// The last video offer data is cleared through shared logic first. The close and the
			// availability refresh run only inside the callback passed to that command.
			Use<ISharedLogic>().Commands.ClearLastVideoOfferData(
				() =>
				{
					OnClosed();
					RewardedVideoAvailabilityChangedEvent(IronSource.Agent.isRewardedVideoAvailable());
				});
		}

		void RewardedVideoAdRewardedEvent(IronSourcePlacement obj)
		{
		  Tracer.Log(string.Format("IS: ad show completed. Need reward: {0}:{1}:{2}", obj.getPlacementName(), obj.getRewardName(), obj.getRewardAmount()), TagType.Ad);
		  	OnReward();
		}

		//Invoked when the end of a video has been reached.
		//You can use this event to update your UI.
		void RewardedVideoAdEndedEvent()
		{
		  Tracer.Log(string.Format("IS: video ended."), TagType.Ad);
		}

		//Invoked when the Rewarded Video starts playing.
		void RewardedVideoAdStartedEvent()
		{
		  Tracer.Log(string.Format("IS: video started."), TagType.Ad);
		}

		//Invoked when the video ad changes its availability.
		void RewardedVideoAvailabilityChangedEvent(bool isAbailable)
		{
		  Tracer.Log(string.Format("IS: video available={0}", isAbailable), TagType.Ad);
		  
			var availableContent = new System.Collections.Generic.List<AdContentOptionDef>();
			availableContent.AddRange(ContentOptions.Values);
			// The agent's single flag is applied to every content option.
			OnAdAvailable(availableContent, isAbailable);
		}

		//Invoked when the Video Ad view is about to be closed.
		//Your activity will now regain its focus.
		void RewardedVideoAdClosedEvent()
		{
		  Tracer.Log(string.Format("IS: video closed."), TagType.Ad);
		  // RequestAward runs before the base close handling, and availability is read from the
		  // agent last, after the close.
		  RequestAward();
  
	  	OnClosed();
			
			RewardedVideoAvailabilityChangedEvent(IronSource.Agent.isRewardedVideoAvailable());
		}

		void RewardedVideoAdOpenedEvent()
		{
		  Tracer.Log(string.Format("IS: video opened."), TagType.Ad);
		}

		void OnApplicationPause(bool pauseStatus)
		{
		  IronSource.Agent.onApplicationPause(pauseStatus);
		}

		//вернет true только если рекламу можно показать
		public override bool IsAdAvailable(AdContentOptionDef adContent)
		{
		    // Returns false for options assigned to another provider, even when a video is loaded;
		    // the option's provider name must equal "ironSourceAdVideo" exactly.
		    return (adContent.adProvider == Provider) && (IronSource.Agent.isRewardedVideoAvailable());
		}

		/// <summary>
		/// Show Ads
		/// </summary>
		public override void Show(AdContentOptionDef adContent)
		{
			var isAvailable = IronSource.Agent.isRewardedVideoAvailable();
			Tracer.Log(string.Format("IS: video Show {0}", isAvailable), TagType.Ad);
			// When no video is loaded, Show returns without touching the user id or calling
			// base.Show.
			if (!isAvailable)
			  return;

			ReSetUserId();

			// The option's placementType selects the SDK placement, and base.Show runs only after
			// the SDK show call.
			IronSource.Agent.showRewardedVideo(adContent.placementType);
			base.Show(adContent);
		}

    public override string Provider
    {
        get { return "ironSourceAdVideo"; }
    }

}
