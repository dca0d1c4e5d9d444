/*
 * Recruits the player's squad buffer through the instant troops-and-heroes command instead of
 * HireTroop, and wraps the callback so that a null callback is skipped on completion.
 */
using Rambo.Tutorial;
using System;

namespace Rambo.Gui.Controllers
{
    public class VipPlayerSquadsHireCommand : PlayerSquadsHireCommand
    {
        private bool _spendReal;
        public VipPlayerSquadsHireCommand(bool spendReal)
        {
            _spendReal = spendReal;
        }

        public override void Hire(Action callback)
        {
            Logic.Commands.InstantRecruitTroopsAndHeroes(TroopBuffer.ToDictionary(), _spendReal, () =>
            {
                if (callback != null)
                    callback();
            });
        }
    }
}
