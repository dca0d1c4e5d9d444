/*
 * Fills the global-map popup for a temporary-buff cell with the cell name, bonus reward, reward
 * consumable and the hero selected for the buff.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;

namespace Rambo.GlobalMap
{
    public class TemporaryBuffCellPopup : GlobalItemPopup
    {
        [SerializeField]
        private TemporaryBuffCellPopupSelectedHero _selectedHero;
        [SerializeField]
        private TemporaryBuffCellPopupRewardConsumable _rewardConsumable;

        public void Init(TemporaryBuffGlobalMapItem cell, IDataCenter dataCenter, IGuiManager guiManager,
            Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> callbacks)
        {
            // While on cooldown the popup gets the cell's AvailableAt time (otherwise 0), the
            // consumable count is hidden, and no hero is passed.
            var isOnCooldown = cell.IsOnCooldown;
            Init(cell.Name, cell.GetRewardWithBonus(), guiManager, callbacks, isOnCooldown ? cell.AvailableAt : 0, true);
            _rewardConsumable.Init(dataCenter.Defs.heroBoostConsumables[cell.RewardConsumable.id].icon
                , isOnCooldown ? (int?)null : cell.RewardConsumable.count);

            var viewModelFactory = new ViewModelFactory();
            // The factory and the hero view are shared with the GUI manager's container before the
            // view model is created from that factory.
            guiManager.ShareContainer(viewModelFactory);
            guiManager.ShareContainer(_selectedHero);
            var selectedHeroViewModel = viewModelFactory.CreateViewModel<TemporaryBuffCellPopupSelectedHeroViewModel>();
            selectedHeroViewModel.RewardData = cell.RewardConsumable;
            // A null hero id makes the view model report the hero as unknown and show the bonus as
            // a percentage.
            selectedHeroViewModel.HeroId = isOnCooldown ? null : cell.SelectedHeroDefId;
            _selectedHero.SetViewModel(selectedHeroViewModel);
        }

        public override void Destroy()
        {
            base.Destroy();
            // The hero view is disposed after the base popup is torn down.
            _selectedHero.Dispose();
        }
    }
}
