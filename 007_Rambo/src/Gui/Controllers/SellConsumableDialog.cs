/*
 * Lets the player choose how many of one held consumable or hero ability card to sell, then sells
 * them. Init picks card or consumable setup; each records the held count as the upper limit, sets
 * the price of one unit and stores the sell routine to run later. The Value property clamps the
 * chosen amount to 0..held and refreshes buttons, amount text, total price and the sell button
 * look on every change. Holding the +/- buttons repeats steps through a coroutine, and tapping the
 * amount opens a hidden typing field. A sale is refused with an alert when the bucks storage
 * cannot take the proceeds; otherwise Sold fires and the dialog closes once the sell routine calls
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using lanvetor;
using lanvetor.rambo.defData;

using Elravan.Locale;
using Rambo.Gui.Data.Heroes;

using Elravan.Gui;
using Elravan.Common.Resources;
using Elravan.Resources;
using Elravan.Utils;
using Rambo.Utils;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Utils.GuiEffect;
using RSG;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Heroes/SellConsumablesDialog")]
	public class SellConsumableDialog : GuiController
	{
		/// <summary>
		/// Raised after a sale completes, just before the dialog closes; subscribers are dropped on
		/// dispose.
		/// </summary>
		public event Action Sold;

		/// <summary>
		/// Seconds a +/- button must be held before auto-repeat starts; later repeats come every
		/// 0.05 seconds.
		/// </summary>
		private const float _holdingButtonDelay = 0.4f;
		/// <summary>
		/// Amount text as chosen/held, e.g. "3/10".
		/// </summary>
		private const string _amountFormat = "{0}/{1}";

		[SerializeField] private Text _title;
		[SerializeField] private Text _name;
		[SerializeField] private Image _icon;
		[SerializeField] private Text _cost;
		[SerializeField] private Text _buttonCost;
		[SerializeField] private Button _incButton;
		[SerializeField] private Button _decButton;
		[SerializeField] private Button _sellButton;
		[SerializeField] private AbilitiesSlot _abilitiesSlot;
		[SerializeField] private InputField _amount;
		/// <summary>
		/// Typing field swapped in for _amount when the amount is tapped; its text is parsed into
		/// Value when it changes.
		/// </summary>
		[SerializeField] private InputField _hiddenAmount;

		/// <summary>
		/// Chosen amount; when set through Value it stays within 0.._total.
		/// </summary>
		private int _value;
		private int _total;
		private IResource<Sprite> _resource;
		private string _id;
		private int _level;
		/// <summary>
		/// Price of a single unit, used for both the displayed unit cost and the button total.
		/// </summary>
		private int _costForOne;

		/// <summary>
		/// Sell routine chosen at init; it is handed an action that fires Sold and closes the
		/// dialog.
		/// </summary>
		private Action<Action> _sellCallback;

		/// <summary>
		/// _id is stored first because both init paths look up their def by it; ability cards are
		/// recognised by runtime type and also carry a level.
		/// </summary>
		public void Init(HeroBoostConsumableData data)
		{
			_id = data.DefId;
			if (data is HeroAbilityCardData cardData)
			{
				InitAbilityCard(cardData.Level);
			}
			else
			{
				InitConsumable();
			}
		}

		private void InitConsumable()
		{
			HeroBoostConsumableDef def = _logic.Defs.heroBoostConsumables[_id];

			InitCommon(def);

			_sellCallback = SellConsumable;

			// Expertise cards are counted from the player's free expertise points rather than
			// inventory and are sold through their own command, replacing the routine set just
			// above.
			if (def.IsExpertiseCard())
			{
				_total = _logic.Queries.GetExpertiseCards(_logic.Data.self.freeExpertisePoints ?? 0);
				_sellCallback = SellExpertiseCard;
			}
			else if (!def.IsClanMaterial() && _logic.Data.self.heroBoostConsumables.ContainsKey(_id))
			{
				// Non-clan items come from personal inventory; clan materials, or items not held
				// there, are looked up in the player's entry in the clan member list when in a
				// clan, and otherwise count as 0, leaving nothing to sell.
				_total = _logic.Data.self.heroBoostConsumables[_id];
			}
			else if (_logic.Clan != null && _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables.ContainsKey(_id))
			{
				_total = _logic.Clan.members[_logic.Data.self.userId].clanHeroBoostConsumables[_id];
			}
			else
			{
				_total = 0;
			}

			// Set after _total so the clamp uses the real limit; the dialog starts with everything
			// selected.
			Value = _total;

			_hiddenAmount.gameObject.SetActive(false);
		}

		private void InitAbilityCard(int level)
		{
			_level = level;
			HeroAbilityCardDef def = _logic.Defs.heroAbilityCards[_id];

			InitCommon(def);

			// A missing card id or level leaves the held count at 0.
			_total = 0;

			if (_logic.Data.self.heroAbilityCards.ContainsKey(_id)
				&& _logic.Data.self.heroAbilityCards[_id].ContainsKey(level))
			{
				_total = _logic.Data.self.heroAbilityCards[_id][level];
			}
			Value = _total;

			_hiddenAmount.gameObject.SetActive(false);

			_sellCallback = SellAbilityCard;

			// Ability cards show the ability slot in place of the plain icon.
			_icon.gameObject.SetActive(false);
			_abilitiesSlot.gameObject.SetActive(true);
			_abilitiesSlot.Init(_logic, _id, level);
		}

		/// <summary>
		/// Ability card defs are passed here too, so they are treated as HeroBoostConsumableDef.
		/// The icon loads asynchronously and the resource is kept so OnDispose can release it.
		/// </summary>
		private void InitCommon(HeroBoostConsumableDef def)
		{
			_name.text = def.name.Localize().ToUpper();

			// Takes the value of the first sellCost entry; with a price of 5 and Value 4 the
			// button shows 20.
			_costForOne = def.sellCost.First().Value;
			_cost.text = _costForOne.ToString();

			_resource = ResourceStorage.Instance.Get<Sprite>(def.icon);
			_resource.GetAsset(sprite =>
			{
				_icon.sprite = sprite;
				_icon.SetNativeSize();
			});

		}

		/// <summary>
		/// Does nothing with zero selected; the sell button is disabled before sending so a second
		/// press cannot start another sale while waiting.
		/// </summary>
		public void OnSellClicked()
		{
			if (Value > 0)
			{
				bool canBuy = CanSell();
				if (canBuy)
				{
					_sellButton.interactable = false;

					_sellCallback?.Invoke(() =>
					{
						Sold?.Invoke();
						Close();
					});
				}
				else
				{
					ShowOverfilledMessage();
				}
			}
		}

		/// <summary>
		/// The completion action runs on both Complete and Error, so the dialog closes either way.
		/// </summary>
		private void SellConsumable(Action cb)
		{
			var task = _logic.ServerCommands.SellBoostConsumables(_id, Value);
			task.Complete += _ => cb?.Invoke();
			task.Error += _ => cb?.Invoke();
		}

		private void SellExpertiseCard(Action cb)
		{
			_logic.Commands.SellExpertiseCard(Value, () => cb?.Invoke());
		}

		private void SellAbilityCard(Action cb)
		{
			_logic.Commands.SellHeroAbilityCard(_id, _level, Value, () => cb?.Invoke());
		}

		/// <summary>
		/// Stops any pending hold-repeat so a single click does not combine with auto-repeat.
		/// </summary>
		public void OnChangeValueClicked(int delta)
		{
			StopAllCoroutines();
			Value += delta;
		}
		
		public void OnChangeValueExit()
		{
			StopAllCoroutines();
		}

		/// <summary>
		/// Non-numeric input only restores the amount text; numbers go through the clamp, so typing
		/// 50 with 10 held selects 10.
		/// </summary>
		public void OnInputValueChanged()
		{
			_amount.gameObject.SetActive(true);
			_hiddenAmount.gameObject.SetActive(false);

			var val = 0;
			if (int.TryParse(_hiddenAmount.text, out val))
			{
				Value = val;
			}
			else
			{
				OnMobileInputCanceled();
			}
		}

		/// <summary>
		/// Hides the display field and shows an empty, focused typing field.
		/// </summary>
		public void OnAmountClicked()
		{
			_amount.gameObject.SetActive(false);
			_hiddenAmount.gameObject.SetActive(true);

			_hiddenAmount.text = string.Empty;
			_hiddenAmount.ActivateInputField();
		}

		public void OnMobileInputCanceled()
		{
			_amount.text = string.Format(_amountFormat, _value, _total); ;
		}

		/// <summary>
		/// Asks whether the bucks storage would be full after adding price times amount.
		/// </summary>
		private bool CanSell()
		{
			var cost = _costForOne * Value;
			return !_logic.Queries.IsStorageFilledFor("bucks", cost);
		}

		private void ShowOverfilledMessage()
		{
			var storageDef = _dataCenter.MapModel.GetStorageDefByResource("bucks");
			var name = storageDef.Value != null ? storageDef.Value.name : null;
			_guiManager.ShowAlert("resource_storage_filled".Localize(name.Localize()));
		}

		private int Value
		{
			get { return _value; }
			set
			{
				// With 10 held, setting 12 gives 10 and -1 gives 0; minus is disabled at 0 and
				// plus at the held count.
				_value = Mathf.Clamp(value, 0, _total);
				_decButton.interactable = _value > 0;
				_incButton.interactable = _value < _total;

				if (_amount != null)
				{
					_amount.text = string.Format(_amountFormat, _value, _total);
				}

				_buttonCost.text = (_value * _costForOne).ToString();

				// The sell button is greyed out while nothing is selected.
				if (_value > 0)
				{
					GuiEffect.Reset(_sellButton.gameObject, this);
				}
				else
				{
					GuiEffect.Desaturate(_sellButton.gameObject, this);
				}
			}
		}

		/// <summary>
		/// The first step happens only after the hold delay.
		/// </summary>
		public void OnChangeValuePointerDown(int delta)
		{
			StartCoroutine(OnPressing(delta, _holdingButtonDelay));
		}

		/// <summary>
		/// Each step waits, applies delta, then starts a new step at 0.05 s until a limit is
		/// reached; e.g. delta +1, held 3, at 1: after 0.4 s it is 2, after 0.05 s 3, then it
		/// stops.
		/// </summary>
		private IEnumerator OnPressing(int delta, float delay)
		{
			yield return new UnityEngine.WaitForSeconds(delay);
			Value += delta;
			if (Value > 0 && Value < _total)
			{
				StartCoroutine(OnPressing(delta, 0.05f));
			}
			else
			{
				StopAllCoroutines();
			}
		}

		/// <summary>
		/// Releases the icon resource, stops repeats and drops Sold subscribers.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			if (_resource != null)
			{
				_resource.Dispose();
				_resource = null;
			}

			StopAllCoroutines();
			Sold = null;
		}
	}
}
