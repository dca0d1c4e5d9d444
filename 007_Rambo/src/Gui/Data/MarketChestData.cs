/*
 * Market entry for a chest, with a premium element type that SetType can change after
 * construction.
 */
using Rambo.Gui.Controllers;

namespace Rambo.Gui.Data
{
    class MarketChestData : MarketElementData
    {
        public PremiumMarketContent.PremiumElementType Type;
        
        public MarketChestData(string defId, PremiumMarketContent.PremiumElementType type) 
            :base(defId, null, -1)
        {
            SetType(type);
        }

        public void SetType(PremiumMarketContent.PremiumElementType type)
        {
            Type = type;
        }

        public override bool Equals(string data)
        {
            if (data == null) return false;
            // Both strings are lowercased, so this is a case-insensitive substring test. For
            // example, "gold" matches the DefId "Chest_Gold".
            return DefId.ToLower().IndexOf(data.ToLower()) != -1;
        }
    }
}
