/*
 * Fills a container with one element per next-level entry and links each element to a shared
 * tooltip. The prefab for an entry is chosen by the entry's PrefabType: abilities-level, transient
 * or plain. The component fetched by that same type is initialised with the entry. Clicking an
 * element fills the tooltip with the entry's name and description and moves the tooltip onto that
 * element. Clear removes all children and is called by UpgradeDialog before each rebuild.
 */
using System;
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Upgrade
{
    public class UpgradeNewItemsElement : MonoBehaviour
    {
        [SerializeField]
        private Text _header;
        [SerializeField]
        private RectTransform _container;
        [SerializeField]
        private NewItemTooltip _tooltip;
        [SerializeField]
        private UpgradeNewElement _newItemPrefab;
        [SerializeField]
        private UpgradeNewTransientElement _newTransientItemPrefab;
        [SerializeField]
        private UpgradeNewAbilitiesLevel _newAbilitiesLevelItemPrefab;
        [SerializeField]
        private Vector3 _tooltipOffset;

        public void Init(List<NextLevelItemEntry> newItems, bool useStateView)
        {
            foreach (var item in newItems)
            {
                if (item == null)
                {
                    // Null entries are skipped rather than creating empty elements.
                    continue; 
                }
                CreateNewItemElement(item, useStateView);
            }
        }

        public void Clear()
        {
            _container.RemoveAllChildren(go => true);
        }

        private UpgradeNewElement GetPrefab(Type type)
        {
            if (type == typeof(UpgradeNewAbilitiesLevel))
            {
                return _newAbilitiesLevelItemPrefab;
            }
            if(type == typeof(UpgradeNewTransientElement))
            {
                return _newTransientItemPrefab;
            }
            // Any type other than the two listed, including UpgradeNewElement itself, falls back
            // to the plain prefab.
            return _newItemPrefab;
        }
        
        private void CreateNewItemElement(NextLevelItemEntry entry, bool useStateView)
        {
            var pooledItem = GetPrefab(entry.PrefabType).gameObject.InstantiateInParent(_container.transform, false);
            // Looks up the component by the entry's PrefabType, so the override matching the entry
            // runs. The cast assumes that type derives from UpgradeNewElement.
            var element = (UpgradeNewElement)pooledItem.GetComponent(entry.PrefabType);
            element.Init(entry, useStateView);
            element.Click += () =>
            {
                _tooltip.Init(entry.Name, entry.Description);
                _tooltip.SetPosition(element.transform.position);
                // Offset is added in local space after the world position is set, so it shifts the
                // tooltip relative to the element.
                _tooltip.transform.localPosition += _tooltipOffset;
            };
        }
    }
}
