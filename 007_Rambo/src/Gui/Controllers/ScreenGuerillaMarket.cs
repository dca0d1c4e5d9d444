/*
 * Guerilla variant of the market. It sorts items by guerilla facility rules, lists the player's
 * blueprint consumables with counts and fills in counters for placed map items. Init installs the
 * item comparer and then runs base initialization. After that it adds the consumable row and
 * counters, and hides the go-to button when the player has no NPC chains. Three click handlers
 * switch the content to the buff, support and defense categories. Resources and their costs come
 * from the player model.
 */
using System;
using System.Linq;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Utils;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Utils = Rambo.Utils.Utils;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Market/ScreenGuerillaMarket")]
	internal class ScreenGuerillaMarket : ScreenMarket
	{
		/// <summary>
		/// Sorts consumables by uiOrder ascending, with a missing order counted as 0, and breaks
		/// ties by ordinal key. For example, an item with no order and an item with order 2 compare
		/// as 0 - 2 = -2, so the item with no order comes first.
		/// </summary>
		private class ConsumableComparer : System.Collections.Generic.IComparer<System.Collections.Generic.KeyValuePair<string, HeroBoostConsumableDef>>
		{
			public static readonly ConsumableComparer Instance = new ConsumableComparer();
			
			public int Compare(System.Collections.Generic.KeyValuePair<string, HeroBoostConsumableDef> a, System.Collections.Generic.KeyValuePair<string, HeroBoostConsumableDef> b)
			{
				var aOrder = a.Value.uiOrder ?? 0;
				var bOrder = b.Value.uiOrder ?? 0;
				var orderCompare = aOrder - bOrder;
				
				return orderCompare != 0 ? orderCompare : string.CompareOrdinal(a.Key, b.Key);
			}
		}

		[SerializeField]
		private Text _attackPlacedValue;

		[SerializeField]
		private Text _defensePlacedValue;

		[SerializeField]
		private Text _buffPlacedValue;

		[SerializeField]
		private RewardElement _availableMaterialPrefab;

		[SerializeField]
		private RectTransform _availableMaterialsContainer;

		[SerializeField]
		private SpritesMap _spritesMap;

		[SerializeField]
		private Button _goToButton;

		public override void Init(MarketType tabType)
		{
			// The comparer is set before base.Init runs, and it uses the current guerilla facility
			// def id and level.
			_marketElementsContent.SetSortedItemsComparer(new GuerillaMarketItemsComparer(_logic.Defs.mapItems, _dataCenter.MapModel.GetGuerillaFacilityDefId(), _dataCenter.MapModel.GetGuerillaFacilityLevel()));
			base.Init(tabType);

			AddAvailableResources();
			Rambo.Utils.Utils.SetupTransientMapItemsCounters(_defensePlacedValue, _attackPlacedValue, _buffPlacedValue, _logic, _dataCenter);
			if (_logic.Data.self.npcChains == null || _logic.Data.self.npcChains.Count <= 0) {
				_goToButton.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Adds one reward element per consumable that is a transient building blueprint, in
		/// comparer order. The count shown is taken from the player's consumables, or 0 when the
		/// map is null or has no entry for it.
		/// </summary>
		private void AddAvailableResources()
		{
			foreach (var item in _logic.Defs.heroBoostConsumables
								.Where(z => z.Value.IsTransientBuildingBlueprint())
								.OrderBy(pair => pair, ConsumableComparer.Instance)) {
				var count = _logic.Data.self.heroBoostConsumables != null && _logic.Data.self.heroBoostConsumables.ContainsKey(item.Key) ? _logic.Data.self.heroBoostConsumables[item.Key] : 0;
				var sprite = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(item.Value.icon);
				var reward = _availableMaterialPrefab.gameObject.InstantiateInParent<RewardElement>(_availableMaterialsContainer, false);
				reward.Init(sprite.Asset, count);
			}
		}

		[EventHandler]
		public void OnGuerillaTemporaryBuffClicked()
		{
			OnMapItemContentSelected(MarketType.GuerillaTemporaryBuff, "guerilla_temporary_buff_market_type_label");
		}

		[EventHandler]
		public void OnGuerillaSupportClicked()
		{
			OnMapItemContentSelected(MarketType.GuerillaSupport, "guerilla_support_market_type_label");
		}

		[EventHandler]
		public void OnGuerillaDefenseClicked()
		{
			OnMapItemContentSelected(MarketType.GuerillaDefense, "guerilla_defence_market_type_label");
		}

		protected override Models.PlayerResources ResourceCostHandler(Models.PlayerResources res)
		{
			return _dataCenter.PlayerModel.GetResourcesCost(res);
		}

		protected override Models.PlayerResources ResourcesHandler()
		{
			return _dataCenter.PlayerModel.Resources;
		}

		/// <summary>
		/// Checks for NPC chains again before closing this screen and opening the chain selection
		/// screen, so a click does nothing when there are none.
		/// </summary>
		public void OnGoToClicked()
		{
			if (_logic.Data.self.npcChains == null || _logic.Data.self.npcChains.Count <= 0) {
				return;
			}

			Close();
			_guiManager.ShowScreen<NpcChainSelectScreen>().Init();
		}
	}
}
