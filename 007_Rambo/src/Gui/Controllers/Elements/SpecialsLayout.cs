/*
 * Fills a SmartLayout grid with one reward element per dictionary entry, passing each element the
 * entry's key and count. Init stores the dictionary before calling the base Init, because
 * CreateElement reads it by index during layout.
 */
using Rambo.Locales;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class SpecialsLayout : SmartLayout
    {
        [SerializeField] private RewardElement _elementPrefab;

        Dictionary<string, int> _specials;

        public void Init(Dictionary<string, int> _specials)
        {
            this._specials = _specials;
            Init(_specials.Count);
        }

        protected override Vector2 GetSize()
        {
            // Spacing is computed from the prefab's own rect size.
            return ((RectTransform)_elementPrefab.transform).rect.size;
        }

        protected override GameObject CreateElement(int index)
        {
            var prefab = _elementPrefab.gameObject.InstantiateInParent<RewardElement>(_rectTransform);
            // ElementAt walks the dictionary on each call, so the elements follow its enumeration
            // order.
            prefab.Init(_specials.ElementAt(index).Key, _specials.ElementAt(index).Value);
            return prefab.gameObject;
        }
    }
}
