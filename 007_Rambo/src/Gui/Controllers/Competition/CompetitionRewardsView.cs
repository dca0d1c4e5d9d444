/*
 * Shows all reward tiers of a competition in a carousel. On init, and whenever Show asks for a
 * refresh, the view model turns the competition's reward definitions into CompetitionRewardItem
 * entries. The view's binding then clears and refills the carousel one frame later. The carousel
 * and its item factory are created in OnContainerSet, and the deferred refill uses them.
 */
using Elravan.Common;
using Rambo.Gui.Carousel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

namespace Rambo.Gui.Controllers.Competition
{
	[Resource("Gui/Competition/RewardsContent")]
	public class CompetitionRewardsView : GuiView<CompetitionRewardsViewModel>
	{
		[SerializeField]
		private CarouselScroller _scroller;

		private Carousel<CompetitionRewardItem> _carousel;

		private IList<CompetitionRewardItem> Rewards
		{
			get { return null; }
			set
			{
				// The refill waits a frame, then drops all current items before loading the new
				// list.
				this.WaitNextFrame(() =>
				{
					_carousel.Clear();
					_carousel.Init(value);
				});
			}
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => Rewards, vm => vm.Rewards);
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			var viewFactory = new CarouselViewFactory<CompetitionRewardItem, CompetitionRewardsItemView>(GuiManager);

			_carousel = new Carousel<CompetitionRewardItem>(_scroller, viewFactory);
		}

		public void Show()
		{
			ViewModel.RefreshRewards();
		}
	}

	public class CompetitionRewardsViewModel : CompetitionContentViewModel
	{
		public CompetitionRewardsViewModel(IViewModelFactory factory) : base(factory)
		{
			// Rewards stays null until OnInit builds the list.
			Rewards = null;
		}

		public override bool CanRefreshBindings
		{
			// Bindings are refreshed only once a competition model is assigned.
			get { return Model != null; }
		}

		public override bool CanShowMatchmakingState
		{
			get { return false; }
		}

		public override bool CanRefreshOpponent
		{
			get { return false; }
		}

		public IList<CompetitionRewardItem> Rewards { get; private set; }

		protected override void OnInit(string competitionId)
		{
			base.OnInit(competitionId);

			RefreshRewards();
		}

		public void RefreshRewards()
		{
			// Each definition is paired with the competition id. ChangeProperty then notifies the
			// binding, which refills the carousel.
			ChangeProperty(() => Rewards, Model.RewardsDefs
				.Select(r => new CompetitionRewardItem(r, Model.Id))
				.ToList());
		}
	}
}
