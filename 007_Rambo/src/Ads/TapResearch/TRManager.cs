using Elravan.Log;
using lanvetor.rambo.defData;

namespace Rambo.Ads.TapResearch
{
    /// <summary>
    /// TapResearch survey offerwall. The survey SDK is not part of this build, so no survey is ever
    /// available and a Show does nothing.
    /// </summary>
    public class TRManager : AdProvider, ITRManager
    {
        public override string Provider => AdsConstants.TapResearchOfferwallServiceName;

        public override bool IsAdAvailable(AdContentOptionDef adContent)
        {
            return false;
        }

        public override void Show(AdContentOptionDef adContent)
        {
            Tracer.Log("TR: no survey available: " + adContent.id, TagType.Ads);
        }
    }
}
