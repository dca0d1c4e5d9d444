/*
 * Previews a global map cell before a battle. Init looks up the open cell, decides whether it
 * belongs to another player, and passes its name, level, rating and reward to the base preview
 * initialiser. The view side only binds the back button type, which Init always sets to the global
 * map. Attacking starts a cell battle unless the cell is the player's own, and Reinit repeats Init
 * with the stored ids.
 */
using Rambo.GlobalMap;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Rambo.Models;
using System;
using System.Linq.Expressions;
using UnityEngine;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenCellPreview : ScreenPreview<ScreenCellPreviewViewModel>
    {
        #region Properties

        private BackButtonType BackType { get { throw new NotSupportedException(); } set { _homeButton.Init(value); } }
        #endregion Properties

        #region Callbacks
        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        #endregion ~Callbacks
        protected override void PrepareBindings()
        {
            base.PrepareBindings();


            Bind(() => BackType, vm => vm.BackType);


        }
    }

    public class ScreenCellPreviewViewModel : ScreenPreviewViewModel
    {
        /// <summary>
        /// Static, so it is shared by all instances of this view model.
        /// </summary>
        private static string _cellId;
        private bool _isPvP;

        public ScreenCellPreviewViewModel(IViewModelFactory factory) : base(factory) { }
        public void Init(string cellId, string id)
        {
            CanRefreshBindings = true;
            _mapId = id;
            _cellId = cellId;
            BackType = BackButtonType.GlobalMap;

            // A null id skips the lookup, so both a null id and a cell that is not open end in the
            // exception below.
            var cell = cellId != null? DataCenter.GlobalMapModel.GetOpenCell(cellId) : null;
            if (cell == null)
                throw new Exception("No cell with id = " + cellId + " for Preview!");

            int? enemyRating = null;
            // A cell with a player id counts as PvP; only then is a rating passed to the base
            // initialiser, and otherwise it is null.
            _isPvP = cell.PlayerId != null;
            if (_isPvP)
            {
                enemyRating = Logic.Data.owner.player.rating;
            }

            Init(cell.Name, cell.Level, enemyRating, cell.Reward);
            // BackType is set before the base Init but only announced afterwards, here.
            PropertyChanged(() => BackType);
        }
        
        protected override PlayerResources GetTotalResources()
        {
            // The reward is calculated with bonuses for the current time from the time provider.
            return PlayerResources.Create(Logic.Queries.CalculateCellRewardWithBonus(_cellId, Logic.TimeProvider.GetTime()).resources);
        }

        public override void TryAttack()
        {
            if (!DataCenter.GlobalMapModel.IsOurCell(_cellId))
                GameStateManager.StartCellBattle(_cellId, _mapId);
            else throw new Exception("Attempt to attack our cell!" + _cellId);
        }

        public override void Reinit()
        {
            Init(_cellId, _mapId);
        }

        protected override int GetClanChestRewardFromDef()
        {
            // Only PvP cells give clan chest points; other cells give zero.
            return _isPvP ? Logic.Defs.clanChest.pointsPerWin.pvp : 0;
        }
        protected override int GetWinRating()
        {
            return Logic.Queries.GetWinRating(_cellId);
        }
    }
}
