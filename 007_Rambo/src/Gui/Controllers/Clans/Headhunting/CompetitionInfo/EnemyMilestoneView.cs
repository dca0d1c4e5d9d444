/*
 * Enemy variant of the milestone view, adding only its own GUI resource path.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    [Resource(@"Gui/ClanHeadhunting/EnemyMilestoneView")]
    public class EnemyMilestoneView : MilestoneView
    {
    }
}
