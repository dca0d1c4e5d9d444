/*
 * Rebuilds a scrollable list with one item per base skin in the defs. Newly available skins come
 * first and the rest follow by descending weight. Once the items are created, it sends the command
 * that clears the new-skin list, so the sort still sees which skins are new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class SkinsList : MonoBehaviour
    {
        [SerializeField] private GameObject _itemPrefab;
        [SerializeField] private Transform _itemContainer;
        [SerializeField] private ScrollRect _scrollRect;

        private List<SkinItem> _items = new List<SkinItem>();
        protected ISharedLogic _logic;
        protected IGuiManager _guiManager;
        protected IDataCenter _dataCenter;

        public void Init(ISharedLogic sharedLogic, IGuiManager guiManager, IDataCenter dataCenter)
        {
            _logic = sharedLogic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;
            // Scrolls back to the top; 1 is the top position in a vertical ScrollRect.
            _scrollRect.verticalNormalizedPosition = 1;

            foreach (var item in _items)
            {
                // Detaching first takes the item out of the layout at once, because Destroy only
                // takes effect at the end of the frame.
                item.transform.SetParent(null);
                Destroy(item.gameObject);
            }

            _items.Clear();

            var skinList = _logic.Defs.baseSkins.Keys.ToList();
            skinList.Sort((a, b) => Compare(a, b));

            foreach (var skinId in skinList)
            {
                var skinItem = _itemPrefab.InstantiateInParent<SkinItem>(_itemContainer, false);
                skinItem.Init(skinId, _logic, _guiManager, _dataCenter);
                _items.Add(skinItem);
            }

            _logic.Commands.CleanNewAvailableSkins(null);
        }

        private int Compare(string a, string b)
        {
            // Without a new-skin list, only weight decides the order.
            if (_logic.Data.self.baseSkin.newAvailableSkins != null)
            {
                var aIsNew = _logic.Data.self.baseSkin.newAvailableSkins.Contains(a);
                var bIsNew = _logic.Data.self.baseSkin.newAvailableSkins.Contains(b);

                if (aIsNew != bIsNew)
                {
                    // Example: A has weight 5, B has weight 10 and is new, C has weight 20. B
                    // comes first, then C, then A.
                    return aIsNew ? -1 : 1;
                }
            }

            // Comparing b to a gives descending weight. Equal weights return 0, and List.Sort may
            // place such skins in either order.
            return _logic.Defs.baseSkins[b].weight.CompareTo(_logic.Defs.baseSkins[a].weight);
        }


        private void OnDestroy()
        {
            _items.Clear();
            _items = null;
        }
    }
}
