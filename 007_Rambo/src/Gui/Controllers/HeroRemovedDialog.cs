/*
 * Shows a dialog listing heroes removed from the player's roster. It localizes the title and a
 * description carrying the number of passed ids. It then adds one item with name, small icon and
 * level for each id still found among the player's own heroes.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/Heroes/HeroRemovedDialog")]
    public class HeroRemovedDialog : GuiController 
    {
        [SerializeField] 
        private Text _label;
        [SerializeField] 
        private Text _description;
        [SerializeField] 
        private RectTransform _heroesContainer;
        [SerializeField] 
        private GameObject _heroItemPrefab;
        
        /// <summary>
        /// The label argument is a locale key, not display text. removedHeroes is enumerated twice,
        /// once for the count and once for the items.
        /// </summary>
        public void Init(IEnumerable<int> removedHeroes, string label = "heroes_remove_redundunt_label")
        {
            _label.text = label.Localize();
            _description.text = "heroes_remove_redundunt_desc".Localize(removedHeroes.Count());
            
            foreach (var heroNullable in removedHeroes)
            {
                // Ids without a matching hero get no item but are still part of the count above.
                if (!_logic.Data.self.heroes.ContainsKey(heroNullable))
                {
                    continue;
                }

                Hero hero = _logic.Data.self.heroes[heroNullable];
                var item = _heroItemPrefab.InstantiateInParent<RemovedHeroItem>(_heroesContainer);
                HeroDef heroDef = _logic.Defs.heroes[hero.defId];
                item.Init(heroDef.name, heroDef.smallIcon, hero.level);
            }
        }
    }
}
