/*
 * Shows the user's clan in the competition list and creates its milestone as a UserMilestoneView
 * in the given container.
 */
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	[Resource("Gui/ClanHeadhunting/CompetitionUserElementView")]
	public class HeadhuntingCompetitionUserElementView : HeadhuntingCompetitionElementView<HeadhuntingCompetitionUserElementViewModel>
	{
		protected override MilestoneView CreateMilestone(Transform milestoneContainer)
		{
			return Use<IGuiManager>().ShowComponent<UserMilestoneView>(milestoneContainer);
		}
	}
}
