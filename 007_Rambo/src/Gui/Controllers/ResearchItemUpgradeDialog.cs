/*
 * Shows a dialog for upgrading one research item. Init copies the name, costs, duration and
 * callbacks from an InfoDialogEntry, fills the labels and prices, builds the detail rows and
 * starts loading a 3D preview. The upgrade buttons and prices appear only when the entry's upgrade
 * restriction is satisfied; otherwise the level object is shown. Both buttons lead to Upgrade,
 * which spends resources through ResourceSpendTool, reports to the entry's start-upgrade callback
 * and goes back. The preview renderer has no parent, so it is shown only while the dialog is open
 * and on top, and is destroyed on close and on dispose.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Tools;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/UnitUpgradeDialog/ResearchItemUpgradeDialog")]
    public class ResearchItemUpgradeDialog : GuiController
    {
        /// <summary>
        /// Rotation handed to the preview renderer for the item model.
        /// </summary>
        [SerializeField] private Vector3 _previewItemRotation;

        [SerializeField] private Text _title;
        [SerializeField] private Text _levelLabel;
        [SerializeField] private GameObject _levelObject;
        [SerializeField] private Button _instantUpgradeButton;
        [SerializeField] private Text _instantUpgradePrice;
        [SerializeField] private Text _instantUpgradeOldPrice;
        [SerializeField] private Text _discountText;
        [SerializeField] private GameObject _discountItem;
        [SerializeField] private Button _upgradeButton;
        [SerializeField] private Text _upgradeDuration;
        [SerializeField] private Image _upgradeDurationIcon;
        [SerializeField] private GameObject _oldPriceItem;
        [SerializeField] private Text _oldPriceText;
        [SerializeField] private PriceElement _goldPrice;
        [SerializeField] private VerticalLayoutGroup _detailsContainer;
        [SerializeField] private GameObject _detailsItemPrefab;
        [SerializeField] private GameObject _previewRendererPrefab;
        [SerializeField] private RectTransform _imageRect;
        [SerializeField] private GameObject _spinner;
        [SerializeField] private SpritesMap _spritesMap;
        
        /// <summary>
        /// Created in InitializePreview with no parent, so it is not destroyed along with the
        /// dialog and DestroyPreviewRenderer must remove it.
        /// </summary>
        private PreviewRenderer _previewRenderer;
        private string _name;
        private int _duration;
        /// <summary>
        /// Maps resource name to amount; SetupPrice and OnUpgradeClicked read its "bucks" entry.
        /// </summary>
        private Dictionary<string, int> _upgradeCost;
        /// <summary>
        /// May be null, in which case no old price is shown.
        /// </summary>
        private Dictionary<string, int> _oldCost;
        /// <summary>
        /// Built once in Init as only the "real" currency at the entry's instant price.
        /// </summary>
        private PlayerResources _instantCost;

        /// <summary>
        /// The entry's start-upgrade action, called with (instantly, !enough) after spending.
        /// </summary>
        private Action<bool, bool> _startUpgradeCallback;
        /// <summary>
        /// Invoked by OnBackClicked before closing, so the caller can return to the previous
        /// dialog.
        /// </summary>
        private Action _prevDialogCallback;

        /// <summary>
        /// Meant to be called once per dialog; a second call would add another TopChanged handler
        /// and a second set of detail rows.
        /// </summary>
        public void Init(InfoDialogEntry entry, Action callback)
        {
            // Subscribed here and unsubscribed in OnDispose.
            _guiManager.TopChanged += OnTopChanged;
            _prevDialogCallback = callback;

            _name = entry.Name;
            _startUpgradeCallback = entry.StartUpgrade;
            int lvl = entry.Level;
            
            _title.text = _name.Localize().ToUpperInvariant();
            // Shows the next level: an entry at level 2 is labelled with 3.
            _levelLabel.text = "formated_level".Localize(lvl + 1).ToUpperInvariant();
            
            // This result decides the layout: when it is unmet, only the level object is visible
            // and no buttons or prices are filled in.
            bool restrictionSatisfied = _dataCenter.RestrictionManager.IsRestrictionSatisfied(entry.UpgradeRestriction, out var _);
            _levelObject.SetActive(!restrictionSatisfied);

            _upgradeCost = entry.UpgradeCost;
            _oldCost = entry.OldUpgradeCost;
            _duration = entry.UpgradeDuration;

            _instantUpgradeButton.gameObject.SetActive(restrictionSatisfied);

            // Built even when the restriction fails, so GetInstantUpgradeCost has a value after
            // any Init.
            _instantCost = PlayerResources.Create(new Dictionary<string, int> { {"real", entry.InstantUpgradeCost} });

            if (restrictionSatisfied)
            {
                _instantUpgradePrice.text = entry.InstantUpgradeCost.SplitNumber();

                // Any difference between current and old instant price counts as a discount; 80
                // against 100 shows the old 100 and the entry's Discount percent.
                var hasDiscount = entry.InstantUpgradeCost != entry.OldInstantUpgradeCost;
                _instantUpgradeOldPrice.gameObject.SetActive(hasDiscount);
                if (hasDiscount)
                {
                    _instantUpgradeOldPrice.gameObject.SetActive(true);
                    _instantUpgradeOldPrice.text = entry.OldInstantUpgradeCost.SplitNumber();

                    _discountItem.gameObject.SetActive(true);
                    _discountText.text = $"{entry.Discount}%";
                }
            }
            
            _upgradeButton.gameObject.SetActive(restrictionSatisfied);

            _upgradeDuration.text = _duration.MsToFormatedString();
            // A zero duration hides both the duration text and its icon.
            _upgradeDuration.gameObject.SetActive(_duration > 0);
            _upgradeDurationIcon.gameObject.SetActive(_duration > 0);

            if (restrictionSatisfied)
            {
                SetupPrice();
            }

            InitializeDetails(entry.GetDetails(true, false));
            InitializePreview(entry);
        }

        private PlayerResources GetInstantUpgradeCost()
        {
            return _instantCost;
        }

        private void SetupPrice()
        {
            var diff = PlayerResources.Create(_upgradeCost);
            // The last argument marks the price as unaffordable when the player lacks any part of
            // the full upgrade cost, not just bucks.
            _goldPrice.Init(_spritesMap.GetSprite("bucks"), diff["bucks"], !_dataCenter.PlayerModel.IsResourcesEnough(diff));
            
            // Only the bucks amounts are compared; other resources in the old cost are ignored.
            var hasDiscount = _oldCost != null && diff["bucks"] != _oldCost["bucks"];
            _oldPriceItem.SetActive(hasDiscount);
            if (hasDiscount)
            {
                _oldPriceText.text = _oldCost["bucks"].SplitNumber();
            }
        }

        private void InitializeDetails(List<ItemDetailsEntry> entries)
        {
            foreach (var entry in entries)
            {
                // One detail element per entry, in list order, added under the details container.
                var detailElement = _detailsItemPrefab.gameObject.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform, false);
                detailElement.Init(entry, _spritesMap);
            }
        }

        private void InitializePreview(InfoDialogEntry entry)
        {
            _previewRenderer = _previewRendererPrefab.gameObject.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            // The spinner's SetActive is passed as the loading indicator, and OnPreviewLoaded
            // fires when the model is ready.
            _previewRenderer.Init(entry.PrefabId, _imageRect, _previewItemRotation, entry.Rotatable, _spinner.SetActive, OnPreviewLoaded);
        }

        /// <summary>
        /// Loading may finish before or after the dialog opens, so both this and OnOpened call
        /// ShowPreview, whose open check ignores the call that comes too early.
        /// </summary>
        private void OnPreviewLoaded(GameObject _)
        {
            ShowPreview();
        }

        protected override void OnOpened()
        {
            ShowPreview();
        }

        private void ShowPreview()
        {
            if(!IsDialogOpened) return;

            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);
                // The spinner stays on while the model is still loading.
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        #region OnClicked
        public void OnBackClicked()
        {
            _prevDialogCallback?.Invoke();
            Close();
        }

        /// <summary>
        /// Asks the player to confirm the "real" price. OK runs OnUpgradeClicked(true), which skips
        /// the running-research check and spends the instant cost. If the player lacks real
        /// currency, this dialog closes.
        /// </summary>
        public void OnInstantUpgradeClicked()
        {
            var cost = GetInstantUpgradeCost();
            var real = cost.GetResource("real");

            var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
            dialog.InitOkDialog("instant_upgrade_label".Localize(), "instant_upgrade_dialog_question".Localize(_name.Localize(), real.SplitNumber()), real.ToString().AsLocalized(), false);
            dialog.InitCostCheck(cost);
            dialog.OnOkCallback += () => OnUpgradeClicked(true);
            dialog.OnNotEnougthRealCallback += Close;
        }

        /// <summary>
        /// When another research is running (duration above zero) and the upgrade is not instant,
        /// the player must first pay to speed up that research; otherwise Upgrade runs at once.
        /// </summary>
        public void OnUpgradeClicked(bool instantly)
        {
            var duration = _dataCenter.ResearchModel.GetUpgradeItemDuration();
            // Captured in a local so the lambda below keeps it even after OnDispose clears the
            // field.
            var callback = _startUpgradeCallback;
            var upgradeCost = PlayerResources.Create(_upgradeCost);

            if (duration>0 && !instantly)
            {
                var state = _dataCenter.MapModel.AcademyModel.State;
                // The speed-up price depends on the time left on the academy's current job,
                // endTime minus now, and the full duration.
                var speedUpData = _logic.Queries.GetSpeedUpCost(state.endTime - _logic.TimeProvider.GetTime(),duration, "upgrades");
                var cost = PlayerResources.Create(speedUpData);

                PlayerResources lack;
                var lackPrefix = "research_in_progress_label";
                var lackPostfix = "research_in_progress_question";
                // Missing upgrade resources are bought with real currency. The priced shortfall is
                // added and the shortfall itself subtracted, then the sum joins the speed-up cost.
                // For example, with 100 bucks needed and 60 held, the lack is 40; if those are
                // priced at 5 real, upgradeCost becomes 60 bucks plus 5 real.
                if (!_dataCenter.PlayerModel.IsResourcesEnough(upgradeCost, out lack))
                {
                    upgradeCost += PlayerResources.Create(_logic.Queries.GetResourcesCost(lack.GetData(), "upgrades")) - lack;
                    cost += upgradeCost;

                    lackPostfix = "research_in_progress_and_res_required_question";
                }

                var real = cost.GetResource("real");

                var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
                dialog.InitOkDialog(lackPrefix.Localize(), lackPostfix.Localize(real.SplitNumber()), real.ToString().AsLocalized());
                dialog.InitCostCheck(cost);
                dialog.OnOkCallback += () =>
                {
                    // The running research is sped up first, then Upgrade spends the adjusted
                    // upgradeCost as a normal, not instant, upgrade.
                    _dataCenter.ResearchModel.TrySpeedUpUpgrade();
                    Upgrade(false, callback, upgradeCost);
                };
            }
            else
            {
                Upgrade(instantly, callback, upgradeCost);
            }
        }
        #endregion

        /// <summary>
        /// ResourceSpendTool.Process works from the cost and the player's resources. Its callback
        /// reports whether they were enough; the callback passes that on inverted as the second
        /// argument, then goes back.
        /// </summary>
        private void Upgrade(bool instantly, Action<bool, bool> startUpgradeCallback, PlayerResources upgradeCost)
        {
            var costToSpent = instantly ? GetInstantUpgradeCost() : upgradeCost;

            ResourceSpendTool.Process(costToSpent, _guiManager, 
                _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, 
                (enough, iHasFreeBuilders) =>
                {
                    startUpgradeCallback?.Invoke(instantly, !enough);
                    OnBackClicked();
                }, null);
        }

        protected override void OnClose()
        {
            // Also done in OnDispose; DestroyPreviewRenderer clears the field, so the second call
            // does nothing.
            DestroyPreviewRenderer();

            base.OnClose();
        }

        /// <summary>
        /// Hides the preview whenever another view is on top, except in loading game states, where
        /// it is left as it is.
        /// </summary>
        private void OnTopChanged(IGuiView view)
        {
            if (_previewRenderer != null && !GameStateTools.IsLoading(GameStateManager.GameState))
            {
                _previewRenderer.gameObject.SetActive(ReferenceEquals(view, this));
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            DestroyPreviewRenderer();

            _guiManager.TopChanged -= OnTopChanged;

            // Cleared so that the held delegates are released after disposal.
            _startUpgradeCallback = null;
            _prevDialogCallback = null;
        }

        private void DestroyPreviewRenderer()
        {
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }
        
        /// <summary>
        /// Android back acts like the back button and reports the press as handled.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            OnBackClicked();
            return true;
        }
    }
}
