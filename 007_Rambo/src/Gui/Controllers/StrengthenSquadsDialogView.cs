/*
 * Dialog view that lists the units the training grounds can take and offers three ways to hire:
 * normal, instant for the real resource, and soft instant through ads or VIP. PrepareBindings ties
 * write-only properties to view model values. Their setters push text into labels, instantiate
 * unit cells, or restyle the soft hire button and possibly show a promo tooltip. A hire click
 * first runs ResourceSpendTool with the per-ground prices, then calls the view model and closes,
 * while instant hire first asks for confirmation in a SimpleDialog. Closing refreshes the unit
 * menus of the global and local screens.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Extension;
using Rambo.Tutorial;
using Rambo.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/StrengthenSquadsDialog")]
    public class StrengthenSquadsDialogView : GuiView<StrengthenSquadsDialogViewModelBase>
    {
        [SerializeField] private GameObject _unitTemplate;
        [SerializeField] private GameObject _unitsGrid;
        [SerializeField] private Text _textPrice;
        [SerializeField] private Text _textSoftInstantPrice;
        [SerializeField] private Text _textInstantPrice;
        [SerializeField] private SpecialButton _hireButton;
        [SerializeField] private SpecialButton _instantHireButton;
        [SerializeField] private StrengthenSquadsDialog.InstantSoftHireButton _softInstantHireButton;
        [SerializeField] private Text _subscriptionHireInfoText;
        [SerializeField] private CountdownLabel _subscriptionHireCountdownComponent;

        /// <summary>
        /// These binding targets are write-only: reading any of them throws NotSupportedException,
        /// so only the setters are used by the binder.
        /// </summary>
        Dictionary<string, int> RecruitGroups
        {
            get { throw new NotSupportedException(); }
            set { ShowRecruitGroups(value); }
        }

        string TextPrice
        {
            get { throw new NotSupportedException(); }
            set { _textPrice.text = value; }
        }

        string TextPriceSoftInstant
        {
            get { throw new NotSupportedException(); }
            set { _textSoftInstantPrice.text = value; }
        }

        string TextInstantPrice
        {
            get { throw new NotSupportedException(); }
            set { _textInstantPrice.text = value; }
        }

        StrengthenSquadsDialog.InstantSoftHireState SoftInstantState
        {
            get { throw new NotSupportedException(); }
            set
            {
                _softInstantHireButton.ApplyState(value);
                DisplayFreeRecruitFeatureDescription();

                // The tooltip only appears for an available Ads state, and CreateTooltip returns
                // false while its display cooldown runs, so a refresh within the cooldown only
                // restyles the button.
                if (value.Action == StrengthenSquadsDialog.InstantSoftHireState.ActionType.Ads && value.Available &&
                    ViewModel.CreateTooltip(out var tooltip))
                {
                    _softInstantHireButton.SetupTooltip(() => tooltip);
                    // SetupTooltip attaches the content at once, while showing it is deferred to
                    // the next frame through WaitNextFrame.
                    this.WaitNextFrame(_softInstantHireButton.ShowTooltip);
                }
            }
        }

        private void DisplayFreeRecruitFeatureDescription()
        {
            // There are three outcomes. If the feature is unavailable, the info text is hidden. If
            // it is on cooldown, the countdown component gets the description as its format plus
            // the remaining time. Otherwise the description is shown as plain text and the
            // countdown is turned off.
            if (!ViewModel.DisplayFreeRecruitFeatureInfo)
            {
                _subscriptionHireInfoText.gameObject.SetActive(false);
                return;
            }

            if (ViewModel.FreeRecruitFeatureOnCooldown)
            {
                _subscriptionHireCountdownComponent.SetFormat(ViewModel.FreeRecruitFeatureDescription);
                _subscriptionHireCountdownComponent.SetCountdownTime(ViewModel.FreeRecruitFeatureCooldown);
                _subscriptionHireCountdownComponent.enabled = true;
            }
            else
            {
                _subscriptionHireInfoText.text = ViewModel.FreeRecruitFeatureDescription;
                _subscriptionHireCountdownComponent.enabled = false;
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => RecruitGroups, vm => vm.RecruitGroups);
            Bind(() => TextPrice, vm => vm.TextPrice);
            Bind(() => TextPriceSoftInstant, vm => vm.TextPriceSoftInstant);
            Bind(() => TextInstantPrice, vm => vm.TextInstantPrice);
            Bind(() => SoftInstantState, vm => vm.SoftInstantHireState);
        }
        
        public override void OnCreate()
        {
            base.OnCreate();
            
            _hireButton.onClick.AddListener(OnHireButtonClicked);
            _instantHireButton.onClick.AddListener(OnInstantlyHireButtonClicked);
            _softInstantHireButton.onClick.AddListener(OnSoftHireButtonClicked);
        }

        private void ShowRecruitGroups(Dictionary<string, int> recruitGroups)
        {
            // Each key is an icon name and each value a unit count; one cell is instantiated under
            // the grid per entry, and existing cells are left in place.
            foreach (var recruitGroup in recruitGroups)
            {
                var item = _unitTemplate.InstantiateInParent<StrengthenSquadsDialogUnitItem>(_unitsGrid.transform, false);
                item.Init(recruitGroup.Key, recruitGroup.Value);
            }
        }

        private void OnHireButtonClicked()
        {
            // The hasFreeBuilders flag from the cost check is ignored; only resourcesEnough
            // reaches the view model.
            CheckCost((resourcesEnough, hasFreeBuilders) =>
            {
                ViewModel.Hire(resourcesEnough);
                Close();
            });
        }

        private void OnSoftHireButtonClicked()
        {
            // Transition opens the subscription window instead of hiring. Any other action goes
            // through the cost check into HireSoftAction, which throws unless the action is Ads or
            // Vip.
            if (ViewModel.SoftInstantHireState.Action == StrengthenSquadsDialog.InstantSoftHireState.ActionType.Transition)
            {
                ViewModel.RegisterSubscriptionPromoClick();
                GuiManager.ShowDialog<SubscriptionWindow.SubscriptionWindowView>(true);
                Close();
            }
            else
            {
                CheckCost((resourcesEnough, hasFreeBuilders) =>
                {
                    ViewModel.HireSoftAction(resourcesEnough);
                    Close();
                });
            }
        }

        private void OnInstantlyHireButtonClicked()
        {
            var price = ViewModel.InstantHirePrice;
            // Only the real resource of the summed instant price appears in the text and the OK
            // label; the whole price object goes to the dialog's cost check.
            var priceReal = price.GetResource("real");
            var title = "instantly_hire_title".Localize();
            var text = "instantly_hire_text".Localize(priceReal);
            var ok = priceReal.ToString().AsLocalized();

            var dialog = GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialog(title, text, ok, false);
            dialog.InitCostCheck(price);
            // Hiring happens only in OnInstantHireConfirmed, after the player presses OK.
            dialog.OnOkCallback += OnInstantHireConfirmed;
        }

        private void OnInstantHireConfirmed()
        {
            ViewModel.HireInstant();
            Close();
        }

        private void CheckCost(ResourceSpendTool.Callback onDone)
        {
            // Hands ResourceSpendTool one price per eligible training ground, together with the
            // player's resources and the view model's cost function; the callback receives
            // resourcesEnough and hasFreeBuilders.
            ResourceSpendTool.Process(ViewModel.HirePrices, false, GuiManager, ViewModel.GetResourcesCostFunc,
                null, ViewModel.PlayerResources, onDone, true);
        }

        protected override void OnClose()
        {
            // The unit menus on whichever of ScreenGlobal and ScreenLocal GuiManager.TryGet
            // supplies are updated before the base close runs.
            UpdateTrainUnitsMenu();
            
            base.OnClose();
        }
        
        private void UpdateTrainUnitsMenu()
        {
            GuiManager.TryGet<ScreenGlobal>(screen =>
            {
                screen.UpdateUnitsMenu();
            });
            
            GuiManager.TryGet<ScreenLocal>(screen =>
            {
                screen.TrySetUnitsMenuVisible(true);
            });
        }
    }
}
