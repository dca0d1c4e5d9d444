/*
 * Computes the real-currency price of the hero-boost materials a purchase needs beyond what the
 * player and their clan membership hold. Process first builds the deficit per material, then sums
 * each missing amount times that material's realCost from the defs.
 */
using System.Collections.Generic;
using System.Linq;

using Rambo.SharedLogic;

namespace Rambo.Tools
{
    public class MaterialSpendTool
    {
        private ISharedLogic _logic;
        private Dictionary<string, int> _materialCost;
        private int _realCostTotal = 0;

        public MaterialSpendTool(Dictionary<string, int> materialCost, ISharedLogic logic)
        {
            _materialCost = materialCost;
            _logic = logic;
        }

        public int Process()
        {
            Dictionary<string, int> deficit = GetDeficitResources();

            // Returns 0 when nothing is missing.
            return GetTotalRealCost(deficit);
        }

        /// <summary>
        /// Searches for resources that hero has enough(or nothing has at all) and fill the deficit dictionary with resources that user needs to buy
        /// </summary>
        /// <returns>Resources that user needs to buy</returns>
        public Dictionary<string, int> GetDeficitResources()
        {
            var heroBoostConsumables = _logic.Data.self.heroBoostConsumables;
            // With no clan, or no clan consumables for this member, an empty clan stock is used;
            // the member lookup assumes the user is in the clan.
            Dictionary<string, int> clanBoostConsumables = _logic.Clan == null || _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables == null
                ? new Dictionary<string, int>() : _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables;
            Dictionary<string, int> deficitResources = new Dictionary<string, int>();

            if (heroBoostConsumables != null)
            {
                foreach (var kv in _materialCost)
                {
                    // Example: cost 10, own 4, clan 3 gives a deficit of 3; owning 12 gives -2 and
                    // the material is left out.
                    int value = heroBoostConsumables.ContainsKey(kv.Key) ? kv.Value - heroBoostConsumables[kv.Key] : kv.Value;

                    // Clan stock is used only when the player's own stock falls short.
                    if (value > 0 && clanBoostConsumables.ContainsKey(kv.Key))
                    {
                        value -= clanBoostConsumables[kv.Key];
                    }

                    if (value > 0)
                    {
                        deficitResources[kv.Key] = value;
                    }
                }
            }
            else
            {
                // Without any player stock, the full cost dictionary itself is returned and clan
                // stock is ignored.
                return _materialCost;
            }

            return deficitResources;
        }

        private int GetTotalRealCost(Dictionary<string, int> deficit)
        {
            if(deficit.Count <= 0)
                return 0;

            // Each deficit key must exist in the defs with a realCost set; e.g. {a: 3} at realCost
            // 5 gives 15.
            return deficit.Sum(z => _logic.Defs.heroBoostConsumables[z.Key].realCost.Value * z.Value);
        }
    }
}
