/*
 * Contract for managing video ads by placement. It answers availability, lists the available
 * content options, and shows an ad either by placement or by provider and content-option name. It
 * handles rewards through prize packs, preprocessing and a claim callback, and its events report
 * availability, received rewards and closing.
 */
using System;
using Elravan.Common;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using System.Collections.Generic;
using Elravan.Server;
using lanvetor.rambo.prizeReward;
using Rambo.Gui.Controllers;

namespace Rambo.Ads
{
    public interface IAdsManager : IServiceBase
    {
        event Action<string,bool> OnAdAvailableEvent;
        event Action<VideoRewardReceivedData> OnRewardEvent;
        event Action OnAdClosedEvent;
        
        bool IsAdAvailable(AdsManager.AdPlacements placement);
        List<AdContentOptionDef> GetAvailablePlacements(AdsManager.AdPlacements placement);
        /// <summary>
        /// args and adProvider default to null, so a caller may show an ad by placement alone.
        /// </summary>
        void ShowVideoAd(AdsManager.AdPlacements placement, Dictionary<string,int> args = null, string adProvider = null);
        void ShowVideoAd(string provider, string contentOption);
        void RegisterReward(int reward, AdContentOptionDef adContentOption);
        PrizeReward[] GetPrizePack(string adContentId);

        void TryPreprocessRewards(string adContentId, Action cb);
        void ClaimReward(string adContentId, Action<bool> cb);

        void Trig111();
    }
}
