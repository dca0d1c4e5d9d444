/*
 * Map view for a temporary buff cell. It offers preview and battle buttons once the cell's
 * cooldown has passed. With no model it shows a locked bubble; otherwise it shows an available
 * bubble with the reward's hero icon and a reveal timer. Both actions hand the model's cell and
 * NPC map ids to the game state manager.
 */
using System;
using System.Collections.Generic;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.GlobalMap
{
    class TemporaryBuffCellView : GlobalMapItemView
    {
        /// <summary>
        /// This is a hard cast, so a model of another type throws here; a null model casts to null,
        /// which AddMenuButtons checks.
        /// </summary>
        private TemporaryBuffGlobalMapItem _cell => (TemporaryBuffGlobalMapItem)_model;

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            // AvailableAt is 0 when the takeover or cooldown time is unknown, so such a cell
            // always gets the buttons.
            if (_cell != null && _cell.AvailableAt <= _logic.TimeProvider.GetTime())
            {
                buttons.Add(CanvasButtonType.PreviewBase, Preview);
                buttons.Add(CanvasButtonType.StartBattle, StartBattle);
            }
        }

        protected override IPopupInitializer CreatePopupInitializer()
        {
            return new TemporaryBuffCellPopupInitializer(_model as TemporaryBuffGlobalMapItem, DataCenter,
                _guiManager);
        }

        private void StartBattle()
        {
            GameStateManager.StartCellBattle(_model.CellId, _model.NpcMapId, null);
        }

        private void Preview()
        {
            GameStateManager.MapCellPreview(_model.CellId, _model.NpcMapId);
        }
        
        public override void UpdateBubble()
        {
            if (_menuManager == null)
            {
                return;
            }

            if (_model == null)
            {
                InitLockedBubble();
            }
            else
            {
                InitAvailableBubble();
            }
        }

        private void InitLockedBubble()
        {
            GlobalItemBubble bubble = _menuManager.GetBubble();
            bubble.InitTemporaryBuffLocked(GetCallbacksMap());
        }

        private void InitAvailableBubble()
        {
            // The hero icon comes from the boost consumable def keyed by the reward consumable's
            // id.
            string heroIcon = _logic.Defs.heroBoostConsumables[_cell.RewardConsumable.id].icon;
            GlobalItemBubble bubble = _menuManager.GetBubble();
            bubble.InitTemporaryBuffAvailable(heroIcon, GetCallbacksMap());
            bubble.SetRevealTimer(_cell.AvailableIn, 0L);
        }
    }
}
