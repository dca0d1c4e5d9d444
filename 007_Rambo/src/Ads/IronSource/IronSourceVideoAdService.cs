/*
 * Runs the ironSource rewarded video. OnContainerSet checks the platform key, hooks the SDK's
 * rewarded video events, sets the user id and initializes the SDK for rewarded video and offer
 * wall. It also forwards auth completion and app pause and resume to the SDK. After that the SDK
 * drives the flow: availability changes go to OnAdAvailable for all placements, a rewarded event
 * calls OnReward(true), and a close or a failed show reports closing and queries availability
 * again. Show plays a video only when the SDK has one ready, after refreshing the dynamic user id.
 */
using System;
using JetBrains.Annotations;
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Common;
using Elravan.EditorShared;
using Elravan.Log;
using Elravan.Social;
using Rambo.Configuration;
using Rambo.Gui;
using Rambo.SharedLogic;
using RSG;

using lanvetor;
using lanvetor.rambo.defData;

using Config = Rambo.Configuration.Config;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Ads.IronSource
{
    public class IronSourceVideoAdService : AdProvider, IIronSourceVideoAdService, IEventSubscriber
    {
        /// <summary>
        /// The key is read from the config on each access. OnContainerSet throws if it is null or
        /// empty.
        /// </summary>
        public string Key => Config.Instance.AdPlatformKey;
            
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // This check runs before any SDK event is hooked or init is called, so a missing key
            // leaves the service unsubscribed.
            if (string.IsNullOrEmpty(Key))
            {
                throw new System.ArgumentNullException("AdPlatformKey is null");
            }

            Tracer.Log($"IS: init", TagType.Ads);
            
            //Add Rewarded Video Events
            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

            global::IronSource.Agent.shouldTrackNetworkState(true);
            global::IronSource.Agent.validateIntegration();
            global::IronSource.Agent.setConsent(true);
            // The user id is set before init. UpdateUserId repeats both steps after each completed
            // auth.
            global::IronSource.Agent.setUserId(Use<ISharedLogic>().Data.self.userId);
            global::IronSource.Agent.init(Key, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.OFFERWALL);
            Use<IAuthManager>().AuthComplete += UpdateUserId;
            
            // Pause and resume events are passed to the SDK's onApplicationPause as true and
            // false.
            Use<IEventDispatcher>().Subscribe<ApplicationPaused>(this, OnApplicationPause);
            Use<IEventDispatcher>().Subscribe<ApplicationResumed>(this, OnApplicationResumed);
        }
            
        private void UpdateUserId(AuthData auth)
        {
            global::IronSource.Agent.setUserId(Use<ISharedLogic>().Data.self.userId);
            global::IronSource.Agent.init(Key, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.OFFERWALL); 
        }
            
        public void ReSetUserId()
        {
            var shr = Use<ISharedLogic>();
            var selfId = shr.Data.self.userId;
            global::IronSource.Agent.setDynamicUserId(selfId);
            Tracer.Log($"IS: setUserId: '{selfId}', AdvertisingId: '{(global::IronSource.Agent.getAdvertiserId())}'", TagType.Ads);
        }

        private void RewardedVideoAdShowFailedEvent(IronSourceError obj)
        {
            Tracer.LogWarning($"IS: ad show error: {obj}", TagType.Ads);
            // A failed show first clears the last video offer data. Only its callback,
            // OfferCryEnded, then reports closing and refreshes availability.
            Use<ISharedLogic>().Commands.ClearLastVideoOfferData(OfferCryEnded);
        }

        void OfferCryEnded()
        {
            OnClosed();
            RewardedVideoAvailabilityChangedEvent(global::IronSource.Agent.isRewardedVideoAvailable());
        }

        private void RewardedVideoAdRewardedEvent(IronSourcePlacement placment)
        {
            Tracer.Log($"IS: ad show completed. Need reward: " +
                       $"{placment.getPlacementName()}:" +
                       $"{placment.getRewardName()}:" +
                       $"{placment.getRewardAmount()}", TagType.Ads);
            // The reward is reported only here. The placement name, reward name and amount are
            // just logged.
            OnReward(true);
        }

        private void RewardedVideoAdEndedEvent()
        {
            Tracer.Log($"IS: video ended.", TagType.Ads);
        }

        private void RewardedVideoAdStartedEvent()
        {
            Tracer.Log($"IS: video started.", TagType.Ads);
        }

        /// <summary>
        /// The same flag is applied to all registered placements, copied into a new list.
        /// </summary>
        private void RewardedVideoAvailabilityChangedEvent(bool isAbailable)
        {
            Tracer.Log($"IS: video available={isAbailable}", TagType.Ads);
            var list = new System.Collections.Generic.List<AdContentOptionDef>();

            list.AddRange(ContentOptions.Values);
            OnAdAvailable(list, isAbailable);
        }

        private void RewardedVideoAdClosedEvent()
        {
            Tracer.Log($"IS: video closed.", TagType.Ads);
            // On close, the award is requested before closing is reported and availability is
            // queried again.
            RequestAward();
            OnClosed();
            RewardedVideoAvailabilityChangedEvent(global::IronSource.Agent.isRewardedVideoAvailable());
        }

        private void RewardedVideoAdOpenedEvent()
        {
            Tracer.Log($"IS: video opened.", TagType.Ads);
        }
            
        private void OnApplicationPause(ApplicationPaused args)
        {
            global::IronSource.Agent.onApplicationPause(true);
        }

        private void OnApplicationResumed(ApplicationResumed args)
        {
            global::IronSource.Agent.onApplicationPause(false);
        }
            
            
        public override bool IsAdAvailable(AdContentOptionDef adContent)
        {
            // A placement with the provider ironSourceOfferwall returns false here even when a
            // video is ready.
            var available = global::IronSource.Agent.isRewardedVideoAvailable();
            return (adContent.adProvider == Provider) && available;
        }

        public override void Show(AdContentOptionDef adContent)
        {
            bool available = global::IronSource.Agent.isRewardedVideoAvailable();
            Tracer.Log($"IS: video Show {available}", TagType.Ads);
            // When no video is ready, Show returns without calling base.Show.
            if (!available)
            {
                return;
            }
                
            ReSetUserId();
            global::IronSource.Agent.showRewardedVideo(adContent.placementType);
            // The base Show runs only after the SDK has been asked to show the video.
            base.Show(adContent);
        }
        
        public override string Provider => "ironSourceAdVideo";
    }
}
