/*
 * Feeds a resource display with the duel's energy icon, fixed at construction, and with the cost
 * of whichever attack entry was set last.
 */
using System;
using Rambo.Gui.Controllers.Elements.Resource;
using Rambo.Models.Competition.DuelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class AttackCostResourceDataProvider : ResourceDataProvider
    {
        public AttackCostResourceDataProvider(DuelClubGameModel model)
        {
            if (model == null) throw new ArgumentNullException("model");

            IconName = model.EnergyIcon;
        }
        
        public void SetAttackEntry(AttackEntry attackEntry)
        {
            Amount = attackEntry.Cost;
        }
    }
}
