/*
 * Lays out one ProgressValue per player resource through SmartLayout. Init passes the resource
 * count, and CreateElement builds the element at an index, setting its icon and value from the
 * sorted resource data.
 */
using Rambo.Models;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class ResourcesLayout : SmartLayout
    {
        [SerializeField] private ProgressValue _elementPrefab;
        [SerializeField] private SpritesMap _spritesMap;

        private PlayerResources _resources;

        public void Init(PlayerResources resources)
        {
            _resources = resources;
            base.Init(_resources.Count());
        }

        protected override Vector2 GetSize()
        {
            // Every element is sized by the prefab's rect.
            return ((RectTransform)_elementPrefab.transform).rect.size;
        }

        protected override GameObject CreateElement(int index)
        {
            var newItem = _elementPrefab.gameObject.InstantiateInParent<ProgressValue>(_rectTransform, false);
            // The index addresses the sorted list, so element order follows GetDataSorted.
            var item = _resources.GetDataSorted()[index];
            newItem.SetIcon(_spritesMap.GetSprite(item.Key));
            newItem.SetValue(item.Value);
            return newItem.gameObject;
        }
    }
}
