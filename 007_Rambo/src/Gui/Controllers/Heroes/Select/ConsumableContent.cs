/*
 * Builds the list of boost items a player can pick for a hero, and keeps it in step with the
 * player's and clan's stocks. Init subscribes to change events, then gathers free expertise cards,
 * owned consumables, hero ability cards and clan-granted consumables into _entries, and puts the
 * summed count in the title. Any change event on the watched collections calls OnRefresh. Elements
 * made by Create pass their clicks out through the Select event. Clear and OnDestroy both
 * unsubscribe, using the clan member cached while subscribing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Heroes.Select
{
	class ConsumableContent : ScreenHeroSelectContent<HeroBoostConsumableData>
	{
		/// <summary>
		/// Raised with the data of a clicked element; nothing happens when there are no
		/// subscribers.
		/// </summary>
		public event Action<HeroBoostConsumableData> Select;

		/// <summary>
		/// Set by AddListeners only when a clan exists and lists the player, so it stays null
		/// outside a clan and RemoveListeners then skips the clan unsubscription.
		/// </summary>
		ClanMember _member;

		#region Public Methods

		public override void Init()
		{
			// Listeners go on before the entries are built, so later changes reach OnRefresh.
			AddListeners();
			_entries.AddRange(CreateConsumableEntries(_targetHeroActionData));
			// The title shows the total of all counts, not the number of entries: e.g. 3 expertise
			// cards plus 2 of one consumable gives 5.
			SetTitle("heroes_label_text_consumable".Localize(_entries.Sum(entry => entry.Count)));
			SetSelectText("heroes_select_text_consumable", "heroes_select_no_consumables");
			base.Init();
		}

		public override void Clear()
		{
			base.Clear();
			RemoveListeners();
		}

		bool IsConsumableUnSellable(string consumableId)
		{
			// The unsellable flag is nullable, and a missing value counts as sellable.
			return _logic.Defs.heroBoostConsumables[consumableId].unsellable.HasValue && _logic.Defs.heroBoostConsumables[consumableId].unsellable.Value;
		}

		#endregion Public Methods

		#region Overridden Methods

		List<HeroBoostConsumableData> CreateConsumableEntries(HeroActionData settings)
		{
			var entries = new List<HeroBoostConsumableData>();
			// This flag gates only the player's own items; clan consumables below are added either
			// way.
			if (settings.ShowHeroBoostConsumables)
			{
				// A null point total counts as 0, and the query turns points into a number of
				// cards.
				int freeExpertise = _logic.Queries.GetExpertiseCards(_logic.Data.self.freeExpertisePoints ?? 0);
				if (freeExpertise > 0)
				{
					entries.Add(new HeroBoostConsumableData(_logic.Queries.GetExpertiseCardDefId(), freeExpertise));
				}

				if (_logic.Data.self.heroBoostConsumables != null)
				{
					foreach (var consumable in _logic.Data.self.heroBoostConsumables)
					{
						// Unsellable consumables never appear in this list.
						if (IsConsumableUnSellable(consumable.Key))
						{
							continue;
						}

						// Zero or negative counts are logged and skipped instead of shown as empty
						// items.
						if (consumable.Value <= 0)
						{
							Tracer.LogWarning(string.Format("Consumable \"{0}\" are missing.", consumable.Key), TagType.Gui);
							continue;
						}
						entries.Add(new HeroBoostConsumableData(consumable.Key, consumable.Value));
					}
				}

				if (_logic.Data.self.heroAbilityCards != null)
				{
					foreach (var cardPair in _logic.Data.self.heroAbilityCards)
					{
						var defId = cardPair.Key;
						// Ability cards are grouped by defId; each inner pair becomes its own
						// HeroAbilityCardData in the same list.
						foreach (var card in _logic.Data.self.heroAbilityCards[defId])
						{
							entries.Add(new HeroAbilityCardData(defId, card.Key, card.Value));
						}
					}
				}
			}

			// Clan stock is read only when the player is a member, and non-positive counts are
			// dropped silently, unlike the player's own.
			if (_logic.Clan != null && _logic.Clan.members.ContainsKey(_logic.Data.self.userId) && _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables != null)
			{
				foreach (var consumable in _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables)
				{
					if (consumable.Value > 0)
					{
						entries.Add(new HeroBoostConsumableData(consumable.Key, consumable.Value));
					}
				}
			}

			return entries;
		}

		public override ICarouselItem<HeroBoostConsumableData> Create(RectTransform parent)
		{
			HeroBoostConsumableElement item = _itemPrefab.InstantiateInParent<HeroBoostConsumableElement>(parent);
			item.SetEnvironment(_logic);
			// Clicks go to OnItemSelected, which raises Select.
			item.Clicked += OnItemSelected;
			return item;
		}

		protected override HeroBoostConsumableData GetScrollEntry(string defId)
		{
			// Throws if no entry has this defId; if a defId appears twice (e.g. own and clan
			// stock), the own entry wins because it was added first.
			return _entries.First(entry => entry.DefId == defId);
		}

		#endregion Overridden Methods

		#region Private Methods

		private void AddListeners()
		{
			// A replaced collection and a single changed item both end in OnRefresh.
			_logic.Data.self.heroBoostConsumablesChanged += OnHeroBoostConsumablesChanged;
			if (_logic.Data.self.heroBoostConsumables != null)
			{
				_logic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumablesItemChanged;
			}

			var selfUserId = _logic.Data.self.userId;
			if (_logic.Clan != null && _logic.Clan.members.ContainsKey(selfUserId))
			{
				_member = _logic.Clan.members[selfUserId];
				_member.clanHeroBoostConsumablesChanged += OnHeroBoostConsumablesChanged;
				if (_member.clanHeroBoostConsumables != null)
				{
					_member.clanHeroBoostConsumables.ItemChanged += OnHeroBoostConsumablesItemChanged;
				}
			}
		}

		private void RemoveListeners()
		{
			// The player's own collections are unsubscribed only when HasContainer is true; the
			// clan side depends only on _member.
			if (HasContainer)
			{
				_logic.Data.self.heroBoostConsumablesChanged -= OnHeroBoostConsumablesChanged;
				if (_logic.Data.self.heroBoostConsumables != null)
				{
					_logic.Data.self.heroBoostConsumables.ItemChanged -= OnHeroBoostConsumablesItemChanged;
				}
			}

			if (_member != null)
			{
				_member.clanHeroBoostConsumablesChanged -= OnHeroBoostConsumablesChanged;
				if (_member.clanHeroBoostConsumables != null)
				{
					_member.clanHeroBoostConsumables.ItemChanged -= OnHeroBoostConsumablesItemChanged;
				}
			}
		}

		/// <summary>
		/// The defaults let OnHeroBoostConsumablesChanged call this with no arguments.
		/// </summary>
		private void OnHeroBoostConsumablesItemChanged(string id = null, int? value = null)
		{
			OnRefresh();
		}

		private void OnHeroBoostConsumablesChanged(Dictionary<string, int> dic)
		{
			OnHeroBoostConsumablesItemChanged();
		}

		private void OnItemSelected(HeroBoostConsumableData data)
		{
			if (Select != null)
			{
				Select(data);
			}
		}

		void OnDestroy()
		{
			// Covers an object destroyed without Clear; if Clear already ran, removing the
			// handlers again does nothing.
			RemoveListeners();
		}

		#endregion Private Methods
	}
}
