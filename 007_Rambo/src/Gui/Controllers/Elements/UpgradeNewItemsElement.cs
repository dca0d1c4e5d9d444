/*
 * Builds a row of UpgradeNewElement tiles from a list of upcoming items. All tiles share one
 * tooltip, which moves to whichever tile is clicked and shows that item's name and description.
 */
using System.Collections.Generic;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements.Tooltips;

namespace Rambo.Gui.Controllers.Elements {
    public class UpgradeNewItemsElement : MonoBehaviour {
        [SerializeField] 
        private Text _header;
        [SerializeField]
        private RectTransform _container;
        [SerializeField]
        private NewItemTooltip _tooltip;
        [SerializeField]
        private UpgradeNewElement _newItemPrefab;
        [SerializeField]
        private Vector3 _tooltipOffset;

        /// <summary>
        /// Appends to any existing children, so call Clear first to rebuild. Null entries are
        /// skipped.
        /// </summary>
        public void Init(List<NextLevelItemEntry> newItems, bool useStateView) {
            foreach (NextLevelItemEntry entry in newItems) {
                if (entry == null) {
                    continue;
                }
                CreateNewItemElement(entry, useStateView);
            }
        }

        public void Clear() {
            // The predicate accepts every child, so the whole row is removed.
            _container.RemoveAllChildren(go => true);
        }

        private void CreateNewItemElement(NextLevelItemEntry entry, bool useStateView) {
            UpgradeNewElement element = _newItemPrefab.gameObject.InstantiateInParent<UpgradeNewElement>(_container.transform);
            element.Init(entry, useStateView);
            // The lambda captures this entry and element, so each tile fills the shared tooltip
            // with its own text. The offset is added after positioning, in local space.
            element.Click += () => {
                _tooltip.Init(entry.Name, entry.Description);
                _tooltip.SetPosition(element.transform.position);
                _tooltip.transform.localPosition += _tooltipOffset;
            };
        }
    }
}
