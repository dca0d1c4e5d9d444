/*
 * Enemy-clan entry used as a carousel item keyed by clan id: Init sets the view model's ClanId,
 * which refreshes the bound values, and Data reads it back. Milestones are built as
 * EnemyMilestoneView components, and the tooltip button creates a clan tooltip on request.
 */
using Rambo.Gui.Tooltips;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	[Resource("Gui/ClanHeadhunting/CompetitionEnemyElementView")]
	public class HeadhuntingCompetitionEnemyElementView : HeadhuntingCompetitionElementView<HeadhuntingCompetitionEnemyElementViewModel>,
	                                                      ICarouselItem<string>
	{
		[SerializeField]
		private TooltipButton _tooltipButton;
		
		string ICarouselItem<string>.                    Data { get => ViewModel.ClanId; }
		RectTransform ICarouselItem<string>.             Rect => transform as RectTransform;
		void ICarouselItem<string>.Init(string clanId) => ViewModel.ClanId = clanId;
		void ICarouselItem<string>.Clear()
		{
		}

		protected override MilestoneView CreateMilestone(Transform milestoneContainer)
		{
			return Use<IGuiManager>().ShowComponent<EnemyMilestoneView>(milestoneContainer);
		}

		protected override void Start()
		{
			base.Start();

			// The tooltip content is built by a lambda, so it uses whatever clan the view model
			// holds when it is shown.
			_tooltipButton.Setup<ChoiceTooltipContent>(() => ViewModel.CreateClanTooltip());
		}

		void ICarouselItem<string>.Close()
		{
			Close();
		}
	}
}
