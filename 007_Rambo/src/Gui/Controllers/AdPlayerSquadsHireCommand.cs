/*
 * Hires the player's squad buffer through the shared logic command. Once that command reports
 * completion, it starts the reinforce speed-up reward ad and then invokes the caller's callback if
 * there is one.
 */
using Rambo.Common;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using System;

namespace Rambo.Gui.Controllers
{
    public class AdPlayerSquadsHireCommand : PlayerSquadsHireCommand
    {
        private bool _spendReal;
        public AdPlayerSquadsHireCommand(bool spendReal)
        {
            _spendReal = spendReal;
        }

        public override void Hire(Action callback)
        {
            Logic.Commands.HireTroop(TroopBuffer.ToDictionary(), _spendReal, false, () =>
            {
                Ads.ReinforceSpeedupRewardAdWrapper.StartWatch();

                if (callback != null)
                    callback();
            });
        }
    }
}
