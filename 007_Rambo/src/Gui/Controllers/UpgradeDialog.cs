/*
 * Fills and drives the dialog that upgrades a map item. Init takes the model, shows or hides each
 * widget based on whether the item is upgradable and whether player, clan or headquarters level
 * blocks it, then builds the price row, the details list and a 3D preview. Init can run again on
 * an open dialog: after an instant upgrade, and when the go-to-headquarters button switches the
 * dialog to the headquarters. So every Init starts by clearing the built content and the preview.
 * The upgrade buttons go through Upgrade, which checks resources and then calls the model's own
 * Upgrade, or shows a dialog first. The preview renderer is not parented to the dialog, so the
 * code hides it when another view is on top and destroys it on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan;
using Elravan.Gui;
using Elravan.Audio;
using Elravan.Common.Resources;
using lanvetor.rambo.defData;
using Rambo.Gui.Controllers.Elements;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Common;
using Rambo.Tools;
using Rambo.LodDataProviders;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class UpgradeDialog : GuiController
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _levelLabel;
        [SerializeField] private GameObject _levelObject;
        
        [SerializeField] private Button _instantUpgradeButton;
        [SerializeField] private Text _instantUpgradePrice;
        [SerializeField] private Text _instantUpgradeLabel;

        [SerializeField] private Button _gotoHeadquartersButton;
        [SerializeField] private Text _gotoHeadquartersButtonLabel;

        [SerializeField] private RectTransform _layout;

        [SerializeField] private Text _restrictionsLabel;
        [SerializeField] private Text _restrictionLevel;
        [SerializeField] private GameObject _restrictionLevelObject;
        
        [SerializeField] private Text _headquartersRestriction;
        [SerializeField] private Text _description;

        [SerializeField] private Button _upgradeButton;
        [SerializeField] private Text _upgradeLabel;
        [SerializeField] private Text _upgradeDuration;
        [SerializeField] private Image _upgradeDurationIcon;

        [SerializeField] private Image _leftBackground;

        [SerializeField] private VerticalLayoutGroup _detailsContainer;
        [SerializeField] private RectTransform _priceContainer;
        [SerializeField] private UpgradeNewItemsElement _newItemsBlock;

        [SerializeField]
        private GameObject _priceItemPrefab;
        [SerializeField]
        private GameObject _detailsItemPrefab;

        [SerializeField]
        private GameObject _previewRendererPrefab;
        /// <summary>
        /// Rotation passed to the preview renderer for the previewed item.
        /// </summary>
        [SerializeField]
        private Vector3 _previewItemRotation;
        /// <summary>
        /// Screen area the preview renderer fills with the rendered item.
        /// </summary>
        [SerializeField]
        private RectTransform _imageRect;
        /// <summary>
        /// Loading indicator; the preview renderer switches it through its progress callback, and
        /// ShowPreview keeps it on while the preview is not loaded.
        /// </summary>
        [SerializeField]
        private GameObject _spinner;
        
        [SerializeField]
        private SpritesMap _spritesMap;

        private IMapItemModel _model;
        /// <summary>
        /// Created with no parent, outside the dialog's hierarchy, so it has to be destroyed and
        /// hidden by hand (ClearPreviewRenderer, OnTopChanged).
        /// </summary>
        private PreviewRenderer _previewRenderer;
        private IResource<Sprite> _flagResource;

        /// <summary>
        /// Safe to call again on an open dialog, because ClearContent removes the previous rows and
        /// preview first. Model.Level is zero-based: at Level 0 the level label shows 1 and the
        /// title offers an upgrade to 2.
        /// </summary>
        public void Init(IMapItemModel model)
        {
            ClearContent();
            _guiManager.TopChanged += OnTopChanged;
            _model = model;
            _title.text = string.Format(Elravan.Locale.Locale.TryGet("upgrade_to"), model.Level + 2).ToUpperInvariant();
            _levelLabel.text = string.Format(Elravan.Locale.Locale.TryGet("formated_level").ToUpperInvariant(), model.Level + 1);

            MapItemLevelDef toLevelDef = model.MapItemLevelDef;
            RestrictionsDef restriction = null;
            int upgradeDurationSec = 0;

            // Without an upgrade section, restriction stays null and the duration stays 0, which
            // hides the duration text and icon below.
            if (toLevelDef.upgrade != null)
            {
                restriction = toLevelDef.upgrade.restriction;
                upgradeDurationSec = toLevelDef.upgrade.duration;
            }

            var isRestrictedWithPlayerLevel = _model.IsUpgrageRestrictedWithPlayerLevel();
            var isRestrictedWithClanLevel = _model.IsUpgrageRestrictedWithClanLevel();
            var isRestrictedWithHeadquartersLevel = _model.IsUpgrageRestrictedWithHeadquartesLevel();

            var isRestricted = isRestrictedWithHeadquartersLevel || isRestrictedWithPlayerLevel || isRestrictedWithClanLevel;
            var isUpgradable = model.IsUpgradable;
            var isBasesModel = model is BuildersBaseModel;
            // The current-level badge shows only when no upgrade button would show, that is when
            // the item is maxed or restricted.
            _levelObject.SetActive(!isUpgradable || isRestricted);

            // Plain description for maxed items and builder bases. HandleRestrictions can turn it
            // on again with a hint text for player or clan restrictions, so it must run after
            // this.
            _description.gameObject.SetActive((!isUpgradable || isBasesModel) && !isRestricted);
            _description.text = Elravan.Locale.Locale.TryGet(model.MapItemDef.desc);

            _instantUpgradeButton.gameObject.SetActive(isUpgradable && !isRestricted);
            // Only the "real" resource of the instant cost is shown, cast to long and formatted by
            // Formatter.SplitNumber.
            _instantUpgradePrice.text = Formatter.SplitNumber((long)model.GetInstantUpgradeCost().GetResource("real"));
            _instantUpgradeLabel.text = Elravan.Locale.Locale.TryGet("instant_upgrade_button");

            _leftBackground.gameObject.SetActive(isUpgradable && !isRestricted);
            // Builder bases only get the instant button, so they also get no price row below.
            _upgradeButton.gameObject.SetActive(isUpgradable && !isRestricted && !isBasesModel);
            _upgradeDuration.text = Converter.MsToFormatedString(upgradeDurationSec, false, false, false);
            
            _upgradeDuration.gameObject.SetActive(upgradeDurationSec > 0);
            _upgradeDurationIcon.gameObject.SetActive(upgradeDurationSec > 0);
            _upgradeLabel.text = Elravan.Locale.Locale.TryGet("upgrade_button");

            HandleRestrictions(isUpgradable, isRestrictedWithPlayerLevel, isRestrictedWithClanLevel, isRestrictedWithHeadquartersLevel, restriction);

            // Apart from the base-model case, each of these conditions also keeps the
            // go-to-headquarters button hidden in HandleRestrictions. Here the layout's left
            // offset is set to its right offset's x times the parent's x scale.
            if (isRestrictedWithPlayerLevel ||
                isRestrictedWithClanLevel ||
                !_dataCenter.MapModel.HeadquartersModel.IsUpgradable ||
                isBasesModel)
            {
                _layout.offsetMin = new Vector2(_layout.offsetMax.x * _layout.parent.localScale.x, _layout.offsetMin.y);
            }

            // Same condition as the normal upgrade button, so a price row is built only when that
            // button is visible.
            if (isUpgradable && !isRestricted && !isBasesModel)
            {
                SetupPrice();
            }

            InitializeDetails(model.GetDetailsInfo(true));

            // An upgradable item previews the "idle" state prefab of the next level. At Level 2
            // that is levels[3]. Otherwise it previews the current prefab.
            var modelPreview = isUpgradable ? model.MapItemDef.levels[model.Level + 1].states["idle"].prefabId : model.GetPrefabId();
            InitializePreview(modelPreview);
        }

        /// <summary>
        /// Each child of the details and price containers is removed, whatever it is. The preview
        /// renderer is destroyed, so InitializePreview must follow to get a new one.
        /// </summary>
        private void ClearContent()
        {
            _detailsContainer.transform.RemoveAllChildren((go) => true);
            _newItemsBlock.Clear();
            _priceContainer.transform.RemoveAllChildren((go) => true);

            ClearPreviewRenderer();
        }

        /// <summary>
        /// Sets the restriction widgets. None of them show for a non-upgradable item. Expects
        /// restriction to hold the matching level value for each flag that is set.
        /// </summary>
        private void HandleRestrictions(bool isUpgradable, bool isRestrictedWithPlayerLevel, bool isRestrictedWithClanLevel, 
                                     bool isRestrictedWithHeadquartersLevel, RestrictionsDef restriction)
        {
            _headquartersRestriction.gameObject.SetActive(isUpgradable && isRestrictedWithHeadquartersLevel);
            _restrictionsLabel.gameObject.SetActive(isUpgradable && (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));
            _restrictionLevelObject.gameObject.gameObject.SetActive(isUpgradable && (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));

            bool isHeadquartersUpgradable = _dataCenter.MapModel.HeadquartersModel.IsUpgradable;
            // This case is only logged. The go-to button below stays hidden because it also needs
            // the headquarters to be upgradable.
            if (isRestrictedWithHeadquartersLevel && !isHeadquartersUpgradable)
            {
                Elravan.Log.Tracer.LogError("Upgrade restriction contains headquarters level more than total number of headquarters levels", Elravan.Log.TagType.Gui);
            }

            
            // The go-to-headquarters button shows only when the headquarters level is the sole
            // block and the headquarters itself can still be upgraded.
            _gotoHeadquartersButton.gameObject.SetActive(isUpgradable && isHeadquartersUpgradable && 
                                                          isRestrictedWithHeadquartersLevel && !(isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));

            _gotoHeadquartersButtonLabel.text = Elravan.Locale.Locale.TryGet("goto_button");

            if (isRestrictedWithHeadquartersLevel)
            {
                // The stored level is zero-based, so a value of 4 is shown as 5.
                _headquartersRestriction.text = Elravan.Locale.Locale.TryGet("need_to_upgrade_headquarters", restriction.headquarterLevel.Value + 1);
            }

            if (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel)
            {
                // Player and clan restrictions share one label. Both show restriction.playerLevel
                // plus one.
                _restrictionsLabel.text = Elravan.Locale.Locale.TryGet("need_player_level", string.Empty);

                _restrictionLevel.text = (restriction.playerLevel.Value + 1).ToString();

                _description.gameObject.SetActive(true);
                _description.text = Elravan.Locale.Locale.TryGet("need_player_level_hint");
            }
        }

        /// <summary>
        /// GetUpgradeCost returns the full cost and also gives costMax and cost. Each resource in
        /// the sorted full cost gets a PriceElement with its sprite and amount, flagged when the
        /// same key also appears in cost.
        /// </summary>
        private void SetupPrice()
        {
            PlayerResources costMax, cost;
            var wholecost = _model.GetUpgradeCost(out costMax, out cost);

            var resources = wholecost.GetDataSorted();

            foreach (var resource in resources)
            {
                var sprite = _spritesMap.GetSprite(resource.Key);
                var priceElementObject = GameObject.Instantiate(_priceItemPrefab);
                
                if (priceElementObject != null)
                {
                    var priceRect = priceElementObject.transform as RectTransform;
                    priceRect.SetParent(_priceContainer, false);
                }

                var priceElement = priceElementObject.GetComponent<PriceElement>();
                priceElement.Init(sprite, resource.Value, 
                                  cost != null && cost.GetData().ContainsKey(resource.Key));
            }
        }

        /// <summary>
        /// The model's own entries come first, and an experience row is added after them when the
        /// upgrade grants more than 0 experience. The new-items block shows only when the model
        /// implements INewItemsContainable and returns a non-empty list.
        /// </summary>
        private void InitializeDetails(List<ItemDetailsEntry> details)
        {
            var detailsEntries = new List<ItemDetailsEntry>();

            var newItemsString = (_model as INewItemsContainable)?.GetNewLevelItems();
            if (newItemsString != null && newItemsString.Any())
            {
                _newItemsBlock.Init(newItemsString, (_model as INewItemsContainable).UseStateView);
            }
            else
            {
                _newItemsBlock.gameObject.SetActive(false);
            }

            detailsEntries.AddRange(details);
            if (_model.MapItemLevelDef.upgrade != null && _model.MapItemLevelDef.upgrade.exp > 0)
            {
                detailsEntries.Add(new ItemDetailsEntry(Elravan.Locale.Locale.TryGet("experience"),
                                                        "experience",
                                                        null,
                                                        desc: Elravan.Locale.Locale.TryGet("tooltip_experience"),
                                                        value: Formatter.SplitNumber((long)_model.MapItemLevelDef.upgrade.exp)));
            }

            foreach (var detail in detailsEntries)
            {
                var detailsElement = _detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform, false);
                detailsElement.Init(detail, _spritesMap);
            }
        }

        /// <summary>
        /// The renderer is not shown on creation. ShowPreview makes it visible from either OnOpened
        /// or OnPreviewLoaded, whichever runs once the dialog is open. That covers a load that
        /// finishes before or after the open animation.
        /// </summary>
        private void InitializePreview(string prefabId)
        {
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>(parent: (Transform)null, worldPositionStays: false);
            _previewRenderer.Init(prefabId, 
                                  _imageRect, 
                                  _previewItemRotation, 
                                  showImmediatly: false, 
                                  setProgress: _spinner.SetActive, 
                                  previewLoaded: OnPreviewLoaded);
        }

        /// <summary>
        /// For resource storages the preview is given the storage's fill status through
        /// RenderHelper.SetDisableFactor before it is shown.
        /// </summary>
        private void OnPreviewLoaded(GameObject previewObject)
        {
            var storageModel = _model as ResStorageModel;
            if (storageModel != null)
            {
                var renderHelper = previewObject.GetComponent<RenderHelper>();
                renderHelper.SetDisableFactor(storageModel.GetFilledStatus());
            }
            ShowPreview();
        }

        public void OnCloseClicked()
        {
            ClearPreviewRenderer();
            _guiManager.Close(this);
        }

        protected override void OnOpened()
        {
            ShowPreview();
        }

        /// <summary>
        /// Does nothing before the dialog is open. OnOpened calls it again later.
        /// </summary>
        private void ShowPreview()
        {
            if (!_isDialogOpened) return;

            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        /// <summary>
        /// Asks for confirmation with the "real" price. OK runs an instant upgrade that spends
        /// real. If real is not enough, this dialog is closed instead.
        /// </summary>
        public void OnUpgradeInstantlyClicked()
        {
            PlayerResources price = _model.GetInstantUpgradeCost();
            int real = price.GetResource("real");
            
            var dialog = _guiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialogWithArgs("instant_upgrade_label",
                                        "instant_upgrade_dialog_question",
                                        real.ToString(), Elravan.Locale.Locale.TryGet(_model.MapItemDef.name), real);

            dialog.InitCostCheck(price);
            dialog.OnOkCallback += () => { 
                Upgrade(price, true, true);
            };
            dialog.OnNotEnougthRealCallback += () => Close();
        }

        public void OnUpgradeClicked()
        {
            Upgrade(_model.GetUpgradeCost(), false, false);
        }

        /// <summary>
        /// afterUpgrade closes the dialog after a normal upgrade or once the item is maxed. After
        /// an instant upgrade that still leaves a level, it re-runs Init so the next level is
        /// offered, and it plays the build-complete sound in every case. If validation fails, the
        /// code picks an instant upgrade when resources suffice, an upgrade without real in carrier
        /// game states, or otherwise the tool's dialog. If the tool has no dialog, afterUpgrade
        /// runs with no upgrade.
        /// </summary>
        private void Upgrade(PlayerResources price, bool instantly, bool spendReal)
        {
            // Ignores clicks while the dialog is closing.
            if (_closing) return;
            // The callbacks use this local copy, so they still have the model after Dispose sets
            // _model to null.
            var model = _model;
            
            Action afterUpgrade = () =>
            {
                if(!instantly || !model.IsUpgradable) _guiManager.Close(this);
                else
                {
                    Init(model);
                }

                AudioSystem.Instance.PlaySound(AudioLibrary.Sound_build_complete);
            };

            var tool = new ResourceSpendTool(price, _guiManager, _dataCenter.PlayerModel.Resources, _dataCenter.PlayerModel.GetResourcesCost);
            if (tool.Validate(true, _dataCenter.MapModel))
            {
                Upgrade(model, instantly, spendReal, afterUpgrade);
            }
            else if (instantly && tool.ResourcesEnough)
            {
                Upgrade(model, true, !tool.ResourcesEnough || spendReal, afterUpgrade);
            }
            else if(GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                Upgrade(model, instantly, false, afterUpgrade);
            }
            else
            {
                var dialog = tool.InitDialog();
                if(dialog != null)
                {
                    // Going to the market closes this dialog. When the market closes, the main GUI
                    // is shown again and an upgrade dialog is reopened for the same model.
                    dialog.OnOptionalCallback += () => { 
                        Close();
                        _guiManager.TryGet<ScreenMarket>((screenMarket) => {
                            screenMarket.CloseCallback += () => {
                                _guiManager.ShowGui(_dataCenter, _logic.Clan);
                                if (model != null)
                                {
                                    _guiManager.TryGetOrCreate<UpgradeDialog>().Init(model);
                                }
                            };
                        });
                    };

                    dialog.OnOkCallback += () => {
                        Upgrade(model, instantly, !tool.ResourcesEnough || spendReal, afterUpgrade);
                    };
                }
                else
                {
                    afterUpgrade();
                }               
            }
        }

        /// <summary>
        /// Both upgrade buttons are disabled while the model upgrades. The completion callback
        /// enables them again before running cb.
        /// </summary>
        private void Upgrade(IMapItemModel model, bool instantly, bool spendReal, Action cb)
        {
            _upgradeButton.enabled = false;
            _instantUpgradeButton.enabled = false;

            model.Upgrade(instantly, spendReal, () => {
                _upgradeButton.enabled = true;
                _instantUpgradeButton.enabled = true;
                if (cb != null)
                {
                    cb();
                }
            });
        }

        /// <summary>
        /// If the headquarters is already upgrading, a speed-up dialog is shown and this dialog
        /// closes. Otherwise this same dialog is re-initialised for the headquarters.
        /// </summary>
        public void OnGotoHeadquartersClicked()
        {
            IMapItemModel headquartersModel = _dataCenter.MapModel.HeadquartersModel;

            if (System.String.Equals(headquartersModel.State.stateId, "upgrade"))
            {
                SpeedupDialog.Show(_guiManager, 
                                   new StringsEntry("speed_up_dialog_label", 
                                                    "upgrade_speed_up_dialog_question", 
                                                    headquartersModel.MapItemDef.name),
                                   headquartersModel.TickingStateInfo.GetSpeedUpCost(),
                                   () => headquartersModel.SpeedUp());
                _guiManager.Close(this);
            }
            else
            {
                Init(_dataCenter.MapModel.HeadquartersModel);
            }
        }

        /// <summary>
        /// Drops the model reference. Callbacks already created keep their own captured copy.
        /// </summary>
        public override void Dispose()
        {
            _model = null;
            base.Dispose();
        }

        private void OnDestroy()
        {
            // Removes the TopChanged handler that Init added.
            _guiManager.TopChanged -= OnTopChanged;
            ClearPreviewRenderer();
        }

        /// <summary>
        /// The renderer lives outside the dialog, so it is shown only while this dialog is the top
        /// view. This is skipped in the first clan-war period state.
        /// </summary>
        private void OnTopChanged(IGuiView controller)
        {
            if (_previewRenderer != null && GameStateManager.GameState != GameState.ClanWarFirstPeriod)
            {
                _previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        /// <summary>
        /// Can be called more than once: each field is nulled after it is released, so later calls
        /// do nothing.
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
                GameObject.Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }

        /// <summary>
        /// The preview is destroyed before the close animation starts, because it is not part of
        /// the dialog's hierarchy.
        /// </summary>
        public override void AnimateClose(Action done)
        {
            ClearPreviewRenderer();
            base.AnimateClose(done);
        }
    }
}
