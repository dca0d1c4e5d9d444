/*
 * Shows one ability set bonus in a carousel: a header with the bonus name, description and a
 * tooltip icon, plus a list of rank rows that opens and closes on click. SetEnvironment must run
 * before Init, because Init reads the bonus definition and the player's ability cards through the
 * shared logic. Init builds one AbilityGroupData per rank by matching that rank's ability ids
 * against a copy of the player's card counts, then picks the highest rank the player can complete.
 * That rank decides the tooltip button: with a complete rank it leads to a hero picker that writes
 * the bonus abilities into the chosen hero's slots, otherwise it opens the abilities chest in the
 * market.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Gui.Data.Heroes;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.HeroAbilities;
using Rambo.Locales;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	public class WorkshopAbilityBonusInfoItem : MonoBehaviour, ICarouselItem<string>
	{
		public string Data {get; private set;}
		public RectTransform Rect { get { return this.RectTransform(); } }
		public bool Opened{get; private set;}
		
		[SerializeField]
		AbilitySetBonusItem _headerBonusItem;
		[SerializeField]
		Text _bonusItemName;
		[SerializeField]
		Text _bonusItemDesc;

		[SerializeField]
		SetBonusAbilityGroup _abilityGroupPrefab;
		[SerializeField]
		Transform _abilityRankDetailsContainer;
		[SerializeField]
		WorkshopAbilityBonusInfoItemDetails _abilityRankDetailsPrefab;
		
		[SerializeField]
		LayoutGroup _abilityGroupsRoot;
		
		[SerializeField] float _unavailableItemAlpha;
		
		/// <summary>
		/// One entry per rank of the bonus, in rank order, filled by Init; CreateRanksDetails
		/// indexes it by rank, so it must match the definition's ranks array.
		/// </summary>
		readonly List<AbilityGroupData> _groups = new List<AbilityGroupData>();
		
		public Action<WorkshopAbilityBonusInfoItem> Clicked;

		ISharedLogic _logic;
		IDataCenter _dataCenter;
		IGuiManager _guiManager;

		/// <summary>
		/// Captured on mouse down, before the click handler runs, so a click that closes an open
		/// tooltip is not also treated as a click on this item.
		/// </summary>
		bool _tooltipOpened;

		void Update()
		{
			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				_tooltipOpened = Tutorial.ButtonsController.Instance.FastCheckIfAnyTooltipOpened();
			}
		}
		
		/// <summary>
		/// Stops coroutines, removes the rank rows and drops the groups, so Init must run again
		/// before the item can be opened.
		/// </summary>
		public void Clear()
		{
			this.StopAllCoroutines();
			ClearDetailsItems();
			_groups.Clear();
		}
		
		public void Close()
		{
			Clear();
		}
		
		public void SetEnvironment(ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager)
		{
			_logic = logic;
			_dataCenter = dataCenter;
			_guiManager = guiManager;
		}

		/// <summary>
		/// Adds one row per rank, with a background on even rows for striping; each row's button
		/// depends on whether that rank alone is complete.
		/// </summary>
		void CreateRanksDetails(HeroAbilitySetBonusLevelDef[] def)
		{
			for (int i = 0; i < def.Length; i++)
			{
				var currentDetailItem = _abilityRankDetailsPrefab.gameObject.InstantiateInParent<WorkshopAbilityBonusInfoItemDetails>(_abilityRankDetailsContainer, false);
				var availableBonusInfo = GetAvailableBonusInfo(i);
				currentDetailItem.Init(_logic, GetCallbackEntry(_groups[i].GroupAvailable, availableBonusInfo), _guiManager, _groups[i], Data, i);
				currentDetailItem.ShowBackground(i % 2 == 0);
			}
			
			Opened = true;
		}

		/// <summary>
		/// Clicked fires before the toggle, so listeners see Opened as it was before this click.
		/// </summary>
		public void OnClick()
		{
			if (_tooltipOpened)
			{
				return;
			}
			
			if (Clicked != null)
			{
				Clicked(this);
			}
			
			if (Opened)
			{
				ClearDetailsItems();
			}
			else
			{
				CreateRanksDetails(_logic.Defs.heroAbilitySetBonuses[Data].ranks);
			}
		}

		/// <summary>
		/// Only children that carry a details component are destroyed, so other children of the
		/// container stay in place.
		/// </summary>
		void ClearDetailsItems()
		{
			_abilityRankDetailsContainer.RemoveAllChildren(z => z.GetComponent<WorkshopAbilityBonusInfoItemDetails>() != null);
			Opened = false;
		}

		/// <summary>
		/// The icon is reset to full colour and given rank 0 with no tooltip here; Init then sets
		/// the real rank and tooltip.
		/// </summary>
		void InitHeader()
		{
			var bonus = _logic.Defs.heroAbilitySetBonuses[Data];
			_bonusItemName.text = Data.Localize();
			_bonusItemDesc.text = bonus.desc.Localize();

			_headerBonusItem.DesaturateIcon(false);
			_headerBonusItem.Init(_logic, Data, 0, null);
		}

		public void Init(string abilityBonusId)
		{
			Data = abilityBonusId;
			
			InitHeader();
			
			var bonus = _logic.Defs.heroAbilitySetBonuses[abilityBonusId];
			_groups.Clear();
			_groups.AddRange(CreateAbilityGroups(_logic, bonus));
			
			var availableBonusInfo = GetAvailableBonusInfo();
			// -1 means no rank can be completed; GetAvailableBonusInfo returns null in that case.
			int bonusRank = availableBonusInfo != null ? availableBonusInfo.AbilityGroupRank : -1;
			
			var cbEntry = GetCallbackEntry(bonusRank >= 0, availableBonusInfo);
			string descriptionText;
			if (bonusRank >= 0)
				descriptionText = LocaleDictionary.WorkshopLocale.BonusGotoHeroes.Value;
			else
			{
				descriptionText = LocaleDictionary.WorkshopLocale.BonusGotoShopForBonus.Value;
				_headerBonusItem.DesaturateIcon(true);
			}
			
			// The tooltip still needs a valid rank when nothing is available, so -1 is shown as
			// rank 0.
			int tooltipRank = bonusRank < 0 ? 0 : bonusRank;
			_headerBonusItem.Init(_logic, abilityBonusId, tooltipRank, t => t.InitWorkshopTooltip(_logic, abilityBonusId, tooltipRank, descriptionText, cbEntry));
		}

		/// <summary>
		/// Builds the tooltip button. When available is true, availableBonusInfo must not be null,
		/// because its abilities give the slot types a hero needs.
		/// </summary>
		ButtonCallbackEntry GetCallbackEntry(bool available, AbilityGroupData availableBonusInfo)
		{
			var buttonLabel = "goto_button".Localize();
			ButtonCallbackEntry cbEntry = null;
			if (available)
			{
				// One slot type per bonus card, duplicates kept, so a bonus with two cards of one
				// type needs two slots of that type.
				var slotTypes = availableBonusInfo.Abilities.Select(a => _logic.Defs.heroAbilityCards[a.DefId].abilityType).ToList();
				cbEntry = new ButtonCallbackEntry(buttonLabel, () =>
				{
					// The check runs when the button is pressed, so it sees the heroes the player
					// has at that moment.
					if (!_logic.Data.self.heroes.Keys.Any(id => AvailableForBonusHeroSelector(id, slotTypes)))
					{
						_guiManager.ShowAlert(LocaleDictionary.WorkshopLocale.BonusNoHeroes.Value);
						return;
					}
					
					var bonusFilter = new BonusSetHeroDisabler(_dataCenter, _logic, slotTypes);
					_guiManager.CloseAllDialogs();
					_guiManager.CloseAllTooltips();
					
					ScreenHeroSelect dialog = _guiManager.TryGetOrCreate<ScreenHeroSelect>(DisplayMode.Screen);
					
					dialog.Init(new HeroActionData
					{
						Type = HeroActionType.Select,
						ShowChests = false,
						ShowAddHero = false,
						ShowHeroBoostConsumables = false,
						HeroSelectText = "workshop_bonus_hero_screen_desc".Localize(),
						HeroComparer = new HeroBonusSetComparer(_dataCenter, bonusFilter),
					}, true, null, true, bonusFilter.GetOldfasionDisabler(), clickDisabledHeroCallback: (item, hero) =>
					{
						ShowChangeHeroAbilitiesModalDialog(item, hero, availableBonusInfo.Abilities.Count);
					});

					dialog.HeroSelect += heroId =>
					{
						var modalDialog = _guiManager.ShowDialog<SimpleDialog>();
						modalDialog.InitYesNoDialog(LocaleDictionary.WorkshopLocale.AbilitiesBonusTab.Value, LocaleDictionary.WorkshopLocale.BonusHeroAbilitiesChangePrompt.Value,
							"accept_button".Localize(),
							"cancel_button".Localize());
						
						modalDialog.OnYesCallback += () =>
						{
							// abilityIds and freeSlotTypes are parallel copies; removing the same
							// index from both keeps each card paired with its slot type.
							var abilityIds = new List<HeroAbilityCardData>(availableBonusInfo.Abilities);
							var freeSlotTypes = new List<string>(slotTypes);
							var ids = new List<string>();
							var levels = new List<int>();
							
							var hero = _logic.Data.self.heroes[heroId];
							foreach (var index in hero.abilitySlots.Keys)
							{
								string id = null;
								int level = -1;
								// Slots are filled in key order, and each unblocked slot takes the
								// first unused bonus card of its type. Example: bonus types [atk,
								// def] and slots atk, atk, def: the first atk slot gets the atk
								// card, the second keeps its current ability, and the def slot
								// gets the def card.
								int bonusSlotIndex = AbilitiesSlot.ParseSlotState(hero.abilitySlots[index].state) == AbilitiesSlot.SlotState.Blocked
									? -1 : freeSlotTypes.IndexOf(hero.abilitySlots[index].type);
								if (bonusSlotIndex >= 0)
								{
									id = abilityIds[bonusSlotIndex].DefId;
									level = abilityIds[bonusSlotIndex].Level;
									abilityIds.RemoveAt(bonusSlotIndex);
									freeSlotTypes.RemoveAt(bonusSlotIndex);
								}
								else if (hero.abilitySlots[index].ability != null)
								{
									id = hero.abilitySlots[index].ability.id;
									level = hero.abilitySlots[index].ability.level;
								}
								
								// Every slot gets an entry, with null and -1 for an empty slot
								// that gets no bonus card, so the arrays line up with the hero's
								// slot keys.
								ids.Add(id);
								levels.Add(level);
							}
							
							_logic.Commands.SetHeroAbilitiesInSlots(heroId, ids.ToArray(), levels.ToArray(), () =>
							{
								_guiManager.ShowWarning(LocaleDictionary.WorkshopLocale.AbilitiesChangesSaved.Value);
							});
							
							dialog.Close();
						};
					};
				});
			}
			else
			{
				cbEntry = new ButtonCallbackEntry(buttonLabel, () =>
				{
					_guiManager.CloseAllDialogs();
					HeroAbilitiesHelper.GotoAbilitiesChestInMarket(_logic, _guiManager);
				});
			}
			return cbEntry;
		}

		/// <summary>
		/// Shown when a hero that the picker disabled is clicked; requiredSlotsCount is the number
		/// of bonus cards.
		/// </summary>
		void ShowChangeHeroAbilitiesModalDialog(HeroSelectItem item, HeroModel hero, int requiredSlotsCount)
		{
			var modalDialog = _guiManager.ShowDialog<SimpleDialog>();
			modalDialog.InitYesNoDialog(LocaleDictionary.WorkshopLocale.WorkshopAbilitiesNotEnoughSlotTypesTitle.Value,
				LocaleDictionary.WorkshopLocale.WorkshopAbilitiesNotEnoughSlotTypes.Value,
				"accept_button".Localize(),
				"cancel_button".Localize());
			
			modalDialog.OnYesCallback += () =>
			{
				// With too few unblocked slots the hero info dialog opens; otherwise the ability
				// selection dialog opens, and the list item is refreshed when it closes or goes
				// back.
				if (hero.Data.abilitySlots.Count(z => z.Value.state != "Blocked") < requiredSlotsCount)
				{
					_guiManager.ShowDialog<InfoHeroDialog>().Init(hero.Id, _logic.Data.self.heroes.Values, true);
				}
				else
				{
					var abilitiesDialog = _guiManager.ShowDialog<HeroAbilitySelectionDialog>();
					abilitiesDialog.Init(hero.Id, 0);
					
					Action reinit = item.Reinit;
					abilitiesDialog.OnCloseCallback += reinit;
					abilitiesDialog.OnBack += reinit;
				}
			};
		}
		
		bool HeroFilter(ScreenHeroSelectData data, List<string> slotTypes)
		{
			var model = data as HeroData;
			if (model == null) return false;
			
			return AvailableForBonusHeroSelector(model.HeroId, slotTypes);
		}

		/// <summary>
		/// Each unblocked slot covers one occurrence of its type. Example: required [atk, atk] and
		/// one unblocked atk slot leaves one atk uncovered, so the result is false. A hero with no
		/// slot map is never eligible.
		/// </summary>
		bool AvailableForBonusHeroSelector(int heroId, List<string> slotTypes)
		{
			var h = _logic.Data.self.heroes[heroId];
			if (h.abilitySlots == null) return false;
			
			var unavailableTypes = new List<string>(slotTypes);
			foreach (var kv in h.abilitySlots)
			{
				if (AbilitiesSlot.ParseSlotState(kv.Value.state) == AbilitiesSlot.SlotState.Blocked) continue;
				unavailableTypes.Remove(kv.Value.type);
			}

			return unavailableTypes.Count == 0;
		}

		/// <summary>
		/// Ability ids add up from rank to rank: rank i needs the base abilities plus the extra
		/// abilities of ranks 0 to i.
		/// </summary>
		List<AbilityGroupData> CreateAbilityGroups(ISharedLogic logic, HeroAbilitySetBonusDef def)
		{
			var resultGroups = new List<AbilityGroupData>();
			var resultIds = new List<string>(def.abilities);
			bool groupAvailable = true;
			
			for (int i = 0; i < def.ranks.Length; i++)
			{
				if (def.ranks[i].abilities != null)
				{
					resultIds.AddRange(def.ranks[i].abilities);
				}

				// Card counts are rebuilt for each rank, so every rank is checked on its own
				// against the full collection rather than against what earlier ranks used. The
				// larger of rank index i and the required level is passed as the minimum card level.
				var abilityData = FormAbilityData(resultIds, GetAvailableAbilityCards(logic), Math.Max(i, def.ranks[i].abilitiesLevel));
				if (abilityData.Any(z => z.Count <= 0 || z.Level < def.ranks[i].abilitiesLevel))
				{
					// Once a rank fails, groupAvailable stays false, so every higher rank is also
					// marked unavailable and the available ranks form an unbroken run from rank 0.
					groupAvailable = false;
				}
				
				resultGroups.Add(new AbilityGroupData(def.ranks[i].effects.FirstOrDefault(),
					abilityData, def.ranks[i].abilitiesLevel, i, groupAvailable));
			}
			
			return resultGroups;
		}

		/// <summary>
		/// Returns the highest available rank, or with a target the highest one at or below it, or
		/// null when none is available. Example: ranks 0 to 2 available and target 1 gives rank 1.
		/// With no target it gives rank 2.
		/// </summary>
		AbilityGroupData GetAvailableBonusInfo(int targetRank = -1)
		{
			AbilityGroupData availableBonusInfo = null;
			foreach (var group in _groups)
			{
				if (!group.GroupAvailable) continue;
				if (availableBonusInfo == null || (availableBonusInfo.AbilityGroupRank < group.AbilityGroupRank
						&& (targetRank == -1 || group.AbilityGroupRank <= targetRank)))
				{
					availableBonusInfo = group;
				}
			}
			
			return availableBonusInfo;
		}

		/// <summary>
		/// Copies the player's card counts into a new map of card id to level to count, so the
		/// decrements in FormAbilityData do not change the player's data. If the player has no
		/// cards, the map is empty.
		/// </summary>
		Dictionary<string, Dictionary<int, int>> GetAvailableAbilityCards(ISharedLogic logic)
		{
			var totalAbilities = new Dictionary<string, Dictionary<int, int>>();
			
			if (logic.Data.self.heroAbilityCards == null) return totalAbilities;
			
			foreach (var defGroup in logic.Data.self.heroAbilityCards.Keys)
			{
				if (!totalAbilities.ContainsKey(defGroup))
				{
					totalAbilities.Add(defGroup, new Dictionary<int, int>());
				}
				
				foreach (var kv in logic.Data.self.heroAbilityCards[defGroup])
				{
					if (!totalAbilities[defGroup].ContainsKey(kv.Key))
					{
						totalAbilities[defGroup][kv.Key] = 0;
					}
					totalAbilities[defGroup][kv.Key] += kv.Value;
				}
			}
			return totalAbilities;
		}

		/// <summary>
		/// Each id takes at most one card, so an id listed twice needs two cards. A missing card is
		/// given the minimum level and a count of 0, and that count is what makes a rank
		/// unavailable.
		/// </summary>
		List<HeroAbilityCardData> FormAbilityData(List<string> abilityIds, Dictionary<string, Dictionary<int, int>> totalAbilities, int minRank)
		{
			var result = new List<HeroAbilityCardData>();
			foreach (var defId in abilityIds)
			{
				int level = minRank;
				int count = 0;
				if (totalAbilities.ContainsKey(defId))
				{
					foreach (var cardLevel in totalAbilities[defId].Keys)
					{
						// Takes the first level in the map's enumeration order that meets the
						// minimum and still has a card, then uses that card up so later ids cannot
						// claim it.
						if (cardLevel >= minRank && totalAbilities[defId][cardLevel] > 0)
						{
							totalAbilities[defId][cardLevel]--;
							level = cardLevel;
							count = 1;
							break;
						}
					}
				}
				
				result.Add(new HeroAbilityCardData(defId, level, count));
			}
			return result;
		}

		/// <summary>
		/// Waits until the end of the frame before showing the canvas group and turning the layout
		/// back on.
		/// </summary>
		IEnumerator EnableTopLevelLayout(CanvasGroup cg)
		{
			yield return new WaitForEndOfFrame();
			
			cg.alpha = 1f;
			_abilityGroupsRoot.enabled = true;
		}

		
		/// <summary>
		/// Data for one rank: the cards matched for it, the level its abilities require (MinRank),
		/// its zero-based rank index, whether it and every lower rank can be completed, and its
		/// first effect id.
		/// </summary>
		public class AbilityGroupData
		{
			public List<HeroAbilityCardData> Abilities {get; private set;}
			public int MinRank { get; private set; }
			public int AbilityGroupRank { get; private set; }
			public bool GroupAvailable { get; private set; }
			public string GroupBonusEffectId { get; private set; }
			
			public AbilityGroupData(string groupBonusEffectId, List<HeroAbilityCardData> abilities, int minRank, int abilityGroupRank, bool groupAvailable)
			{
				Abilities = abilities;
				MinRank = minRank;
				AbilityGroupRank = abilityGroupRank;
				GroupAvailable = groupAvailable;
				GroupBonusEffectId = groupBonusEffectId;
			}
		}
	}
}
