/*
 * Builds one tab per subscription tier, using the tier count from the data center, and remembers
 * the last tier whose content view model was built so a memento can restore it. Factories are kept
 * in tier order in _tabFactories, but the list handed to the base class is reversed, so the
 * highest tier is shown first. SelectTier indexes the stored list by tier number, which is why the
 * two lists must stay separate.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Common.Memento;
using Rambo.Gui.Tabs;
using evtedor;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
	internal class SubscriptionWindowViewModel : TabsManagerViewModel, IOriginator<SubscriptionWindowViewMemento>
	{
		public bool IsAvailable => DataCenter.SubscriptionModel.IsSubscriptionAvailable(_subscriptionId); 

		/// <summary>
		/// Set only when a tier's content view model is built, not when a tab is selected; it stays
		/// 0 until then.
		/// </summary>
		private int _lastCreatedTier;
		private string _subscriptionId;
		private readonly List<TabViewModelsFactory> _tabFactories = new List<TabViewModelsFactory>();

		public SubscriptionWindowViewModel(IViewModelFactory factory) : base(factory)
		{
			_subscriptionId = ReservedDefId.NarcosClubSubscription;
		}

		protected override IEnumerable<TabViewModelsFactory> CreateTabsFactories()
		{
			var tiersCount = DataCenter.SubscriptionModel.GetSubscriptionTiersCount(_subscriptionId);
			// With no tiers the base class receives null instead of an empty list.
			if (tiersCount == 0)
				return null;
			
			_tabFactories.Clear();
			for (int i = 0; i < tiersCount; i++)
				_tabFactories.Add(CreateTabFactory(i));
			// The reversed copy keeps _tabFactories[i] equal to tier i: with 3 tiers the tabs run
			// 2, 1, 0, while _tabFactories[0] is still tier 0.
			var result = new List<TabViewModelsFactory>(_tabFactories);
			result.Reverse();
			return result;
		}

		private TabViewModelsFactory CreateTabFactory(int tier)
		{
			// Each factory captures its own tier parameter, so the lambdas do not share a loop
			// variable.
			return new TabViewModelsFactory(
				() => CreateTabViewModel(_subscriptionId, tier),
				() => CreateTierViewModel(_subscriptionId, tier));
		}
		
		private SubscriptionTierTabViewModel CreateTabViewModel(string subscriptionId, int tier)
		{
			var tab = CreateChildViewModel<SubscriptionTierTabViewModel>();
			tab.SetSubscription(subscriptionId, tier);
			return tab;
		}
		
		private IViewModel CreateTierViewModel(string subscriptionId, int tier)
		{
			_lastCreatedTier = tier;
			var pogViewModel = CreateChildViewModel<SubscriptionTierViewModel>();
			pogViewModel.Init(subscriptionId, tier);
			return pogViewModel;
		}

		public void SelectTier(int tier)
		{
			// A tier at or beyond the tab count is ignored.
			if (tier >= Tabs.Count) 
				return;
			SelectTab(_tabFactories[tier].TabViewModel);
		}
		
		public SubscriptionWindowViewMemento CreateMemento()
		{
			return new SubscriptionWindowViewMemento(_lastCreatedTier);
		}

		public void SetMemento(SubscriptionWindowViewMemento memento)
		{
			SelectTier(memento._tier);
		}
	}
}
