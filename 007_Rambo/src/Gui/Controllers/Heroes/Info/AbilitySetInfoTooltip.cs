/*
 * Builds one row per rank of the first ability set bonus in the defs, and destroys earlier rows
 * before rebuilding. Each row shows its rank index, the running total of abilities up to that
 * rank, and the rank's ability level.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Heroes.Info
{
    public class AbilitySetInfoTooltip : HelpTooltipContentBase
    {
        [SerializeField]
        private AbilitySetTooltipRankElement _prefab;
        [SerializeField]
        private GameObject _rankContainer;

        private readonly List<AbilitySetTooltipRankElement> _items = new List<AbilitySetTooltipRankElement>();

        public void Init(ISharedLogic logic)
        {
            Clear();

            // Only the first dictionary entry is used; an empty dictionary makes First throw.
            var set = logic.Defs.heroAbilitySetBonuses.First().Value;
            var abilities = set.abilities.ToList();

            for (var i = 0; i < set.ranks.Length; i++)
            {
                if (set.ranks[i].abilities != null)
                {
                    // Counts accumulate: with 3 base abilities and ranks adding 2, none and 1, the
                    // rows get 5, 5 and 6.
                    abilities.AddRange(set.ranks[i].abilities);
                }
                
                var item = _prefab.gameObject.InstantiateInParent<AbilitySetTooltipRankElement>(_rankContainer);
                _items.Add(item);
                item.Init(i, abilities.Count, set.ranks[i].abilitiesLevel);
            }
        }

        private void Clear()
        {
            foreach (var item in _items)
            {
                Destroy(item.gameObject);
            }
            
            _items.Clear();
        }
    }
}
