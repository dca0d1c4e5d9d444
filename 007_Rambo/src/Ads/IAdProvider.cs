/*
 * Contract for one ad provider. Callers register content options and call Init, then check
 * availability, Show and Claim. Events report availability changes with a bool, granted rewards,
 * and closed ads, each carrying the AdContentOptionDef concerned.
 */
using System;
using Elravan.Common;
using lanvetor.rambo.defData;

namespace Rambo.Ads
{
    public interface IAdProvider : IServiceBase
    {
        event Action<System.Collections.Generic.List<AdContentOptionDef>,bool> AdAvailableEvent;
        event Action<AdContentOptionDef> RewardEvent;
        event Action<AdContentOptionDef,bool> AdClosedEvent;
        System.Collections.Generic.Dictionary<string, AdContentOptionDef> ContentOptions { get; }
        bool IsAdAvailable(AdContentOptionDef adContent);
        void AddContentOption(lanvetor.rambo.defData.AdContentOptionDef placement);
        void Init();
        void Show(AdContentOptionDef adContent);
        void Claim(AdContentOptionDef adContent);
        string Provider { get; }
    }
}
