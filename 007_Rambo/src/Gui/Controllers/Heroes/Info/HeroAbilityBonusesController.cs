/*
 * Lists ability set bonuses as items instantiated under this object, whose LayoutGroup arranges
 * them. Each Init destroys the previous items and creates one item per bonus. An optional text is
 * shown when the bonus array is empty.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Info
{
    [RequireComponent(typeof(LayoutGroup))]
    public class HeroAbilityBonusesController : MonoBehaviour
    {
        [SerializeField]
        private AbilitySetBonusItem     _itemPrefab;

        [SerializeField]
        private Text                    _noBonusesText;

        private List<AbilitySetBonusItem> _items = new List<AbilitySetBonusItem>();

        /// <summary>
        /// Works out the hero's set bonuses through the abilities helper, then renders them like
        /// the array overload.
        /// </summary>
        public void Init(Hero hero, bool isOwnHero, ISharedLogic logic)
        {
            var bonuses = HeroAbilitiesHelper.getHeroAbilitySetBonuses(hero, isOwnHero, logic);
            Init(bonuses, isOwnHero, logic);
        }

        public void Init(HeroAbilityBonusData[] bonuses, bool isOwnHero, ISharedLogic logic)
        {
            Clear();

            if(_noBonusesText != null)
            {
                _noBonusesText.gameObject.SetActive(bonuses.Length == 0);
            }

            foreach (var bonus in bonuses)
            {
                AbilitySetBonusItem item = _itemPrefab.gameObject.InstantiateInParent<AbilitySetBonusItem>(gameObject);

                // Copied into locals so the callback keeps this bonus's id and rank.
                string bonusId = bonus.id;
                int bonusRank = bonus.rank;
                // The callback passed to the item initializes its argument with the same id, rank
                // and ownership, plus two false flags.
                item.Init(logic, bonusId, bonusRank, (t) => t.Init(logic, bonusId, bonusRank, isOwnHero, false, false));

                _items.Add(item);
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
