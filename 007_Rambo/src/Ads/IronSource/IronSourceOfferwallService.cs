/*
 * Connects the ironSource offer wall to the shared ad provider base. OnContainerSet subscribes to
 * the shared logic's award event and to the SDK's offer wall events. Most SDK events only log.
 * Availability changes, show failures, closing and a newly added placement all pass the current
 * SDK availability to OnAdAvailable for every registered placement. Show refreshes the dynamic
 * user id before opening the wall, and awards reported by the server are registered against the
 * last added placement.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Ads.IronSource
{
    public class IronSourceOfferwallService : AdProvider, IIronSourceOfferwallService
    {
        public IronSourceOfferwallService()
        {
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Use<ISharedLogic>().OfferwallAwardReceived += OfferwallAwardReceived;
            IronSourceEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
            IronSourceEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
            IronSourceEvents.onOfferwallShowFailedEvent += OfferwallShowFailedEvent;
            IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
            IronSourceEvents.onGetOfferwallCreditsFailedEvent += GetOfferwallCreditsFailedEvent;
            IronSourceEvents.onOfferwallAvailableEvent += OfferwallAvailableEvent;
        }

        /// <summary>
        /// The same flag is applied to all placements in ContentOptions, copied into a new list.
        /// With none registered, the list is empty.
        /// </summary>
        private void OfferwallAvailableEvent(bool isAvail)
        {
            Tracer.Log($"IS: OfferwallAvailable={isAvail}", TagType.Ads);
            var list = new System.Collections.Generic.List<AdContentOptionDef>();

            list.AddRange(ContentOptions.Values);
            OnAdAvailable(list, isAvail);
        }

        private void GetOfferwallCreditsFailedEvent(IronSourceError obj)
        {
            Tracer.LogWarning($"IS: OfferwallError={obj.ToString()}", TagType.Ads);
        }

        private void OfferwallAdCreditedEvent(Dictionary<string, object> obj)
        {
            Tracer.Log($"IS: OfferwallAdCreditedEvent", TagType.Ads);
        }

        private void OfferwallShowFailedEvent(IronSourceError obj)
        {
            Tracer.LogWarning($"IS: OfferwallShowError={obj.ToString()}", TagType.Ads);
            // After a failed show, the SDK is asked again whether a wall is available, so the
            // placements reflect its current state.
            OfferwallAvailableEvent(global::IronSource.Agent.isOfferwallAvailable());
        }

        private void OfferwallOpenedEvent()
        {
            Tracer.Log($"IS: OfferwallOpenedEvent", TagType.Ads);
        }

        private void OfferwallClosedEvent()
        {
            Tracer.Log($"IS: OfferwallClosedEvent", TagType.Ads);
            // On close, availability is queried again before the base is told the wall closed and
            // before the award is requested.
            OfferwallAvailableEvent(global::IronSource.Agent.isOfferwallAvailable());
            OnClosed();
            RequestAward();
        }
            
        private void OfferwallAwardReceived(int arg1, string arg2)
        {
            // Awards that arrive before any placement was added are dropped without being
            // registered.
            if (ShowingContent != null)
            {
                Tracer.Log("Server: OfferwallAwardReceived: " + arg1 + ", " + arg2, TagType.Ads);
                Manager.RegisterReward(arg1, ShowingContent);
            }
        }

        public override void AddContentOption(AdContentOptionDef placement)
        {
            base.AddContentOption(placement);
                
            // The newest placement becomes the one that awards are credited to, replacing any
            // earlier one.
            ShowingContent = placement;
            OfferwallAvailableEvent(global::IronSource.Agent.isOfferwallAvailable());
        }

        public override void Show(AdContentOptionDef adContent)
        {
            Tracer.Log("IS: Show offerWall: " + adContent.id + " with placment id: ", TagType.Ads);
            base.Show(adContent);
            ReSetUserId();
            global::IronSource.Agent.showOfferwall();
        }

        private void ReSetUserId()
        {
            var shr = Use<ISharedLogic>();
            var selfId = shr.Data.self.userId;
            global::IronSource.Agent.setDynamicUserId(selfId);
            Tracer.Log($"IS: setUserId: '{selfId}', AdvertisingId: '{(global::IronSource.Agent.getAdvertiserId())}'", TagType.Ads);
        }
            
        public override bool IsAdAvailable(AdContentOptionDef adContent)
        {
            // Both the provider name and the SDK must agree. For example, a placement for
            // ironSourceAdVideo returns false even when a wall is ready.
            return (adContent.adProvider == Provider) && 
                   global::IronSource.Agent.isOfferwallAvailable();
        }

        public override string Provider => "ironSourceOfferwall";
    }
}
