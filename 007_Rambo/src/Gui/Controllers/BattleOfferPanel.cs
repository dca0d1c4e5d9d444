/*
 * Shows the storage or dock offer after a battle and, on its button, brings the player to the
 * matching building. Init sets the texts by offer kind and wires the button. A click closes the
 * owning view, then either selects the building at once when already at the base, or returns home
 * and selects it afterwards through a callback.
 */
using Elravan.Locale;
using Rambo.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The offer under a battle's result when a reward did not fit: upgrade the storage, or the
    /// dock. Its button closes the result and takes the player home to that building, selected.
    /// </summary>
    public class BattleOfferPanel : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _text;
        [SerializeField] private Button _button;

        private BattleOfferId _offerId;
        private IView _owner;
        private IGuiManager _guiManager;
        private IDataCenter _dataCenter;

        public void Init(BattleOfferId offerId, IView owner, IGuiManager guiManager, IDataCenter dataCenter)
        {
            _offerId = offerId;
            _owner = owner;
            _guiManager = guiManager;
            _dataCenter = dataCenter;

            // Any offer other than StorageUpgrade is treated as the dock offer, here and in
            // SelectBuilding.
            if (offerId == BattleOfferId.StorageUpgrade)
            {
                _title.text = "storage_limits_reached_title".Localize();
                _text.text = "storage_limits_reached_text".Localize();
            }
            else
            {
                _title.text = "dockCapacity".Localize();
                _text.text = "reward_partly_lost_dock_warning".Localize();
            }

            // Removing before adding keeps one listener when the same panel is initialised again.
            _button.onClick.RemoveListener(OnOfferClicked);
            _button.onClick.AddListener(OnOfferClicked);
        }

        private void OnOfferClicked()
        {
            // The owner is closed first in both branches, so the result view is gone before the
            // map shows.
            _owner.Close();
            if (GameStateTools.IsLocation(GameStateManager.GameState))
            {
                // Already at the base: other dialogs are closed so the selected building is
                // visible.
                _guiManager.CloseAllDialogs();
                SelectBuilding();
            }
            else
            {
                // Elsewhere the selection waits until the return home calls it back.
                GameStateManager.ReturnHome(SelectBuilding);
            }
        }

        /// <summary>
        /// The first building of the offer's kind, where its upgrade is.
        /// </summary>
        private void SelectBuilding()
        {
            IMapItemModel model = null;
            if (_offerId == BattleOfferId.StorageUpgrade)
            {
                var storages = _dataCenter.MapModel.GetMapItems<ResStorageModel>();
                model = storages.Count > 0 ? storages[0] : null;
            }
            else
            {
                var docks = _dataCenter.MapModel.GetMapItems<DockModel>();
                model = docks.Count > 0 ? docks[0] : null;
            }

            // With no building of that kind on the map nothing is selected.
            if (model == null)
            {
                return;
            }

            var view = _dataCenter.MapView.GetMapItemView(model.ItemId);
            // The map may have no view for the item, and then nothing is selected.
            if (view != null)
            {
                view.SetSelected();
            }
        }
    }
}
