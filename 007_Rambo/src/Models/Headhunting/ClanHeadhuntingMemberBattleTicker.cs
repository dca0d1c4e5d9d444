/*
 * Keeps one scheduled tick at the end time of a clan member's current headhunting battle. When the
 * tick fires, it asks the server to finish that battle as incomplete. A change of battle replaces
 * the tick, and Dispose unhooks the event and cancels any pending tick.
 */
using System;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace  Rambo.Models.Headhunting
{
    internal class ClanHeadhuntingMemberBattleTicker : IDisposable
    {
        private readonly ClanHeadhuntingMemberData _member;
        private readonly ISharedLogic _logic;
        private ITickEvent _tick;

        public ClanHeadhuntingMemberBattleTicker(ClanHeadhuntingMemberData member, ISharedLogic logic)
        {
            _member = member;
            _logic = logic;

            _member.currentBattleChanged += OnCurrentBattleEndTimeChanged;
            // Run once at construction so a battle already in progress also gets its end tick.
            OnCurrentBattleEndTimeChanged(_member.currentBattle);
        }

        private void OnCurrentBattleEndTimeChanged(ClanWarMemberCurrentBattleData battle)
        {
            // The old tick is cancelled before a new one is scheduled, so there is never more than
            // one pending; a null battle just clears it.
            DisposeTick();
            if (battle != null)
            {
                _tick = _logic.GlobalTicks.AddAt(battle.endTime, FinishBattle);
            }
        }
        
        private void FinishBattle()
        {
            // Clears the fired tick so a later Dispose does not dispose it again.
            DisposeTick();
            _logic.ServerCommands.FinishIncompleteClanHhBattle(_member.userId, false, null);
        }
        
        private void DisposeTick()
        {
            if (_tick != null)
            {
                _tick.Dispose();
                _tick = null;
            }
        }

        public void Dispose()
        {
            _member.currentBattleChanged -= OnCurrentBattleEndTimeChanged;
            DisposeTick();
        }
    }
}
