/*
 * Builds the upgrade dialog for one map item and drives the upgrade request. Init reads the item's
 * level definition, its restriction checks and its discount state, toggles which widgets show, and
 * then fills the price, details, new-items and 3D preview sections. ClearContent runs at the start
 * of each Init, so the dialog can be re-initialised in place: after an instant upgrade, or when it
 * switches to the headquarters. Upgrade validates resources with ResourceSpendTool and either
 * upgrades directly or offers a shop or confirmation dialog. Its afterUpgrade callback then closes
 * the dialog or re-runs Init for the same model. The preview renderer is created per Init and
 * destroyed on close, dispose and re-init.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Common.Resources;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Upgrade;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Network;
using Elravan.Log;

namespace Rambo.Gui.Controllers.Upgrade
{
	[Resource("Gui/UpgradeDialog")]
	public class UpgradeDialog : GuiController
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Text _levelLabel;
		[SerializeField]
		private GameObject _levelObject;
		[SerializeField]
		private Button _instantUpgradeButton;
		[SerializeField]
		private Text _instantUpgradeOldPrice;
		[SerializeField]
		private GameObject _discountItem;
		[SerializeField]
		private Text _discountText;
		[SerializeField]
		private Text _instantUpgradePrice;
		[SerializeField]
		private Text _instantUpgradeLabel;
		[SerializeField]
		private Button _gotoHeadquartersButton;
		[SerializeField]
		private Text _gotoHeadquartersButtonLabel;	
		
		[SerializeField]
		private RectTransform _layout;
		[SerializeField]
		private Text _restrictionsLabel;
		[SerializeField]
		private Text _restrictionLevel;
		[SerializeField]
		private GameObject _restrictionLevelObject;
		[SerializeField]
		private Text _headquartersRestriction;
		[SerializeField]
		private Text _description;
		[SerializeField]
		private Button _upgradeButton;
		[SerializeField]
		private Text _upgradeLabel;	
		[SerializeField]
		private Text _upgradeDuration;
		[SerializeField]
		private Image _upgradeDurationIcon;
		[SerializeField]
		private Image _leftBackground;
		[SerializeField]
		private VerticalLayoutGroup _detailsContainer;
		[SerializeField]
		private RectTransform _priceContainer;
		[SerializeField] 
		private UpgradeNewItemsElement _newItemsBlock;
		[SerializeField]
		private GameObject _priceItemPrefab;
		[SerializeField]
		private GameObject _detailsItemPrefab;
		[SerializeField]
		private GameObject _previewRendererPrefab;		
		[SerializeField]
		private Vector3 _previewItemRotation;
		[SerializeField]
		private RectTransform _imageRect;
		[SerializeField]
		private GameObject _spinner;
		[SerializeField]
		private SpritesMap _spritesMap;
		
		private IMapItemModel _model;
		private PreviewRenderer _previewRenderer;
		private IResource<Sprite> _flagResource = null;
		/// <summary>
		/// Instant-upgrade price with any active sale discount already written into its "real"
		/// entry by Init; OnUpgradeInstantlyClicked charges this value.
		/// </summary>
		private PlayerResources _instantUpgradeCost;
		
		public UpgradeDialog()
		{

		}
		
		public void Init(IMapItemModel model)
		{
			ClearContent();
			_guiManager.TopChanged += OnTopChanged;
			_model = model;
			// Level looks zero-based: a model at Level 3 shows "4" as its current level and a
			// title of upgrading to 5.
			_title.text = string.Format("upgrade_to".Localize(), model.Level + 2).ToUpperInvariant();
			_levelLabel.text = string.Format("formated_level".Localize().ToUpperInvariant(), model.Level + 1);

			var mapItemLevelDef = model.MapItemLevelDef;
            RestrictionsDef restriction = null;
			// With no upgrade block, restriction stays null and duration stays 0, which hides the
			// duration text and icon further down.
			long duration = 0;
			if (mapItemLevelDef.upgrade != null)
			{
				restriction = mapItemLevelDef.upgrade.restriction;
                duration = (long)mapItemLevelDef.upgrade.duration;
			}

			var isRestrictedWithPlayerLevel = _model.IsUpgrageRestrictedWithPlayerLevel();
			var isRestrictedWithClanLevel = _model.IsUpgrageRestrictedWithClanLevel();
			var isRestrictedWithHeadquartersLevel = _model.IsUpgrageRestrictedWithHeadquartesLevel();
			var isRestrictionExist = isRestrictedWithHeadquartersLevel || isRestrictedWithPlayerLevel || isRestrictedWithClanLevel;
			var isUpgradable = model.IsUpgradable;
			var iBuilderBaseModel = model is BuildersBaseModel;
			
			// The level row appears when the item is maxed or blocked. Otherwise the price and
			// upgrade buttons take that space.
			_levelObject.SetActive(!isUpgradable || isRestrictionExist);
			// Builders-base items show their description even when upgradable, because they get no
			// regular upgrade button. HandleRestrictions may turn this back on with hint text.
			_description.gameObject.SetActive((!isUpgradable || iBuilderBaseModel) && !isRestrictionExist);
			_description.text = model.MapItemDef.desc.Localize();
            _instantUpgradeButton.gameObject.SetActive(isUpgradable && !isRestrictionExist);
			var isUpgradeDiscountAvailable = _model.IsUpgradeDiscountAvailable;
            _instantUpgradeOldPrice.gameObject.SetActive(isUpgradeDiscountAvailable);
			_instantUpgradeCost = model.GetInstantUpgradeCost();
			int offer = _instantUpgradeCost["real"];

			_discountItem.gameObject.SetActive(isUpgradeDiscountAvailable);
			if (isUpgradeDiscountAvailable)
			{
				_instantUpgradeOldPrice.text = Formatter.SplitNumber(offer);
				int discount = _dataCenter.SalesModel.GetActiveUpgradeSale().type.upgrades.discount;
				// Worked example: offer 1000 with discount 15 gives 1000 * 0.85 = 850. The int
				// cast truncates, so 999 at 15% becomes 849, not 850.
				int discountedPrice = (int)(offer * ((100 - discount) / 100f));

				// Writes the discounted amount back into the shared cost object, so the
				// confirmation dialog and the cost check use the reduced price.
				_instantUpgradeCost.SetResource("real", discountedPrice);
				_instantUpgradePrice.text = Formatter.SplitNumber(discountedPrice);
				_discountText.text = string.Format("{0}%", discount);
			}
			else
			{
				_instantUpgradePrice.text = Formatter.SplitNumber(offer);
			}

            _instantUpgradeLabel.text = "instant_upgrade_button".Localize();
            _leftBackground.gameObject.SetActive(isUpgradable && !isRestrictionExist);
            // Builders-base items can only be upgraded instantly; the timed upgrade button stays
            // hidden for them.
            _upgradeButton.gameObject.SetActive(isUpgradable && !isRestrictionExist && !iBuilderBaseModel);
            _upgradeDuration.text = Converter.MsToFormatedString(duration, false, false, false);
            _upgradeDuration.gameObject.SetActive(duration > 0);
            _upgradeDurationIcon.gameObject.SetActive(duration > 0);
            _upgradeLabel.text = "upgrade_button".Localize();
			
			// A level without an upgrade block passes a null restriction, which HandleRestrictions
			// tolerates.
			HandleRestrictions(isUpgradable, isRestrictedWithPlayerLevel, isRestrictedWithClanLevel, isRestrictedWithHeadquartersLevel, restriction);

			// These are the cases where the goto-headquarters path is unavailable. The layout's
			// left offset is then reset from its right offset, scaled by the parent's x scale.
			if ((isRestrictedWithPlayerLevel || isRestrictedWithClanLevel || !_dataCenter.MapModel.HeadquartersModel.IsUpgradable || iBuilderBaseModel))
			{
				_layout.offsetMin = new Vector2(_layout.offsetMax.x * _layout.parent.localScale.x, _layout.offsetMin.y);
			}

            // Price rows are built only when the timed upgrade button is shown.
            if (isUpgradable && !isRestrictionExist && !iBuilderBaseModel)
			{
				SetupPrice();
			}

			InitializeDetails(model.GetDetailsInfo(true));			
			// For an upgradable item the preview shows the next level's idle-state prefab, read
			// from levels[Level + 1]. A maxed item shows its current prefab.
			var prefabId = isUpgradable ? model.MapItemDef.levels[model.Level + 1].states["idle"].prefabId : model.GetPrefabId();
			InitializePreview(prefabId);
		}

		private void ClearContent()
		{
			// Removes every child from the details and price containers. This lets a repeated Init
			// start from empty containers instead of appending to the previous item's rows.
			_detailsContainer.transform.RemoveAllChildren(go => true);
			_newItemsBlock.Clear();
			_priceContainer.transform.RemoveAllChildren(go => true);
			ClearPreviewRenderer();
		}

		private void HandleRestrictions(bool isUpgradable, bool isRestrictedWithPlayerLevel, bool isRestrictedWithClanLevel, bool isRestrictedWithHeadquartersLevel, RestrictionsDef restriction)
		{       
			// Stays 0 when there is no restriction, so the headquarters text would ask for level
			// 1.
			var headquartersLevelRestricted = 0;
			restriction?.HasHeadquartersRestriction(out headquartersLevelRestricted);
			_headquartersRestriction.gameObject.SetActive(isUpgradable && isRestrictedWithHeadquartersLevel);
			_restrictionsLabel.gameObject.SetActive(isUpgradable && (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));
			_restrictionLevelObject.gameObject.gameObject.SetActive(isUpgradable && (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));
			var headquartersModelIsUpgradable = _dataCenter.MapModel.HeadquartersModel.IsUpgradable;
            if (isRestrictedWithHeadquartersLevel && !headquartersModelIsUpgradable)
			{
				// Logs, without stopping, the case where the required headquarters level is beyond
				// the headquarters' maximum. The goto button below stays hidden then.
				Tracer.LogError("Upgrade restriction contains headquarters level more than total number of headquarters levels", TagType.Full);
			}
						
			// Goto appears only when headquarters is the sole blocker and the headquarters can
			// still be upgraded. A player or clan restriction hides it.
			_gotoHeadquartersButton.gameObject.SetActive(isUpgradable && headquartersModelIsUpgradable && isRestrictedWithHeadquartersLevel
				&& !(isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));
			_gotoHeadquartersButtonLabel.text = "goto_button".Localize();
			if (isRestrictedWithHeadquartersLevel)
			{
				// Required level is shown one higher than the stored value, matching the Level + 1
				// display in Init.
				_headquartersRestriction.text = "need_to_upgrade_headquarters".Localize(headquartersLevelRestricted + 1);
			}			
			if (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel)
			{
				// Player and clan restrictions share this label, which shows the playerLevel
				// minimum plus one. The description is forced on and replaced with the hint,
				// whatever Init set.
				_restrictionsLabel.text = "need_player_level".Localize(string.Empty);
				_restrictionLevel.text = (restriction.playerLevel.minLevel + 1).ToString();
				_description.gameObject.SetActive(true);
				_description.text = "need_player_level_hint".Localize();
			}
		}

		private void SetupPrice()
		{
			PlayerResources owned;
			PlayerResources loss;
			// owned is not read here. Only loss marks rows: a price row is flagged when its
			// resource key appears in loss.
			var cost = _model.GetUpgradeCost(out owned, out loss);

			foreach (var res in cost.GetDataSorted())
			{
				var priceItem = Instantiate(_priceItemPrefab);
				if (priceItem != null)
				{
					var rectTransform = priceItem.transform as RectTransform;
					rectTransform.SetParent(_priceContainer, false);
				}
				var priceElement = priceItem.GetComponent<PriceElement>();
                // The sprite comes from the spritesMap by resource key. Each row is placed in
                // _priceContainer, which ClearContent empties.
                priceElement.Init(_spritesMap.GetSprite(res.Key), res.Value, loss != null && loss.GetData().ContainsKey(res.Key));
			}
		}

		private void InitializeDetails(List<ItemDetailsEntry> details)
		{
			var buffer = new List<ItemDetailsEntry>();
	        var newItemsContainable = _model as INewItemsContainable;
			// Models that do not implement INewItemsContainable give null here, which hides the
			// new-items block.
			var newItems = newItemsContainable?.GetNewLevelItems();
	        if (newItems != null && newItems.Count > 0)
	        {
		        _newItemsBlock.Init(newItems, newItemsContainable.UseStateView);
	        }
	        else
	        {
				_newItemsBlock.gameObject.SetActive(false);
	        }

			buffer.AddRange(details);			
			// Experience gained from the upgrade is added as an extra detail row after the model's
			// own details, only when it is above zero.
			if (_model.MapItemLevelDef.upgrade != null && _model.MapItemLevelDef.upgrade.exp > 0)
			{
				buffer.Add(new ItemDetailsEntry("experience".Localize(), "experience", null, "tooltip_experience".Localize(), Formatter.SplitNumber(_model.MapItemLevelDef.upgrade.exp.Value)));
			}

			foreach (var detail in buffer)
			{
				var element = _detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform, false);
				element.Init(detail, _spritesMap);
			}
		}

		private void InitializePreview(string prefabId)
		{
			// Created with no parent. It is destroyed in ClearPreviewRenderer, since destroying
			// the dialog would not take it along.
			_previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null);
			_previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, false, _spinner.SetActive, OnPreviewLoaded);
		}

		private void OnPreviewLoaded(GameObject previewObject)
		{
			var storageModel = _model as ResStorageModel;
			if (storageModel != null)
			{
				// Resource storages pass their filled status to the preview, so the 3D model
				// reflects how full the storage is.
				previewObject.GetComponent<RenderHelper>().SetDisableFactor(storageModel.GetFilledStatus());
			}

			// The dialog may open before or after loading finishes. ShowPreview is called from
			// both OnOpened and here, and the call made while the dialog is open shows the
			// preview.
			ShowPreview();
		}

		// button callback
		public void OnCloseClicked()
		{
			ClearPreviewRenderer();
			Close();
		}

		protected override void OnOpened()
		{
			ShowPreview();
		}

		private void ShowPreview()
		{
			// Skips while the dialog is not open, leaving the call from the other side to show the
			// preview.
			if (!IsDialogOpened)
			{
				return;
			}
			if (_previewRenderer != null)
			{
				_previewRenderer.Show(true);
				_spinner.SetActive(!_previewRenderer.IsLoaded);
			}
		}

        // button callback
        public void OnUpgradeInstantlyClicked()
        {
            // Uses the possibly discounted price stored by Init, not a fresh model cost.
            var offer = _instantUpgradeCost.GetResource("real");
            var instantUpgradeDialog = _guiManager.ShowDialog<SimpleDialog>();
            instantUpgradeDialog.InitOkDialog("instant_upgrade_label".Localize(),
				"instant_upgrade_dialog_question".Localize(_model.MapItemDef.name.Localize(), Formatter.SplitNumber(offer)),
                offer.ToString().AsLocalized(),
                false);
            // The cost check runs on the same resources object, so the real-currency amount
            // checked matches the displayed price.
            instantUpgradeDialog.InitCostCheck(_instantUpgradeCost);
            instantUpgradeDialog.OnOkCallback += () =>
            {
                Upgrade(_instantUpgradeCost, true, true);
            };
            // If the player lacks real currency, this dialog closes.
            instantUpgradeDialog.OnNotEnougthRealCallback += Close;
        }

        // button callback
		public void OnUpgradeClicked()
		{
			// A timed upgrade at the model's current regular cost, with no real currency spent.
			Upgrade(_model.GetUpgradeCost(), false, false);
		}
		
		private void Upgrade(PlayerResources price, bool instantly, bool spendReal)
		{
			// Ignores requests once closing has begun, including callbacks from dialogs that
			// outlive this one.
			if (_closing)
			{
				return;
			}
			// Captured locally, because OnDispose clears _model while shop callbacks may still run
			// later.
			var upgradedModel = _model;

            var afterUpgrade = new Action(()=>{
				if (_closing)
				{
					return;
				}

				// A timed upgrade, or an instant one that reaches the last level, closes the
				// dialog. An instant upgrade with more levels left re-runs Init, now showing the
				// following level.
				if (!instantly || !upgradedModel.IsUpgradable)
				{
					Close();
				}
                else
                {
					Init(upgradedModel);
                }
            });

			var resourceSpendTool = new ResourceSpendTool(price, _guiManager, _dataCenter.PlayerModel.Resources, _dataCenter.PlayerModel.GetResourcesCost);
			// Resources suffice: upgrade directly.
			if (resourceSpendTool.Validate(true, _dataCenter.MapModel))
			{
				upgradedModel.Upgrade(instantly, spendReal, afterUpgrade);
			}
			else if (instantly && resourceSpendTool.ResourcesEnough) 
			{
				upgradedModel.Upgrade(instantly, !resourceSpendTool.ResourcesEnough || spendReal, afterUpgrade);
			}
			else if (GameStateTools.IsCarrier(GameStateManager.GameState))
			{
                upgradedModel.Upgrade(instantly, false, afterUpgrade);
			}
            else
			{
				// Otherwise the tool builds a shortage dialog. Ok upgrades while spending real
				// currency if resources are short; the other callbacks route to the shop.
				SimpleDialog simpleDialog = resourceSpendTool.InitDialog();
				if (simpleDialog != null) 
				{
					// Both shop paths reopen a fresh UpgradeDialog for the same model when the
					// market closes, from what is read before Close disposes this one.
					simpleDialog.OnShopEntered += () =>
					{
						var guiManager = _guiManager;
						var dataCenter = _dataCenter;
						var logic = _logic;
						guiManager.TryGet<ScreenMarket>(screenMarket => {
							screenMarket.CloseCallback += () => 
							{
								guiManager.ShowGui(dataCenter, logic.Clan);
								if (upgradedModel != null)
								{
									guiManager.TryGetOrCreate<UpgradeDialog>(DisplayMode.DialogAddFront).Init(upgradedModel);
								}
							};
						});
						Close();
					};
					simpleDialog.OnOptionalCallback += () => {
						var guiManager = _guiManager;
						var dataCenter = _dataCenter;
						var logic = _logic;
						Close();
						guiManager.TryGet<ScreenMarket>(screenMarket => {
							screenMarket.CloseCallback += () => 
							{
								guiManager.ShowGui(dataCenter, logic.Clan);
								if (upgradedModel != null)
								{
									guiManager.TryGetOrCreate<UpgradeDialog>(DisplayMode.DialogAddFront).Init(upgradedModel);
								}
							};
						});
					};
					simpleDialog.OnOkCallback += () => upgradedModel.Upgrade(instantly, !resourceSpendTool.ResourcesEnough || spendReal, afterUpgrade);
				} else {
					// When no dialog is produced, the model is not upgraded and the dialog goes
					// straight to the close or re-init step.
					afterUpgrade();
				}
            }
		}
		
		// button callback
		public void OnGotoHeadquartersClicked()
		{			
			var caller = _dataCenter.MapModel.HeadquartersModel;
			
			// Headquarters already upgrading: this dialog closes and a speed-up dialog for its
			// timer opens in its place.
			if (caller.State.stateId == "upgrade")
			{
				var keys = caller.TickingStateInfo.SpeedUpLocaleKeys;
				var spdData = new SpeedupDialogParameters(keys.Title, 
				    keys.Text, 
				    keys.ObjectName, 
				    caller.TickingStateInfo.GetSpeedUpCost(), 
				    () => { caller.SpeedUp(); });
				SpeedupDialog.Show(_guiManager, spdData);
				Close();
			}
			else
			{
				// Reuses this dialog for the headquarters model. ClearContent in Init removes the
				// current item's rows and preview first.
				Init(_dataCenter.MapModel.HeadquartersModel);
			}
		}

        protected override void OnDispose()
        {
			// Removes the handler that Init added, so a disposed dialog stops reacting to top-view
			// changes.
			_guiManager.TopChanged -= OnTopChanged;
			ClearPreviewRenderer();
			_model = null;
			base.OnDispose();
		}

		private void OnTopChanged(IGuiView view)
		{
			// Only the top view shows its 3D preview so stacked dialogs do not overlap it; skipped
			// while the game is loading.
			if (_previewRenderer != null && !GameStateTools.IsLoading(GameStateManager.GameState))
			{
				_previewRenderer.gameObject.SetActive(ReferenceEquals(view, this));
			}
		}
		
		/// <summary>
		/// Guarded by null checks, so the repeated calls from close, animate-close, dispose and
		/// re-init are harmless.
		/// </summary>
		private void ClearPreviewRenderer()
		{
			if (_flagResource != null)
			{
				_flagResource.Dispose();
				_flagResource = null;
			}
			if (_previewRenderer != null && _previewRenderer.gameObject != null)
			{
				Destroy(_previewRenderer.gameObject);
				_previewRenderer = null;
			}
		}

		public override void AnimateClose(Action done)
		{
			ClearPreviewRenderer();
			base.AnimateClose(done);
		}
	}
}
