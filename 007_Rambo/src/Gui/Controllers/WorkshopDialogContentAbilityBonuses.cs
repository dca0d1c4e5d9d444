using System.Collections.Generic;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The workshop's bonuses tab: one item for each hero ability set bonus, in the order of the
    /// defs. Opening one item's ranks closes the ranks of the item opened before.
    /// </summary>
    public class WorkshopDialogContentAbilityBonuses : MonoBehaviour, IWorkshopDialogContentAbilitiesAction
    {
        [SerializeField] private WorkshopAbilityBonusInfoItem _itemPrefab;
        [SerializeField] private Transform _itemContainer;
        [SerializeField] private ScrollRect _scrollRect;

        private ISharedLogic _logic;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;

        private readonly List<WorkshopAbilityBonusInfoItem> _items = new List<WorkshopAbilityBonusInfoItem>();

        /// <summary>
        /// Builds the items anew on every call, so the ranks reflect the heroes and cards the
        /// player has now.
        /// </summary>
        public void Init(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter)
        {
            _logic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;

            gameObject.SetActive(true);

            ClearItems();

            foreach (var bonusId in _logic.Defs.heroAbilitySetBonuses.Keys)
            {
                var item = _itemPrefab.gameObject.InstantiateInParent<WorkshopAbilityBonusInfoItem>(_itemContainer, false);
                item.SetEnvironment(_logic, _dataCenter, _guiManager);
                item.Init(bonusId);
                item.Clicked += OnItemClicked;
                _items.Add(item);
            }

            // 1 is the top of a vertical scroll, so the tab always opens at the first bonus.
            if (_scrollRect != null)
            {
                _scrollRect.verticalNormalizedPosition = 1;
            }
        }

        public void Hide()
        {
            ClearItems();
            gameObject.SetActive(false);
        }

        public void Dispose()
        {
            ClearItems();
        }

        /// <summary>
        /// Raised before the clicked item toggles its own ranks, so only the others are closed
        /// here.
        /// </summary>
        private void OnItemClicked(WorkshopAbilityBonusInfoItem clicked)
        {
            foreach (var item in _items)
            {
                if (item != clicked && item.Opened)
                {
                    item.Clear();
                    item.Init(item.Data);
                }
            }
        }

        private void ClearItems()
        {
            foreach (var item in _items)
            {
                if (item == null)
                {
                    continue;
                }

                item.Clicked -= OnItemClicked;
                item.Close();
                // Unparented first because Destroy is deferred to the end of the frame; this keeps
                // the old items out of the container's layout.
                item.transform.SetParent(null);
                Destroy(item.gameObject);
            }

            _items.Clear();
        }
    }
}
