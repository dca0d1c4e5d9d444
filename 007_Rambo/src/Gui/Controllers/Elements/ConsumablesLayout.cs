/*
 * Lays out one reward element per consumable of a dictionary. Init takes a list copy of the pairs
 * and passes their count to the base layout; CreateElement then reads the pair at each index, so
 * the copy keeps the order stable. Every element is sized like the prefab.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// Lays out one reward element per consumable of a dictionary, with the consumable's icon and
    /// amount.
    /// </summary>
    public class ConsumablesLayout : SmartLayout
    {
        [SerializeField] private RewardElement _elementPrefab;

        private ISharedLogic _logic;
        private List<KeyValuePair<string, int>> _consumables;

        public void Init(ISharedLogic logic, Dictionary<string, int> consumables)
        {
            _logic = logic;
            // A list copy gives the dictionary's pairs fixed indexes and is not affected by later
            // changes to the dictionary.
            _consumables = consumables.ToList();
            Init(_consumables.Count);
        }

        protected override Vector2 GetSize()
        {
            // Every element takes the prefab's rect size; none is measured on its own.
            return ((RectTransform)_elementPrefab.transform).rect.size;
        }

        protected override GameObject CreateElement(int index)
        {
            var element = _elementPrefab.gameObject.InstantiateInParent<RewardElement>(_rectTransform);
            var consumable = _consumables[index];
            // The key must name a consumable definition: the icon comes from there and the amount
            // from the pair's value.
            element.Init(_logic.Defs.heroBoostConsumables[consumable.Key].icon, consumable.Value);
            return element.gameObject;
        }
    }
}
