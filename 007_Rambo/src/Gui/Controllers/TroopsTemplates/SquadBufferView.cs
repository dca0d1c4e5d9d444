/*
 * Displays one squad slot, which shows either a hero card or an add-hero button, and either a
 * units block or an add-units button, all driven by bindings to SquadBufferViewModel. Each bound
 * property is used for writing: its setter changes UI elements and its getter returns a default
 * value. Clicks on the select-hero and select-units buttons are raised as events carrying this
 * view, while the speed-up button opens a dialog for the view model's hero. Availability is shown
 * by disabling the hero card with parameters from the view model and by desaturating the units
 * block.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    [Resource("Gui/SquadBufferView")]
    public class SquadBufferView : GuiView<SquadBufferViewModel>
    {
        #region events

        public event Action<SquadBufferView> SelectHeroClicked;
        public event Action<SquadBufferView> SelectUnitsClicked;

        #endregion

        [SerializeField]
        private Text _title;
        [SerializeField]
        private Button _selectHeroButton;
        [SerializeField]
        private CanvasGroup _addHeroButtonView;
        [SerializeField]
        private HeroCardInfoMediator _heroCard;
        [SerializeField]
        private Button _speedUpHeroButton;
        [SerializeField]
        private Button _selectUnitsButton;
        [SerializeField]
        private CanvasGroup _addUnitsButtonView;
        [SerializeField]
        private GameObject _unitsView;
        [SerializeField]
        private Image _unitsIcon;
        [SerializeField]
        private GameObject _unitsAmountObject;
        [SerializeField]
        private Text _unitsAmount;
        [SerializeField]
        private GameObject _mainHeroBlock;
        [SerializeField]
        private GameObject _hiddenHeroBlock;
        [SerializeField]
        private Text _hiddenHeroText;

        private LocalizedString TitleText
        {
            set { _title.text = value; }
            // Returns default rather than the displayed text, because the value is kept only in
            // the label.
            get { return default(LocalizedString); }
        }

        private bool HasHero
        {
            set { UpdateHeroView(value); }
            get { return default(bool); }
        }

        private bool HasUnits
        {
            set { UpdateUnitsViewVisibility(value); }
            get { return default(bool); }
        }

        private string UnitsIconName
        {
            set { _unitsIcon.SetLoadableSprite(value); }
            get { return default(string); }
        }

        private int UnitsAmount
        {
            set { _unitsAmount.text = value.ToString(); }
            get { return default(int); }
        }

        private bool IsInteractable
        {
            set
            {
                // When not interactable, alpha 0 hides both add buttons. The hero card and units
                // block stay visible but stop taking input through the view's CanvasGroup.
                float alpha = value ? 1 : 0;
                _addHeroButtonView.alpha = alpha;
                _addUnitsButtonView.alpha = alpha;
                CanvasGroup.interactable = value;
            }
            get { return default(bool); }
        }

        private LocalizedString HiddenHeroText
        {
            set
            {
                // Null or empty text shows the normal hero block, and any other text hides that
                // block and shows the hidden-hero block with the message instead. For example,
                // HideHero in the view model activates the hidden block, and ResetHiddenHeroState
                // sets null and restores the main block.
                bool isEmpty = string.IsNullOrEmpty(value);
                _mainHeroBlock.SetActive(isEmpty);
                _hiddenHeroBlock.SetActive(!isEmpty);

                _hiddenHeroText.text = value;
            }
            get { return default(LocalizedString); }
        }
        

        public bool IsHeroAvailable
        {
            // The bound value is ignored, and the setter only refreshes the hero card from the
            // view model's current DisabledHeroCardParams.
            set { UpdateHeroAvailability(); }
            get { return default(bool); }
        }

        public bool AreUnitsAvailable
        {
            set { SetAreUnitsAvailable(value); }
            get { return default(bool); }
        }

        private bool AreAddButtonsHighlighted
        {
            set { EnableAddButtonsHighlight(value); }
            get { return default(bool); }
        }


        public override void OnCreate()
        {
            base.OnCreate();
            _selectHeroButton.onClick.AddListener(OnSelectHeroClicked);
            _selectUnitsButton.onClick.AddListener(OnSelectUnitsClicked);
            _speedUpHeroButton.onClick.AddListener(OnSpeedUpHeroClicked);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            // Each binding maps a view model property to one of the setter-driven properties
            // above.
            Bind(() => TitleText, vm => vm.TitleText);
            Bind(() => HasHero, vm => vm.HasHero);
            Bind(() => IsHeroAvailable, vm => vm.IsHeroAvailable);
            Bind(() => HasUnits, vm => vm.HasUnits);
            Bind(() => UnitsIconName, vm => vm.UnitsIconName);
            Bind(() => UnitsAmount, vm => vm.UnitsAmount);
            Bind(() => AreUnitsAvailable, vm => vm.AreUnitsAvailable);
            Bind(() => IsInteractable, vm => vm.IsInteractable);
            Bind(() => HiddenHeroText, vm => vm.HiddenHeroText);
            Bind(() => AreAddButtonsHighlighted, vm => vm.AreAddButtonsHighlighted);
        }

        private void UpdateHeroView(bool hasHero)
        {
            _heroCard.gameObject.SetActive(hasHero);
            _addHeroButtonView.gameObject.SetActive(!hasHero);

            // With no hero the card stays hidden and uninitialised, since InitHeroCard reads the
            // value of the hero id.
            if (!hasHero)
                return;

            ViewModel.InitHeroCard(_heroCard);
            UpdateHeroAvailability();
        }

        private void UpdateHeroAvailability()
        {
            _heroCard.SetDisabled(ViewModel.DisabledHeroCardParams);
        }

        private void OnSpeedUpHeroClicked()
        {
            // Passes the view model's HeroModel, which is looked up by the buffer's current hero
            // id.
            GuiManagerTools.ShowHeroSpeedupDialog(GuiManager, ViewModel.HeroModel);
        }

        private void UpdateUnitsViewVisibility(bool hasUnits)
        {
            _unitsView.gameObject.SetActive(hasUnits);
            _addUnitsButtonView.gameObject.SetActive(!hasUnits);
        }

        private void OnSelectHeroClicked()
        {
            if (SelectHeroClicked != null)
                SelectHeroClicked(this);
        }

        private void OnSelectUnitsClicked()
        {
            if (SelectUnitsClicked != null)
                SelectUnitsClicked(this);
        }

        private void SetAreUnitsAvailable(bool areAvailable)
        {
            _unitsAmountObject.SetActive(areAvailable);
            // Unavailable units keep their icon visible but desaturated, and the amount text is
            // hidden.
            GuiEffect.DesaturateEnable(!areAvailable, _unitsView, this);
        }

        private void EnableAddButtonsHighlight(bool isEnabled)
        {
            HighlightItem(_addHeroButtonView.gameObject, isEnabled);
            HighlightItem(_addUnitsButtonView.gameObject, isEnabled);
        }

        private void HighlightItem(GameObject target, bool isEnabled)
        {
            if (isEnabled)
            {
                // The glow material is loaded from Resources each time a highlight is enabled, and
                // disabling resets the target's GuiEffect state for this view.
                var material = UnityEngine.Resources.Load<Material>("Materials/TutorialButtonGlow");
                GuiEffect.SetCustomMaterial(target, this, material, false);
            }
            else
            {
                GuiEffect.Reset(target, this);
            }
        }

        protected override void OnDispose()
        {
            SelectHeroClicked = null;
            base.OnDispose();
        }
    }
}
