/*
 * Displays one final headhunting reward option: a statue icon loaded asynchronously, the clan
 * resource reward, the places that earn it, and a button to take the statue. Each private property
 * is a write-only binding target fed from ClanHeadhuntingFinalRewardItemViewModel in
 * PrepareBindings, and reading any of them throws. Several setters ignore the bound value and
 * re-read the view model instead, so a binding update only triggers a refresh. The take button
 * depends on both the view model and the local _tooltipVisible flag, which the statue button's
 * tooltip events toggle.
 */
using System;
using System.Linq.Expressions;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    [Resource("Gui/ClanHeadhunting/FinalRewardDialogItem")]
    public class ClanHeadhuntingFinalRewardItemView : GuiView<ClanHeadhuntingFinalRewardItemViewModel>
    {
        [SerializeField]
        private SpritesMap _resourceSprites;
        
        [SerializeField]
        private Text _resourceAmountText;

        [SerializeField]
        private Image _resourceImage;

        [SerializeField]
        private Text _conditionText;
        
        [SerializeField]
        private Image _statueImage;
        
        [SerializeField]
        private Button _statueButton;
        
        [SerializeField]
        private GameObject _statueSpinner;

        [SerializeField]
        private Tutorial.SpecialButton _takeRewardButton;

        [SerializeField]
        private GameObject _statueStamp;

        [SerializeField]
        private GameObject _clanRewardStamp;
        
        [SerializeField]
        private GameObject _rewardDescription;

        /// <summary>
        /// True between the tooltip's created and hide callbacks; UpdateTakeRewardButton hides the
        /// take button while it is set.
        /// </summary>
        private bool _tooltipVisible;
        
        #region Init

        /// <summary>
        /// Handle for the current statue sprite request; replaced on each StatueIcon change and
        /// disposed again in OnDispose.
        /// </summary>
        private IResource<Sprite> iconLoader;

        #endregion

        #region Properties

        private bool IsActive
        {
            get => throw new NotSupportedException();
            // The effect takes the negated value, so an inactive item gets its description
            // desaturated and an active one has it restored.
            set => GuiEffect.DesaturateEnable(!value, _rewardDescription, this);
        }

        private string StatueIcon
        {
            get => throw new NotSupportedException();
            set
            {
                // The previous request is released before a new one starts, so only one loader is
                // held at a time.
                iconLoader?.Dispose();
                iconLoader = ResourceStorage.Instance.Get<Sprite>(value);
                // When the storage returns no loader for the name, the spinner and image keep
                // whatever state they had.
                if (iconLoader == null)
                {
                    return;
                }
                
                iconLoader.GetAsset(OnIconLoaded);
            }
        }

        private string PlacesText
        {
            get => throw new NotSupportedException();
            // The bound value, built from the 1-based places in the view model, is passed as the
            // localization argument.
            set => _conditionText.text = $"{"clan_headhunting_final_reward_places".Localize(value)}";
        }

        private bool IsClanRewardCollected
        {
            get => throw new NotSupportedException();
            // The bound value is ignored; UpdateClanReward re-reads the resource type, amount and
            // collected flag from the view model.
            set => UpdateClanReward();
        }

        private bool IsRewardReady
        {
            get => throw new NotSupportedException();
            // The value is ignored here too, because the button's visibility also depends on
            // _tooltipVisible.
            set => UpdateTakeRewardButton();
        }

        private bool IsStatueCollected
        {
            get => throw new NotSupportedException();
            set => _statueStamp.SetActive(value);
        }

#endregion

        #region Views Callbacks

        private void OnIconLoaded(Sprite sprite)
        {
            // The load can finish after the view's object is destroyed; Unity's overloaded null
            // comparison catches that case.
            if (gameObject == null)
            {
                return;
            }
            
            _statueImage.sprite = sprite;

            // A null sprite keeps the spinner shown and the image hidden; a loaded sprite swaps
            // the two.
            var isIconLoaded = sprite != null;
            _statueSpinner.SetActive(!isIconLoaded);
            _statueImage.gameObject.SetActive(isIconLoaded);
        }

        private void OnTakeRewardClicked()
        {
            // Low points only desaturate the button without hiding it, so a click still arrives
            // here and shows an alert instead of starting the purchase.
            if (ViewModel.IsLowPoints)
            {
                var message = "clan_headhunting_low_points_alert".Localize();
                Use<IGuiManager>().ShowAlert(message);
                return;
            }
            
            ViewModel.TakeStatue();
        }

        private void OnTooltipCreated(HelpTooltipContentBase helpTooltip)
        {
            // The tooltip gets ShareContainer before being initialized with the statue id; the
            // take button then stays hidden until OnTooltipHide.
            var tooltip = helpTooltip as StatueInfoTooltip;
            ShareContainer(tooltip);
            
            tooltip.Initialize(ViewModel.StatueId);
            _tooltipVisible = true;
            UpdateTakeRewardButton();
        }

        private void OnTooltipHide(HelpTooltipContentBase helpTooltip, bool visible)
        {
            _tooltipVisible = false;
            UpdateTakeRewardButton();
        }

        #endregion

        #region	Designer Update Anyway

        private void UpdateClanReward()
        {
            // The resource icon is looked up in the sprite map by the reward's resource type
            // string.
            _resourceImage.sprite = _resourceSprites[ViewModel.ClanRewardType];
            _resourceAmountText.text = Formatter.SplitNumber(ViewModel.ClanRewardAmount);
            _clanRewardStamp.SetActive(ViewModel.IsClanRewardCollected);
        }

        private void UpdateTakeRewardButton()
        {
            // Shown only when the final reward for this statue is ready and no tooltip is open;
            // desaturation for low points is applied independently of visibility.
            _takeRewardButton.gameObject.SetActive(ViewModel.IsRewardReady && !_tooltipVisible);
            GuiEffect.DesaturateEnable(ViewModel.IsLowPoints, _takeRewardButton.gameObject, this, false);
        }

#endregion

#region GuiView realization

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            // Each Bind pushes the view model value into the matching write-only property above.
            Bind(() => StatueIcon, vm => vm.StatueIcon);
            Bind(() => PlacesText, vm => vm.PlacesText);
            Bind(() => IsActive, vm => vm.IsActive);
            Bind(() => IsClanRewardCollected, vm => vm.IsClanRewardCollected);
            Bind(() => IsRewardReady, vm => vm.IsRewardReady);
            Bind(() => IsStatueCollected, vm => vm.IsStatueCollected);
        }

        protected override void Start()
        {
            base.Start();       
            // Tooltip and click handlers are attached after base setup; the ButtonHelpTooltip
            // component is taken from the statue button.
            var tooltip = _statueButton.GetComponent<ButtonHelpTooltip>();
            tooltip.OnTooltipCreated += OnTooltipCreated;
            tooltip.OnTooltipHide += OnTooltipHide;
            
            _takeRewardButton.onClick.AddListener(OnTakeRewardClicked);
        }

        protected override void OnDispose()
        {
            // Releases the icon request before base disposal.
            iconLoader?.Dispose();
            base.OnDispose();
        }

#endregion

#region Interface

        /// <summary>
        /// Forwards the reward id to the view model, which resolves its definition and places; the
        /// bound properties read that data.
        /// </summary>
        public void Initialize(string rewardId)
        {
            ViewModel.Initialize(rewardId);
        }

#endregion
    }
}
