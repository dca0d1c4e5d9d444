/*
 * Shows one ability-set bonus as a description, a rank label, the bonus icon and a row of ability
 * cards joined by plus separators, each card with its own tooltip. The three-argument Init
 * rebuilds that row from the shared logic's ability list for the bonus and rank. The larger Init
 * calls it first, then walks the stored cards to grey out unowned ones and attach insert or market
 * handlers. _items owns every spawned object for destruction on rebuild, while _abilityItems holds
 * only the cards. When a CanvasGroup is present, the row stays invisible with layout off until a
 * coroutine restores both at end of frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.HeroAbilities;
using Elravan.SharedLogic;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
	public class AbilitySetItem : MonoBehaviour
	{
		[SerializeField]
		Text _desc;

		[SerializeField]
		AbilitySetBonusItem _abilitySetItem;

		[SerializeField]
		Text _abilitySetItemRankText;

		[SerializeField]
		GameObject _plusPrefab;

		[SerializeField]
		AbilitiesSlot _abilityItemPrefab;

		[SerializeField]
		Vector3 _abilityItemScale;

		[SerializeField]
		GameObject _abilityItemContainer;

		/// <summary>
		/// Every object spawned for the row, both cards and separators, so the next Init can
		/// destroy them all.
		/// </summary>
		List<GameObject> _items = new List<GameObject>();

		/// <summary>
		/// Only the card components, in display order; the larger Init iterates these after the
		/// rebuild.
		/// </summary>
		List<AbilitiesSlot> _abilityItems = new List<AbilitiesSlot>();

		/// <summary>
		/// Pending UpdateLayouts run, kept so a new Init or OnDestroy can stop it.
		/// </summary>
		Coroutine _coroutine;

		/// <summary>
		/// Builds the ability cards, then greys out each card the user lacks and rewires its
		/// tooltip to either insert an owned card or open the shop. userAbilityCards maps card id
		/// to level to count and is decremented here, so pass a copy if the caller still needs the
		/// counts. When selectedSlot is null, the insert button is disabled.
		/// </summary>
		public void Init(ISharedLogic logic, Services.ViewServices.IGuiManager guiManager, string bonusId, int rank, Dictionary<string, Dictionary<int, int>> userAbilityCards, Action<string, int> insertBonus = null, Action<string, int> insertAbility = null, Action disabledAction = null, AbilitiesSlot selectedSlot = null)
		{
			// Shared by the unowned-card tooltips and the set tooltip: closes every dialog before
			// going to the abilities chest in the market.
			UnityAction goToMarket = delegate {
				guiManager.CloseAllDialogs();
				HeroAbilitiesHelper.GotoAbilitiesChestInMarket(logic, guiManager);
			};

			// Must run first, because it rebuilds _abilityItems and attaches the default tooltip
			// handlers that the loop below relies on.
			Init(logic, bonusId, rank);

			// Set when any card is missing; the bonus icon is then greyed and its tooltip leads to
			// the market instead of inserting.
			bool greyHelpTooltip = false;
			foreach (var abilityItem in _abilityItems)
			{
				var tooltip = abilityItem.GetComponent<ButtonHelpTooltip>();

				// Insertion is allowed only when a slot is selected, its type matches the card's,
				// and it is not blocked.
				bool actionDisabled = selectedSlot == null || selectedSlot.SlotType != abilityItem.SlotType || selectedSlot.State == AbilitiesSlot.SlotState.Blocked;

				// A card counts as owned when the user has at least one copy at its level or
				// higher; for a level-2 card, {3: 1} qualifies but {1: 5} or {2: 0} does not.
				if (!userAbilityCards.ContainsKey(abilityItem.SlotItem.DefId) || !userAbilityCards[abilityItem.SlotItem.DefId].Keys.Any(lvl => lvl >= abilityItem.SlotItem.Level && userAbilityCards[abilityItem.SlotItem.DefId][lvl] > 0))
				{
					GuiEffect.Desaturate(abilityItem.gameObject, this);

					// Copied to locals so the handler captures these values rather than reading
					// the loop variable later.
					string defId = abilityItem.SlotItem.DefId;
					int level = abilityItem.SlotItem.Level;

					if (tooltip != null)
					{
						tooltip.Unsubscribe();

						tooltip.OnTooltipCreated += delegate (HelpTooltipContentBase t) {
							var tt = (t as ExpertiseSlotTooltip);
							var type = AbilitiesSlot.ParseSlotAbilityType(logic.Defs.heroAbilityCards[defId].abilityType);
							tt.Init(logic, -1, AbilitiesSlot.SlotState.Filled, type, new AbilitiesSlot.AbilitiesSlotItem(defId, level), null);
							tt.InitGreenButton(new ButtonCallbackEntry("goto_button".Localize(), goToMarket));
						};
					}

					greyHelpTooltip = true;
				}
				else
				{
					// Takes the first qualifying level in the dictionary's key enumeration order,
					// not necessarily the lowest one.
					int level = userAbilityCards[abilityItem.SlotItem.DefId].Keys.First(lvl => lvl >= abilityItem.SlotItem.Level && userAbilityCards[abilityItem.SlotItem.DefId][lvl] > 0);

					// Consumes that copy, so a later card with the same id can't count it again;
					// two such cards against {2: 1} leave the second one greyed.
					userAbilityCards[abilityItem.SlotItem.DefId][level]--;

					// Delegates run in subscription order, so this runs after the handler added
					// during the rebuild, which has already filled the tooltip; only the green
					// button is set here.
					tooltip.OnTooltipCreated += delegate (HelpTooltipContentBase t) {
						var tt = (t as ExpertiseSlotTooltip);
						tt.InitGreenButton(new ButtonCallbackEntry("insert_ability".Localize(), delegate {
							if (insertAbility != null)
								insertAbility(abilityItem.SlotItem.DefId, level);
							// The tooltip closes after the callback only when the action was
							// enabled, which is the same flag that enables the button.
							if (!actionDisabled)
								tooltip.Close();
						}), !actionDisabled);
					};
				}
			}

			// Greys the bonus icon when any card is missing and leaves it in colour otherwise.
			GuiEffect.DesaturateEnable(greyHelpTooltip, _abilitySetItem.gameObject, this);

			var setTooltip = _abilitySetItem.GetComponent<ButtonHelpTooltip>();
			if (setTooltip == null)
				return;

			setTooltip.Unsubscribe();

			if (greyHelpTooltip)
			{
				setTooltip.OnTooltipCreated += delegate (HelpTooltipContentBase t) {
					var w = (t as AbilityBonusTooltip);
					w.Init(logic, bonusId, rank, true, false);
					w.InitButton(new ButtonCallbackEntry("goto_button".Localize(), goToMarket), false);
				};
			} else
			{
				setTooltip.OnTooltipCreated += delegate (HelpTooltipContentBase t) {
					var w = (t as AbilityBonusTooltip);
					w.Init(logic, bonusId, rank, true, false);
					// disabledAction takes precedence over insertBonus, and the button's flag is
					// true only when disabledAction is set.
					w.InitButton(new ButtonCallbackEntry("workshop_abilities_insert".Localize(), delegate {
						if (disabledAction != null)
							disabledAction();
						else if (insertBonus != null)
						{
							insertBonus(bonusId, rank);
							setTooltip.Close();
						}
					}), disabledAction != null);
				};
			}
		}

		public void Init(ISharedLogic logic, string bonusId, int rank)
		{
			// Destroying and clearing both lists lets Init run repeatedly on the same element.
			foreach (var item in _items)
			{
				Destroy(item);
			}
			_items.Clear();
			_abilityItems.Clear();

			_desc.text = HeroAbilitiesHelper.GetHeroAbilitySetBonusDetailedDesc(logic, bonusId, rank);

			_abilitySetItem.Init(logic, bonusId, rank, t => { t.Init(logic, bonusId, rank, true, false); });
			_abilitySetItemRankText.text = "workshop_bonus_ranks_single".Localize(Formatter.ToRoman(rank + 1));

			var abilties = logic.Queries.GetAbilitiesForBonus(bonusId, rank);
			for (int i = 0; i < abilties.Length; i++)
			{
				var ability = abilties[i];

				// A separator precedes every card except the first, so three abilities give card +
				// card + card.
				if (i > 0)
				{
					var plusItem = _plusPrefab.InstantiateInParent(_abilityItemContainer);
					_items.Add(plusItem);
				}

				var item = _abilityItemPrefab.gameObject.InstantiateInParent<AbilitiesSlot>(_abilityItemContainer);
				item.RectTransform().localScale = _abilityItemScale;
				item.Init(logic, ability.id, ability.level);
				_items.Add(item.gameObject);
				_abilityItems.Add(item);

				var tooltip = item.GetComponent<ButtonHelpTooltip>();
				if (tooltip != null)
				{
					// Resolved once per card outside the handler, so the definition lookup is not
					// repeated on every tooltip open.
					var type = AbilitiesSlot.ParseSlotAbilityType(logic.Defs.heroAbilityCards[ability.id].abilityType);
					tooltip.OnTooltipCreated += delegate (HelpTooltipContentBase t) {
						var tt = (t as ExpertiseSlotTooltip);
						tt.Init(logic, -1, AbilitiesSlot.SlotState.Filled, type, new AbilitiesSlot.AbilitiesSlotItem(ability.id, ability.level), null, false, true);
					};
				}
			}

			// With a CanvasGroup, the row is kept invisible and unarranged until end of frame, so
			// newly spawned children are not shown mid-layout.
			var cg = gameObject.GetComponent<CanvasGroup>();
			var layout = gameObject.GetComponent<HorizontalLayoutGroup>();
			if (cg != null)
			{
				layout.enabled = false;
				cg.alpha = 0f;
				// Stops an earlier pending restore, so only the latest Init's run completes.
				if (_coroutine != null)
				{
					StopCoroutine(_coroutine);
				}
				_coroutine = StartCoroutine(UpdateLayouts(cg, layout));
			}
		}

		void OnDestroy()
		{
			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
			}
		}

		IEnumerator UpdateLayouts(CanvasGroup cg, HorizontalLayoutGroup layout)
		{
			// Waits for the end of the current frame before re-enabling layout and making the row
			// visible.
			yield return new WaitForEndOfFrame();
			layout.enabled = true;
			cg.alpha = 1f;
		}
	}
}
