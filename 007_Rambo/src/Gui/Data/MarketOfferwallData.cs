/*
 * Market entry for the offerwall, identified by DefId alone.
 */
namespace Rambo.Gui.Data
{
    public class MarketOfferwallData : MarketElementData
    {
        public MarketOfferwallData(string defId) : base(defId, null, -1)
        {
        }
    }
}
