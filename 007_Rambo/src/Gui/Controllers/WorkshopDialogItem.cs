/*
 * Shows one workshop recipe row: the result icon and tooltip, its cost and duration, and one
 * element per required consumable. Depending on the workshop state string ("idle", "crafting",
 * "ready") and on recipe locking, it switches which of six child objects are active. Init must run
 * first, because it builds the object group and the required elements and sets the starting
 * CraftItemState. UpdateAvailability and UpdateItemState then recompute that state and the visible
 * controls. The craft button is desaturated whenever the state is not CraftAvailable, and button
 * clicks are re-raised as CraftButtonClicked and FinishButtonClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Common.Resources;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;
using Rambo.Utils;

namespace Rambo.Gui.Controllers {
	public class WorkshopDialogItem : MonoBehaviour
	{
		[SerializeField]
		private WorkshopDialogItemElement _requiredConsumablePrefab;
		[SerializeField]
		private TimeProgressBar _timeProgressBar;
		[SerializeField]
		private Image _resultConsumableImage;
		[SerializeField]
		private PriceElement _price;
		[SerializeField]
		private Text _durationValue;
		[SerializeField]
		private Text _speedupButtonLabel;
		[SerializeField]
		private Text _speedupPriceLabel;
		[SerializeField]
		private Text _notAvailableLabel;
		[SerializeField]
		private Text _speedupOldPriceLabel;
		[SerializeField]
		private GameObject _discountItem;
		[SerializeField]
		private Text _discountText;
		[SerializeField]
		private Transform _speedupPriceContainer;
		[SerializeField]
		private Transform _craftButton;
		[SerializeField]
		private RectTransform _requiredConsumableContainer;
		[SerializeField]
		private RectTransform _durationContainer;
		[SerializeField]
		private RectTransform _craftButtonsSlot;
		[SerializeField]
		private RectTransform _speedupButtonsSlot;
		[SerializeField]
		private SpritesMap _icons;
		[SerializeField]
		private ButtonHelpTooltip _resultTooltip;

		/// <summary>
		/// ClanMaterialCraftUnavailable is set only by LockRecipe, and it makes the "idle" state
		/// show the not-available label instead of the price.
		/// </summary>
		private CraftItemStates _craftItemState = CraftItemStates.CraftAvailable;
		/// <summary>
		/// When false, UpdateItemState does nothing and each required element is updated as locked.
		/// </summary>
		private bool _isRecipeAvailable;
		private string _resultConsumableId;
		private string _blueprintId;
		private List<WorkshopDialogItemElement> _requiredElements;
		private IResource<Sprite> _iconLoader;
		/// <summary>
		/// Built in Init from the price, the two button slots, the speedup price, the progress bar
		/// and the label. Each SetActive call passes a predicate that picks the objects to be
		/// active.
		/// </summary>
		private GameObjectsGroup _group;
		private HeroBoostConsumableDefExtension.SpecialMatirials _specialMatirial;

		public enum CraftItemStates
		{
			CraftAvailable = 0,
			CraftUnavailableWorkshopBusy = 1,
			Done = 2,
			CraftUnavailableNotEnoughConsumables = 3,
			ClanMaterialCraftUnavailable = 4,
		}

		public event Action<WorkshopDialogItem> CraftButtonClicked;
		public event Action<WorkshopDialogItem> FinishButtonClicked;

		public string ResultConsumableId
		{
			get {
				return _resultConsumableId;
			}
		}

		public CraftItemStates CraftItemState
		{
			get { return _craftItemState; }
		}

		public string BlueprintId
		{
			get { return _blueprintId; }
		}

		public bool IsClanWarMaterial
		{
			get { return _specialMatirial == HeroBoostConsumableDefExtension.SpecialMatirials.ClanWarMaterial; }
		}

		public bool IsClanHhMaterial
		{
			get { return _specialMatirial == HeroBoostConsumableDefExtension.SpecialMatirials.ClanHhMaterial; }
		}

		public bool IsNightmareMaterial
		{
			get { return _specialMatirial == HeroBoostConsumableDefExtension.SpecialMatirials.NightmareMaterial; }
		}

		/// <summary>
		/// Buyable materials never enter CraftUnavailableNotEnoughConsumables, even when
		/// consumables are short.
		/// </summary>
		public bool IsBuyableMaterial
		{
			get { return IsClanHhMaterial || IsNightmareMaterial; }
		}

		/// <summary>
		/// Ignored once the recipe is unavailable. duration and elapsed are used only for
		/// "crafting". Any other state string leaves everything unchanged.
		/// </summary>
		public void UpdateItemState(string state, long duration = 0, long elapsed = 0)
		{
			if (_craftButtonsSlot == null || !_isRecipeAvailable)
			{
				return;
			}

			switch (state)
			{
				case "ready":
					{
						_group.SetActive(obj => obj == _speedupButtonsSlot.gameObject);
						_craftItemState = CraftItemStates.Done;
						_speedupButtonLabel.text = "collect".Localize();
						break;
					}

				case "crafting":
					{
						_group.SetActive(obj
							=> obj == _speedupButtonsSlot.gameObject
							|| obj == _timeProgressBar.gameObject
							|| obj == _speedupPriceContainer.gameObject
						);

						_craftItemState = CraftItemStates.CraftUnavailableWorkshopBusy;
						_speedupButtonLabel.text = "speedup_craft_finish".Localize();
						_timeProgressBar.StartTick(duration, elapsed);

						break;
					}

				case "idle":
					{
						// Reached through LockRecipe, which sets this state before calling. Label
						// priority is clan Hh, then nightmare, then clan war.
						if (_craftItemState == CraftItemStates.ClanMaterialCraftUnavailable)
						{
							_group.SetActive(obj => obj == _notAvailableLabel.gameObject);
							if (IsClanHhMaterial) SetNotAvailableLabelForClanHhMaterial();
							else if (IsNightmareMaterial) SetNotAvailableLabelForNightmareMaterial();
							else SetNotAvailableLabelForClanWarMaterial();
						}
						else
						{
							_group.SetActive(obj 
								=> obj == _price.gameObject
								|| obj == _craftButtonsSlot.gameObject
								);
						}

						break;
					}
			}
		}

		/// <summary>
		/// The button is undesaturated first. The &amp;= operator evaluates its right side every
		/// time, so UpdateAvailableCount runs on every element, not just until the first shortage.
		/// </summary>
		public void UpdateAvailability(Dictionary<string, int> playerConsumables, string state, bool lockRecipe)
		{
			GuiEffect.DesaturateEnable(false, _craftButton.gameObject, this);

			var isAvailableConsumables = true;

			foreach (var requiredElement in _requiredElements)
			{
				isAvailableConsumables &= requiredElement.UpdateAvailableCount(playerConsumables, lockRecipe || !_isRecipeAvailable);
			}

			// Keeps the Done state and its "collect" button. The button stays undesaturated from
			// the first line.
			if (state == "ready" && CraftItemState == CraftItemStates.Done && !lockRecipe)
			{
				return;
			}

			if (lockRecipe)
			{
				LockRecipe();
			}
			else
			{
				if (state != "idle")
				{
					_craftItemState = CraftItemStates.CraftUnavailableWorkshopBusy;
				}
				else
				{
					if (!isAvailableConsumables && !IsBuyableMaterial)
					{
						_craftItemState = CraftItemStates.CraftUnavailableNotEnoughConsumables;
					}
					else
					{
						_craftItemState = CraftItemStates.CraftAvailable;
					}
				}
			}
			
			var desaturate = _craftItemState != CraftItemStates.CraftAvailable;
			GuiEffect.DesaturateEnable(desaturate, _craftButton.gameObject, this);
		}

		/// <summary>
		/// The state must be set, and UpdateItemState called, before _isRecipeAvailable is cleared,
		/// because UpdateItemState returns early once the flag is false. The row is then moved to
		/// the end of its siblings and greyed out along with its images.
		/// </summary>
		private void LockRecipe()
		{
			_craftItemState = CraftItemStates.ClanMaterialCraftUnavailable;
			UpdateItemState("idle");
			_isRecipeAvailable = false;
			gameObject.transform.SetAsLastSibling();
			GuiEffect.DesaturateEnable(true, gameObject, this, withImage: true);
		}

		/// <summary>
		/// The discount is checked per blueprint. Prices are cast to long before formatting, and
		/// the old price and percentage are written only when a discount applies. For example,
		/// SpeedUpDiscount 20 shows "20%".
		/// </summary>
		public void UpdateSpeedUpPrice(WorkshopModel model)
		{
			bool isAvailable = model.SpeedUpDiscountAvailable(_blueprintId);

			_speedupOldPriceLabel.gameObject.SetActive(isAvailable);
			_discountItem.gameObject.SetActive(isAvailable);
			_speedupPriceLabel.text = ((long)(isAvailable ? model.DiscountedSpeedUpPrice : model.SpeedUpPrice)).SplitNumber();

			if (!isAvailable) { return; }

			_discountText.text = String.Format("{0}%", model.SpeedUpDiscount);
			_speedupOldPriceLabel.text = ((long)model.SpeedUpPrice).SplitNumber();
		}

		/// <summary>
		/// The price uses the first entry of def.cost for both its icon key and its amount, so
		/// def.cost needs at least one entry. The result icon arrives through the OnIconLoaded
		/// callback.
		/// </summary>
		public void Init(string defId, CraftBlueprintDef def, List<ConsumableEntry> requiredConsumables,
			HeroBoostConsumableDef result, bool isEnough, bool isRecipeAvailable, string state,
			HeroBoostConsumableDefExtension.SpecialMatirials specialMatirial)
		{
			_specialMatirial = specialMatirial;
			// Gives the craft button a per-blueprint tutorial name, "Craft" followed by defId.
			_craftButton.GetComponent<SpecialButton>().TutorialName = "Craft" + defId;
			_group = new GameObjectsGroup(
				_price.gameObject,
				_speedupButtonsSlot.gameObject,
				_craftButtonsSlot.gameObject,
				_speedupPriceContainer.gameObject,
				_timeProgressBar.gameObject,
				_notAvailableLabel.gameObject
			);
			_resultTooltip.SetText(result.desc.Localize());
			_isRecipeAvailable = isRecipeAvailable;
			_blueprintId = defId;
			_requiredElements = new List<WorkshopDialogItemElement>();

			_iconLoader = ResourceStorage.Instance.Get<Sprite>(result.largeIcon);
			_iconLoader.GetAsset(OnIconLoaded);

			_resultConsumableId = def.resultConsumable;

			_price.Init(
				_icons[def.cost.Keys.First()],
				def.cost.Values.First(),
				!isEnough);

			_durationValue.text = ((long)def.duration).MsToFormatedString(showDays: false, showMinutes: false, showHours: false);

			var haveAllRequariedConsumables = true;
			foreach (var consumable in requiredConsumables)
			{
				var element = _requiredConsumablePrefab.gameObject.InstantiateInParent<WorkshopDialogItemElement>(_requiredConsumableContainer);
				element.Init(consumable, isRecipeAvailable, specialMatirial);
				_requiredElements.Add(element);

				// The starting availability comes from each entry's counts, not from the element
				// it just created.
				haveAllRequariedConsumables &= consumable.AvailableCount >= consumable.RequairedCount;
			}

			// Same state rule as UpdateAvailability, applied without the lock check.
			if (state != "idle")
			{
				_craftItemState = CraftItemStates.CraftUnavailableWorkshopBusy;
			}
			else
			{
				if (!haveAllRequariedConsumables && !IsBuyableMaterial)
				{
					_craftItemState = CraftItemStates.CraftUnavailableNotEnoughConsumables;
				}
				else
				{
					_craftItemState = CraftItemStates.CraftAvailable;
				}
			}

			var desaturate = _craftItemState != CraftItemStates.CraftAvailable;
			GuiEffect.DesaturateEnable(desaturate, _craftButton.gameObject, this);

			// Only special materials get a reason label here; for other locked recipes the caller
			// can use SetNotAvailableLabel.
			if (!isRecipeAvailable)
			{
				_craftButtonsSlot.gameObject.SetActive(false);
				_speedupButtonsSlot.gameObject.SetActive(false);

				GuiEffect.Desaturate(gameObject, this, withImage: true);

				if (IsClanWarMaterial) SetNotAvailableLabelForClanWarMaterial();
				else if (IsClanHhMaterial) SetNotAvailableLabelForClanHhMaterial();
				else if (IsNightmareMaterial) SetNotAvailableLabelForNightmareMaterial();
			}
		}

		/// <summary>
		/// Shows one level above the argument: levelRequired 2 displays 3.
		/// </summary>
		public void SetNotAvailableLabel(int levelRequired)
		{
			_notAvailableLabel.gameObject.SetActive(true);
			_notAvailableLabel.text = LocaleDictionary.WorkshopLocale.WorkshopUpgradeRequired.GetValueWithArgs(levelRequired + 1);
		}

		private void SetNotAvailableLabelForClanWarMaterial()
		{
			_notAvailableLabel.gameObject.SetActive(true);
			_notAvailableLabel.text = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringClanWar.Value;
		}

		private void SetNotAvailableLabelForClanHhMaterial()
		{
			_notAvailableLabel.gameObject.SetActive(true);
			_notAvailableLabel.text = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringClanHh.Value;
		}

		private void SetNotAvailableLabelForNightmareMaterial()
		{
			_notAvailableLabel.gameObject.SetActive(true);
			_notAvailableLabel.text = LocaleDictionary.WorkshopLocale.AvailableOnlyDuringNightmareNpcChain.Value;
		}

		/// <summary>
		/// Raised without a null check, so a CraftButtonClicked subscriber must exist before the
		/// button is pressed; FinishClick has the same rule.
		/// </summary>
		public void CraftClick()
		{
			CraftButtonClicked(this);
		}

		public void FinishClick()
		{
			FinishButtonClicked(this);
		}

		/// <summary>
		/// SetNativeSize resizes the image to the sprite's own pixel size.
		/// </summary>
		private void OnIconLoaded(Sprite sprite)
		{
			_resultConsumableImage.sprite = sprite;
			_resultConsumableImage.SetNativeSize();
		}

		/// <summary>
		/// Drops the subscribers and disposes the icon loader.
		/// </summary>
		private void OnDestroy()
		{
			CraftButtonClicked = null;
			FinishButtonClicked = null;

			if (_iconLoader != null)
			{
				_iconLoader.Dispose();
				_iconLoader = null;
			}
		}
	}
}
