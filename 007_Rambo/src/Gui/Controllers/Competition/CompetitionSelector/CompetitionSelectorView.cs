/*
 * Builds a tabbed dialog of active competitions, ordered by UiOrder, with one icon tab and one
 * competition body each. Tab factories are cached per competition id, so refreshes and selections
 * reuse them; unknown or inactive competitions get no tab. The view model rebuilds tabs when a
 * competition's active state changes. It clears competition notifications when the container is
 * set and whenever notification state changes. For dialog restore, the view saves the selected
 * competition id and reselects it later, but saving is allowed only in the Location game state.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using LocalizedString = Elravan.Locale.LocalizedString;
using IViewModel = Elravan.Common.IViewModel;
using Rambo.Gui.Tabs;
using System.Collections.Generic;
using System.Linq;
using Rambo.Services.ModelServices.Events;
using Elravan.Auth;
using Rambo.Services;
using Rambo.Services.DialogRecovery;

namespace Rambo.Gui.Controllers.Competition.CompetitionSelector
{
	[Resource("Gui/Competition/CompetitionSelector")]
	internal class CompetitionSelectorView : TabsManagerView<CompetitionSelectorViewModel>, IRestorableDialog
	{
		[SerializeField]
		private Button _closeButton;

		private void Awake()
		{
			_closeButton.onClick.AddListener(Close);
		}

		protected override void RegisterTabs()
		{
			// A single tab view type is used, with two body types: a competition body and an empty
			// body.
			RegisterTabView<IconTab>();

			RegisterBodyView<CompetitionView>();
			RegisterBodyView<EmptyCompetitionView>();
		}

		object IRestorableDialog.DialogState
		{
			// Null when the selected body is not a competition view model, such as the empty body.
			get { return ViewModel.SelectedCompetitionId; }
		}

		void IRestorableDialog.Restore(object dialogState)
		{
			ViewModel.SelectCompetition(dialogState as string);
		}

		bool IRestorableDialog.CanSave(GameState gameState)
		{
			return gameState == GameState.Location;
		}

		public void SelectCompetition(string competitionId)
		{
			ViewModel.SelectCompetition(competitionId);
		}
	}

	internal class CompetitionSelectorViewModel : TabsManagerViewModel
	{
		/// <summary>
		/// Caches one factory per competition id, so a competition keeps the same tab across
		/// refreshes.
		/// </summary>
		private readonly IDictionary<string, TabViewModelsFactory> _tabFactories = new Dictionary<string, TabViewModelsFactory>();

		public CompetitionSelectorViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		protected override IEnumerable<TabViewModelsFactory> CreateTabsFactories()
		{
			// Nulls from unknown or inactive competitions are filtered out, so only active
			// competitions appear as tabs.
			return DataCenter.CompetitionsModel
				.OrderBy(model => model.UiOrder)
				.Select(model => GetTabFactory(model.Id))
				.Where(factory => factory != null)
				.ToList();
		}

		private TabViewModelsFactory GetTabFactory(string competitionId)
		{
			if (!DataCenter.CompetitionsModel.Contains(competitionId))
			{
				return null;
			}

			var competitionModel = DataCenter.CompetitionsModel[competitionId];
			if (!competitionModel.IsActive)
			{
				return null;
			}

			if (_tabFactories.ContainsKey(competitionId))
			{
				return _tabFactories[competitionId];
			}

			// The assignment expression returns the new factory while caching it for later calls.
			return _tabFactories[competitionId] = CreateTabFactory(competitionId);
		}

		private TabViewModelsFactory CreateTabFactory(string competitionId)
		{
			// The lambdas delay creating the tab and body view models until the tab manager
			// invokes them.
			return new TabViewModelsFactory(
				() => CreateTabViewModel(competitionId),
				() => CreateCompetitionViewModel(competitionId));
		}

		private IconTabViewModel CreateTabViewModel(string competitionId)
		{
			var model = CreateChildViewModel<IconTabViewModel>();

			// The tab icon comes from the competition definition with this id.
			model.IconName = Logic.Defs.competitions[competitionId].icon;

			return model;
		}

		private IViewModel CreateCompetitionViewModel(string competitionId)
		{
			var model = CreateChildViewModel<CompetitionViewModel>();
			
			model.Init(competitionId);

			return model;
		}

		private void OnCompetitionActiveStateChanged(CompetitionActiveStateChanged parameters)
		{
			// Any competition turning active or inactive triggers a refresh of the tab set.
			Refresh();
		}

		private void OnNotificationStateChanged(CompetitionNotificationStateChanged parameters)
		{
			ClearNotifications();
		}

		protected override IViewModel CreateEmptyBody()
		{
			return CreateChildViewModel<EmptyCompetitionViewModel>();
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			Use<IEventDispatcher>().Subscribe<CompetitionActiveStateChanged>(this, OnCompetitionActiveStateChanged);
			Use<IEventDispatcher>().Subscribe<CompetitionNotificationStateChanged>(this, OnNotificationStateChanged);
			// Notifications are also cleared when the dialog opens, not only when their state
			// changes.
			ClearNotifications();
		}

		private void ClearNotifications()
		{
			DataCenter.CompetitionsModel.ClearNotifications();
		}

		public void SelectCompetition(string competitionId)
		{
			// Unknown or inactive competitions are ignored, leaving the current selection
			// unchanged.
			var tabFactory = GetTabFactory(competitionId);

			if (tabFactory == null)
			{
				return;
			}

			SelectTab(tabFactory.TabViewModel);
		}

		public string SelectedCompetitionId
		{
			get
			{
				var competitionViewModel = SelectedBody as CompetitionViewModel;
				return competitionViewModel != null
					? competitionViewModel.CompetitionId
					: null;
			}
		}
	}
}
