/*
 * Drives the Fyber offer wall. A wall is requested whenever a placement is added or an ad starts.
 * When an ad finishes, a success schedules a delayed state sync and any other status is logged as
 * an error, and closing is reported either way. Rewards arrive separately through the shared
 * logic's OfferwallAwardReceived event, which is subscribed in Init and removed in OnDispose. They
 * are registered with Manager against the current placement.
 */
using System.Collections;
using FyberPlugin;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Ads.Fyber
{
    public class FyberOfferwallManager : FyberManager, IFyberOfferwallManager
    {
        public FyberOfferwallManager()
        {
        }

        protected override AdFormat AdFormat => AdFormat.OFFER_WALL;

        public override void Init()
        {
            base.Init();
            SharedLogic.OfferwallAwardReceived += OfferwallAwardReceived;
        }

        protected override void OnDispose()
        {
            SharedLogic.OfferwallAwardReceived -= OfferwallAwardReceived;
            base.OnDispose();
        }

        public override void AddContentOption(AdContentOptionDef placement)
        {
            base.AddContentOption(placement);

            // Later rewards are credited to this placement. Until one is set, awards are ignored.
            ShowingContent = placement;
            RequestOfferwall();
        }

        private void RequestOfferwall()
        {
            // No new request is made while an ad is already available.
            if (IsFyberAdAvailable)
            {
                return;
            }

            OfferWallRequester.Create().CloseOnRedirect(false).Request();
        }

        public override string Provider => "fyberOfferwall";

        public override void OnAdStarted(Ad ad)
        {
            base.OnAdStarted(ad);
            RequestOfferwall();
        }

        public override void OnAdFinished(AdResult result)
        {
            base.OnAdFinished(result);

            if (result.Status == AdStatus.OK)
            {
                // The game state batch is sent after one second rather than at once.
                StartCoroutine(RequestCurrency(1));
            }
            else
            {
                LogError("An unknown error has occurred");
            }

            OnClosed();
        }
        
        private IEnumerator RequestCurrency(float delay)
        {
            yield return new WaitForSeconds(delay);
            GameStateManager.SendBatch(true); 
        }

        private void OfferwallAwardReceived(int amount, string currency)
        {
            if (ShowingContent != null)
            {
                Log("OfferwallAwardReceived from server: " + amount + ", " + currency);
                Manager.RegisterReward(amount, ShowingContent);
            }
        }
    }
}
