/*
 * Unity view for one research item in the unit upgrade dialog, built from the resource path in the
 * attribute. PrepareBindings ties each private property to the view model property of the same
 * name. Each setter pushes the value into widgets, while the getters just return defaults because
 * the state lives in the widgets. Start wires the buttons: upgrade and icon both raise
 * UpgradeClicked with a dialog entry from the view model when enabled, or play an exclaim
 * animation on the reason text when disabled.
 */
using System;
using System.Linq.Expressions;
using Elravan;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Upgrade
{
    [Resource("Gui/UnitUpgradeDialog/ResearchItem")]
    public class ResearchElementView : GuiView<ResearchElementViewModel>
    {
        public event Action<InfoDialogEntry> InfoClicked;
        public event Action<InfoDialogEntry> UpgradeClicked;

        /// <summary>
        /// Written only by the IsDisabled setter; it decides whether an upgrade tap raises the
        /// event or plays the animation.
        /// </summary>
        private bool _enabled;

        [SerializeField] private Button _upgradeButton;
        [SerializeField] private Button _iconButton;
        [SerializeField] private Button _infoButton;

        [SerializeField] private Image _iconBack;
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _mutatorFrame;

        [SerializeField] private GameObject _discountLabelObject;
        [SerializeField] private Text _discountLabel;
        [SerializeField] private Text _oldPrice;
        [SerializeField] private Text _price;
        [SerializeField] private GameObject _priceObject;

        [SerializeField] private Text _level;
        [SerializeField] private Text _description;

        [SerializeField] private GameObject _upgradeIcon;

        [SerializeField] private Material _desaturationMaterial;
        [SerializeField] private Color _enoughColor;
        [SerializeField] private Color _notEnoughColor;

        private string IconSpriteName
        {
            get { return default(string); }
            set { _icon.SetLoadableSprite(value); }
        }

        private int Level
        {
            get { return default(int); }
            // Levels are zero-based, so level 0 is shown as "1".
            set { _level.text = (value + 1).ToString(); }
        }

        private bool IsDisabled
        {
            get { return default(bool); }
            set
            {
                // Disabling hides the price and upgrade icon and shows the description, which
                // carries the deactivation reason. It also desaturates the icon background, and
                // enabling reverses each of these.
                _enabled = !value;
                _priceObject.SetActive(!value);
                _description.gameObject.SetActive(value);
                _upgradeIcon.gameObject.SetActive(!value);

                GuiEffect.DesaturateEnable(value, _iconBack.gameObject, this, false, null);
            }
        }

        private string DeactivationReasonText
        {
            get { return default(string); }
            set { _description.text = value; }
        }

        private PlayerResources UpgradeCost
        {
            get { return default(PlayerResources); }
            set
            {
                // A null cost clears the old price. Otherwise only the "bucks" amount is shown,
                // formatted by SplitNumber.
                if (value == null)
                {
                    _oldPrice.text = string.Empty;
                    return;
                }
                _oldPrice.text = Formatter.SplitNumber(value.GetResource("bucks"));
            }
        }

        private PlayerResources DiscountedUpgradeCost
        {
            get { return default(PlayerResources); }
            set
            {
                if (value == null)
                {
                    // A null discounted cost leaves an empty price; only the "bucks" amount is
                    // displayed.
                    _price.text = string.Empty;
                    return;
                }

                _price.text = Formatter.SplitNumber(value.GetResource("bucks"));
            }
        }

        private bool IsDiscountedResourcesEnough
        {
            get { return default(bool); }
            set
            {
                // The price colour shows whether the player can afford the discounted cost.
                _price.color = value ? _enoughColor : _notEnoughColor;
            }
        }

        private bool IsDiscounted
        {
            get { return default(bool); }
            // The crossed-out old price is visible only while a discount applies.
            set { _oldPrice.gameObject.SetActive(value); }
        }

        private int DiscountPercent
        {
            get { return default(int); }
            set
            {
                // The label is hidden for zero or negative values, but its text is still written;
                // for example 0 sets "0%" on a hidden label.
                var isDiscount = value > 0;
                _discountLabelObject.SetActive(isDiscount);
                _discountLabel.text = value + "%";
            }
        }

        private bool IsAbilitiesMutated
        {
            get { return default(bool); }
            set { _mutatorFrame.SetActive(value); }
        }

        private void OnUpdateClicked()
        {
            // A tap on a disabled item never reaches UpgradeClicked.
            if (_enabled)
            {
                if (UpgradeClicked != null)
                    UpgradeClicked(ViewModel.CreateDialogEntry());
            }
            else
            {
                PlayExclaimAnimation();
            }
        }

        private void OnInfoClicked()
        {
            if (InfoClicked != null)
                InfoClicked(ViewModel.CreateDialogEntry());
        }

        private void PlayExclaimAnimation()
        {
            // Expects an Animator on the description object; if none is found, it logs a warning
            // and returns.
            var anim = _description.GetComponent<Animator>();

            if (anim == null)
            {
                Elravan.Log.Tracer.LogWarning("Animator should be defined to play animation", Elravan.Log.TagType.Graphics);
                return;
            }

            anim.Play("Exclaim");
        }

        protected override void Start()
        {
            base.Start();
            // Upgrade and icon taps share one handler, so both follow the same enabled check.
            _upgradeButton.onClick.AddListener(OnUpdateClicked);
            _iconButton.onClick.AddListener(OnUpdateClicked);
            _infoButton.onClick.AddListener(OnInfoClicked);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // After any view model change, the matching setter above runs and updates the widgets.
            this.Bind(() => IconSpriteName, vm => vm.IconSpriteName);
            this.Bind(() => Level, vm => vm.Level);
            this.Bind(() => IsDisabled, vm => vm.IsDisabled);
            this.Bind(() => DeactivationReasonText, vm => vm.DeactivationReasonText);
            this.Bind(() => UpgradeCost, vm => vm.UpgradeCost);
            this.Bind(() => DiscountedUpgradeCost, vm => vm.DiscountedUpgradeCost);
            this.Bind(() => IsDiscountedResourcesEnough, vm => vm.IsDiscountedResourcesEnough);
            this.Bind(() => IsDiscounted, vm => vm.IsDiscounted);
            this.Bind(() => DiscountPercent, vm => vm.DiscountPercent);
            this.Bind(() => IsAbilitiesMutated, vm => vm.IsAbilitiesMutated);
        }
    }
}
