/*
 * Hosts a competition's mini-game inside the competition content area. The view model creates the
 * mini-game view model on first access, using the competition's mini-game id. The view binds to
 * that value, and each time the binding sets it, a factory builds the matching mini-game view.
 * While the mini-game is live, it supplies the title and controls whether matchmaking state shows.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.MiniGames;
using System.Linq.Expressions;
using UnityEngine;

namespace Rambo.Gui.Controllers.Competition
{
	[Resource("Gui/Competition/MiniGameContent")]
	public class CompetitionMiniGameView : GuiView<CompetitionMiniGameViewModel>
	{
		/// <summary>
		/// A write-only binding target: the getter always returns null, and each value the binding
		/// assigns builds a new view for it.
		/// </summary>
		private IMiniGameMainViewModel MiniGameViewModel
		{
			get { return null; }
			set
			{
				new MiniGameViewFactory(this).Create(value);
			}
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => MiniGameViewModel, vm => vm.MiniGameViewModel);
		}
	}

	public class CompetitionMiniGameViewModel : CompetitionContentViewModel
	{
		private IMiniGameMainViewModel _miniGameViewModel;

		public CompetitionMiniGameViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public IMiniGameMainViewModel MiniGameViewModel
		{
			// Created once and cached, so the title and matchmaking checks all share one instance.
			get { return _miniGameViewModel ?? (_miniGameViewModel = CreateMiniGameViewModel()); }
		}

		public override Elravan.Locale.LocalizedString Title
		{
			// Once the mini-game has been disposed, the title falls back to the competition name.
			get { return !MiniGameViewModel.IsDisposed ? MiniGameViewModel.Title : Model.CompetitionName; }
		}

		public override bool CanShowMatchmakingState
		{
			get { return !MiniGameViewModel.IsOver; }
		}

		public override bool CanRefreshOpponent
		{
			get { return true; }
		}

		private IMiniGameMainViewModel CreateMiniGameViewModel()
		{
			return new MiniGameViewModelFactory(this).Create(Model.MiniGameId);
		}
	}
}
