/*
 * Model of a temporary buff map cell that derives availability from the takeover time plus the
 * def's cooldown. It listens for the cell's NPC map id to change. When the id becomes null and
 * both times are known, it schedules one tick at that respawn time, which sends the cooldown
 * command for this cell. Dispose unsubscribes and cancels any pending tick.
 */
using Elravan.Common;
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    public class TemporaryBuffGlobalMapItem : GlobalMapItem
    {
        private ITickEvent _tick;

        public TemporaryBuffGlobalMapItem(TemporaryBuffCell cell, SharedLogic.ISharedLogic logic,
            IDataCenter dataCenter, ITickScheduler tickScheduler) : base(cell, logic, dataCenter, tickScheduler)
        {
            cell.npcMapIdChanged += OnNpcMapIdChanged;
            // Runs once with the current id so a cell already waiting out its cooldown gets its
            // tick scheduled.
            OnNpcMapIdChanged(cell.npcMapId);
        }


        private TemporaryBuffCell _tempBuffCell => _cell as TemporaryBuffCell;

        public string SelectedHeroDefId => _tempBuffCell.bonusHero;
        public ConsumableRewardData RewardConsumable => _tempBuffCell.rewardConsumable;

        /// <summary>
        /// A takeover at 1000 with a 3600 cooldown gives 4600. If either is missing the result is
        /// 0, which makes AvailableIn negative and the cell not on cooldown.
        /// </summary>
        public double AvailableAt =>
            !_cell.takeoverTime.HasValue || !Def.cooldownTime.HasValue
                ? 0
                : _cell.takeoverTime.Value + Def.cooldownTime.Value;

        public long AvailableIn => (long)AvailableAt - _logic.TimeProvider.GetTime();

        public bool IsOnCooldown => AvailableIn > 0;

        public override void Dispose()
        {
            _cell.npcMapIdChanged -= OnNpcMapIdChanged;
            DisposeTick();
            base.Dispose();
        }

        private void DisposeTick()
        {
            if (_tick == null)
            {
                return;
            }

            _tick.Dispose();
            _tick = null;
        }

        private void OnNpcMapIdChanged(string npcMapId)
        {
            // Cancelling first keeps at most one pending tick per item.
            DisposeTick();
            if (npcMapId == null && _cell.takeoverTime.HasValue && Def.cooldownTime.HasValue)
            {
                double respawnTime = _cell.takeoverTime.Value + Def.cooldownTime.Value;
                _tick = _tickScheduler.AddAt(respawnTime, OnTick);
            }
        }

        private void OnTick()
        {
            _logic.Commands.TickTemporaryBuffCellCooldown(_cell.cellId, null);
        }
    }
}
