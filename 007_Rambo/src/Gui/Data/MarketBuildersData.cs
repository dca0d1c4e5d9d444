/*
 * Market entry for builders; its DefId is taken from the wrapped builders model.
 */
using Rambo.Models;

namespace Rambo.Gui.Data
{
    public class MarketBuildersData : MarketElementData
    {
        public readonly BuildersBaseModel BuildersBaseModel;

        public MarketBuildersData(BuildersBaseModel buildersBaseModel) 
            : base(buildersBaseModel.DefId, null, -1)
        {
            BuildersBaseModel = buildersBaseModel;
        }
    }
}
