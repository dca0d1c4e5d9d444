/*
 * Hires the player's squad buffer through the shared logic command and hands the caller's callback
 * straight to it, with no extra step on completion.
 */
using System;

namespace Rambo.Gui.Controllers
{
    public class DefaultPlayerSquadsHireCommand : PlayerSquadsHireCommand
    {
        private bool _spendReal;
        public DefaultPlayerSquadsHireCommand(bool spendReal)
        {
            _spendReal = spendReal;
        }

        public override void Hire(Action callback)
        {
            Logic.Commands.HireTroop(TroopBuffer.ToDictionary(), _spendReal, false, callback);
        }
    }
}
