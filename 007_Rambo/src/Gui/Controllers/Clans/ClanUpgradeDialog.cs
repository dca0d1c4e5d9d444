/*
 * Dialog for upgrading a clan map item. Init reads the item's model, builds the details list,
 * works out whether the upgrade is allowed or blocked by headquarters level, clan level or the
 * member's role, and shows price, duration, restriction texts and a 3D preview of the result. The
 * preview loads asynchronously, appears only once loading and opening are both done, and is hidden
 * while another view is on top. OnUpgradeClicked checks resources and builders, then either starts
 * the upgrade or explains what is missing with a follow-up action, and closes the dialog.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Upgrade;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    [Resource("Gui/Clans/UpgradeDialog")]
    public class ClanUpgradeDialog : GuiController
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private GameObject _priceItemPrefab;

        [SerializeField]
        private GridLayoutGroup _priceContainer;

        [SerializeField] 
        private UpgradeNewItemsElement _newItemsBlock;

        [SerializeField]
        private GameObject _detailsItemPrefab;

        [SerializeField]
        private RectTransform _detailsContainer;

        [SerializeField]
        private GameObject _previewRendererPrefab;

        [SerializeField]
        private Vector3 _previewItemRotation;

        [SerializeField]
        private RectTransform _imageRect;

        [SerializeField]
        private GameObject _spinner;

        [SerializeField]
        private Text _upgradeDuration;

        [SerializeField]
        private Button _upgradeButton;

        [SerializeField] 
        private RectTransform _layout;

        [SerializeField] 
        private Text _restrictionsLabel;

        [SerializeField] 
        private Text _restrictionLevel;

        [SerializeField]
        private GameObject _restrictionLevelObject;

        [SerializeField]
        private Text _description;

        [SerializeField] 
        private GameObject _roleDescObject;

        [SerializeField]
        private SpritesMap _spritesMap;

        /// <summary>
        /// Set by Init; every other method reads the item through it.
        /// </summary>
        private IMapItemModel _model;
        
        /// <summary>
        /// Created with a null parent by InitializePreview and destroyed by ClearPreviewRenderer.
        /// </summary>
        private PreviewRenderer _previewRenderer;

        public void Init(IMapItemModel model)
        {
            _model = model;
            // Paired with the unsubscription in OnDispose.
            _guiManager.TopChanged += OnTopChanged;
            // The shown level is Level + 1, so the next one is Level + 2: a model at Level 3
            // titles as an upgrade to 5.
            _title.text = string.Format("upgrade_to".Localize().ToUpper(), model.Level + 2);

            InitializeDetails(model.GetDetailsInfo(true));

            // Stays null when the level has no upgrade entry; HandleRestrictions reads it only in
            // its headquarters and clan level branches.
            RestrictionsDef restriction = null;
            if (_model.MapItemLevelDef.upgrade != null)
            {
                restriction = _model.MapItemLevelDef.upgrade.restriction;
            }

            var isUpgradable = _model.IsUpgradable;
            var hasRolePermission = true;
            ClanMember clanMember;
            // The flag starts true and stays true when there is no clan or the own user is not a
            // member; otherwise it is true only when the role cannot edit carrier items. It is
            // passed on as isRestrictedWithRole, where true hides the upgrade button.
            if (_logic.Clan != null && _logic.Clan.members.TryGetValue(_logic.Data.self.userId, out clanMember))
            {
                hasRolePermission = !ClanMemberRole.Create(clanMember).CanEditCarrierItems();
            }

            var isRestrictedWithClanLevel = _model.IsUpgrageRestrictedWithClanLevel();
            var isRestrictedWithHeadquartesLevel = _model.IsUpgrageRestrictedWithHeadquartesLevel();
            
            // The plain description shows only for an item that can't be upgraded and has no level
            // restriction; HandleRestrictions may turn it on again with restriction text.
            _description.gameObject.SetActive(!isUpgradable && !isRestrictedWithHeadquartesLevel && !isRestrictedWithClanLevel);
            _priceContainer.gameObject.SetActive(isUpgradable && !isRestrictedWithClanLevel && !isRestrictedWithHeadquartesLevel);

            HandleRestrictions(isUpgradable, isRestrictedWithClanLevel, isRestrictedWithHeadquartesLevel, hasRolePermission, restriction);

            // Same condition as the price container above, so prices are only built when they are
            // visible.
            if (isUpgradable && !isRestrictedWithClanLevel && !isRestrictedWithHeadquartesLevel)
            {
                SetupPrice();
                _upgradeDuration.text = _model.MapItemLevelDef.upgrade.duration.MsToFormatedString();
            }

            // An upgradable item previews the idle state of the next level's prefab; otherwise the
            // current prefab is shown.
            var prefabId = isUpgradable
                ? model.MapItemDef.levels[model.Level + 1].states["idle"].prefabId
                : model.GetPrefabId();
            InitializePreview(prefabId);
        }

        private void HandleRestrictions(bool isUpgradable, bool isRestrictedWithClanLevel, bool isRestrictedWithHeadquartersLevel, bool isRestrictedWithRole, RestrictionsDef restriction)
        {
            // Layout and label appear only for an upgradable item blocked by a level requirement,
            // the clan level row only for a clan level block, and the upgrade button only when
            // nothing blocks it, role included.
            _layout.gameObject.SetActive(isUpgradable && (isRestrictedWithHeadquartersLevel || isRestrictedWithClanLevel));
            _restrictionLevelObject.gameObject.SetActive(isUpgradable && isRestrictedWithClanLevel);
            _restrictionsLabel.gameObject.SetActive(isUpgradable && (isRestrictedWithClanLevel || isRestrictedWithHeadquartersLevel));
            _upgradeButton.gameObject.SetActive(isUpgradable && !isRestrictedWithHeadquartersLevel && !isRestrictedWithClanLevel && !isRestrictedWithRole);

            var hqUpgradable = _dataCenter.MapModel.HeadquartersModel.IsUpgradable;
            // A headquarters requirement while the headquarters itself can't be upgraded further
            // is logged as an error, but the requirement is still shown.
            if (isRestrictedWithHeadquartersLevel && !hqUpgradable)
            {
                Tracer.LogError("Upgrade restriction contains headquarters level more than total number of headquarters levels", TagType.OA);
            }
            if (isRestrictedWithHeadquartersLevel)
            {
                // The required headquarters level is shown one higher than stored, like the item
                // levels.
                _description.text = "need_to_upgrade_clanheadquarters".Localize(restriction.mapItems["clanHeadquarters"] + 1);
                _description.gameObject.SetActive(true);
            }

            _roleDescObject.SetActive(isRestrictedWithRole && !isRestrictedWithHeadquartersLevel && !isRestrictedWithClanLevel);

            // Runs after the headquarters branch, so when both restrictions apply the clan level
            // hint replaces the headquarters text in the description.
            if (isRestrictedWithClanLevel)
            {
                _restrictionsLabel.text = "need_player_level".Localize(string.Empty);
                _restrictionLevel.text = (restriction.clanLevel.Value + 1).ToString();
                _description.gameObject.SetActive(true);
                _description.text = "need_player_level_hint".Localize();
            }
        }

        private void SetupPrice()
        {
            var cost = GetUpgradeCost();
            var total = ClanResources.Create(_logic.Clan.resources);
            var resources = cost.GetDataSorted();
            // Fewer than three resources use a grid constraint of 1, three or more use 2: two
            // resources give 1, four give 2.
            _priceContainer.constraintCount = resources.Count < 3 ? 1 : 2;
            foreach (var item in resources)
            {
                PriceElement element = _priceItemPrefab.gameObject.InstantiateInParent<PriceElement>(_priceContainer.transform);
                // Each price is flagged when the clan's current resources fall short of it.
                element.Init(_spritesMap.GetSprite(item.Key), item.Value, !total.IsEnough(item.Key, item.Value));
            }
        }

        private ClanResources GetUpgradeCost()
        {
            // Items without an upgrade entry pass a null cost to ClanResources.Create.
            return ClanResources.Create(_model.MapItemLevelDef.upgrade != null ? _model.MapItemLevelDef.upgrade.cost : null);
        }

        private void InitializeDetails(List<ItemDetailsEntry> details)
        {
            var list = new List<ItemDetailsEntry>();
            // The new-items block shows only for models implementing INewItemsContainable that
            // report at least one new item.
            var newItemsContainable = _model as INewItemsContainable;
            var nextLevelItemsList = newItemsContainable != null ? newItemsContainable.GetNewLevelItems() : null;

            if (nextLevelItemsList != null && nextLevelItemsList.Count > 0)
            {
                _newItemsBlock.Init(nextLevelItemsList, false);
            }
            else
            {
                _newItemsBlock.gameObject.SetActive(false);
            }

            list.AddRange(details);
            
            // Upgrade experience is appended as one more details row when it is positive.
            if (_model.MapItemLevelDef.upgrade != null && _model.MapItemLevelDef.upgrade.exp > 0)
            {
                list.Add(new ItemDetailsEntry("experience".Localize(), "experience", null, "tooltip_experience".Localize(), ((long)_model.MapItemLevelDef.upgrade.exp).SplitNumber()));
            }

            // Existing rows are removed first, so repeated calls rebuild the list instead of
            // appending to it.
            _detailsContainer.transform.RemoveAllChildren(go => true);
            foreach (var detailsEntry in list)
            {
                InfoDetailsElement element = _detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform);
                element.Init(detailsEntry, _spritesMap);
            }
        }

        private void InitializePreview(string prefabId)
        {
            ClearPreviewRenderer();
            // Any earlier renderer is destroyed first; the new one gets the spinner's SetActive
            // and OnPreviewLoaded as callbacks.
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            _previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, false, _spinner.SetActive, OnPreviewLoaded);
        }

        private void OnPreviewLoaded(GameObject previewObject)
        {
            // Storage items pass their filled status to the preview's RenderHelper as its disable
            // factor.
            var storageModel = _model as ResStorageModel;
            if (storageModel != null)
            {
                var renderHelper = previewObject.GetComponent<RenderHelper>();
                renderHelper.SetDisableFactor(storageModel.GetFilledStatus());
            }
            ShowPreview();
        }

        protected override void OnOpened()
        {
            ShowPreview();
        }

        private void ShowPreview()
        {
            // Loading and opening can finish in either order; both call ShowPreview, and only a
            // call made while the dialog is open shows the renderer.
            if (!IsDialogOpened)
            {
                return;
            }

            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);
                // The spinner stays visible while the model is still loading.
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        public void OnUpgradeClicked()
        {
            var cost = GetUpgradeCost();
            var resourceSpendTool = new ResourceSpendTool(cost, _guiManager, ClanResources.Create(_logic.Clan.resources));
            // When validation passes, the upgrade starts directly; otherwise a SimpleDialog
            // explains what is missing.
            if (resourceSpendTool.Validate(true, _dataCenter.MapModel))
            {
                _model.Upgrade(false, false, null);
            }
            else
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>();
                string titleKey = string.Empty;
                string descriptionKey = string.Empty;
                string buttonKey = "goto_button";
                Action gotoAction = null;
               
                // Resources are enough, so builders are the shortfall: the first map item in a
                // building or upgrade state becomes the goto target.
                if (resourceSpendTool.ResourcesEnough)
                {
                    titleKey = "builders_required_dialog_label";
                    descriptionKey = "clan_builders_not_enough";
                    int? itemId = null;
                    foreach (var mapItemModel in _dataCenter.MapModel.GetMapItems())
                    {
                        if (mapItemModel.State.stateId == "building" || mapItemModel.State.stateId == "upgrade")
                        {
                            itemId = mapItemModel.ItemId;
                            // During a clan war, a busy item whose damage state starts at 0
                            // percent gets no goto target; the dialog shows the unavailable
                            // message with a close button instead.
                            if ((_logic.Clan.war != null && (mapItemModel.DamageState != null && mapItemModel.DamageState.startPercent == 0)))
                            {
                                descriptionKey = "clan_war_upgrade_unavailable_destroyed";
                                buttonKey = "close_button";
                                itemId = null;
                            }
                            break;
                        }
                    }

                    // Does nothing without a target; otherwise moves the camera to the item's map
                    // coordinates and selects its view.
                    gotoAction = () =>
                    {
                        if (!itemId.HasValue)
                        {
                            return;
                        }
                        var model = _dataCenter.MapModel.GetMapItem(itemId.Value);
                        Vector3 to = new Vector3(model.Coords.x,
                            0f, model.Coords.y);
                        CameraManager.Instance.MoveCameraAnimated(to, 0.1f);
                        var view = _dataCenter.MapView.GetMapItemView(model.ItemId);
                        view.SetSelected();
                    };
                }
                else
                {
                    // Missing resources always lead to the clan bank; the text also mentions
                    // builders when none are free.
                    if (resourceSpendTool.HasFreeBuilders)
                    {
                        titleKey = "not_enough_resources_title";
                        descriptionKey = "clan_resources_not_enough";
                    }
                    else
                    {
                        titleKey = "not_enough_resources_title";
                        descriptionKey = "clan_res_and_builders_not_enough";
                    }

                    gotoAction = () => _guiManager.ShowDialog<ClanBankDialog.ClanBankDialog>(true).Init();
                }
                dialog.InitOkDialog(titleKey.Localize(), descriptionKey.Localize(), buttonKey.Localize());
                dialog.OnOkCallback += gotoAction;
            }

            // The dialog closes in every case, including after the explanation dialog is shown.
            Close();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Unsubscribing here stops the GUI manager from calling OnTopChanged on a disposed
            // dialog.
            _guiManager.TopChanged -= OnTopChanged;
            ClearPreviewRenderer();
        }

        /// <summary>
        /// Hides the 3D preview while another view is on top, unless the game is loading.
        /// </summary>
        private void OnTopChanged(IGuiView view)
        {
            if (_previewRenderer != null && !GameStateTools.IsLoading(GameStateManager.GameState))
            {
                _previewRenderer.gameObject.SetActive(ReferenceEquals(view, this));
            }
        }

        private void ClearPreviewRenderer()
        {
            // Destroys the separately created renderer on each re-initialisation of the preview
            // and on dispose.
            if (_previewRenderer != null
                && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }
    }
}
