/*
 * Hires the player's squad buffer with spendReal false and true as the third flag, which the ad
 * and default commands pass as false.
 */
using System;

namespace Rambo.Gui.Controllers
{
    public class InstantPlayerSquadsHireCommand : PlayerSquadsHireCommand
    {
        public override void Hire(Action callback)
        {
            Logic.Commands.HireTroop(TroopBuffer.ToDictionary(), false, true, callback);
        }
    }
}
