/*
 * Displays one activated-modifier slot of the duel club and turns view-model property changes into
 * UI actions. PrepareBindings ties five view-model properties to private setters. The modifier id
 * switches the slot between its empty and occupied states, and the slot-active flag desaturates
 * the slot. The tooltip, generation-scenario and alert properties each trigger a one-off action
 * when set to a true, non-null or non-empty value. A click first dispatches an InterruptAnimation
 * event, which each subscribed slot view receives to cut a running animation short, and then hands
 * over to ViewModel.OnClick. When the animator reports completion, the view model is asked to
 * dispatch a slot update event.
 */
using System;
using UnityEngine;
using System.Linq.Expressions;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using UnityEngine.UI;
using Rambo.Scenarios;
using Rambo.Services.ModelServices.Events;
using Rambo.Social;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;


namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/ActivatedModifierSlotView")]
    public class ActivatedModifierSlotView : GuiView<ActivatedModifierSlotViewModel>, IAnimationStateListener, IAnimatorListener
    {
        #region Private fields

        [SerializeField] Animator _animator;
        [SerializeField] LayoutGroup _modifierViewParent;
        [SerializeField] GameObject _buttonIcon;
        [SerializeField] Button _button;
        [SerializeField] Tooltips.TooltipButton _tooltipButton;
        [SerializeField] GameObject _occupiedDecorations;

        /// <summary>
        /// True between the animator's start and completion callbacks; InterruptAnimation fires the
        /// Interrupt trigger only while it is set.
        /// </summary>
        bool _animated;
        /// <summary>
        /// Gates the Show animation in SetOccupiedState. It starts false, so a slot first bound to
        /// an occupied id is filled without playing Show; both the empty and the occupied paths
        /// then set it to true.
        /// </summary>
        bool _isGenerationAnimationAllowed;
        ModifierView _modifierView;

        #endregion


        #region API

        public ActivatedModifierSlotView()
        {
        }

        #endregion


        #region IAnimationStateListener

        void IAnimationStateListener.AnimationStarted()
        {
            _animated = true;
        }

        /// <summary>
        /// Completion clears _animated and then asks the view model to dispatch
        /// ModifierSlotUpdateRequired, which CurrentModifierSlotViewModel handles by playing its
        /// own Show animation.
        /// </summary>
        void IAnimationStateListener.AnimationCompleted()
        {
            _animated = false;
            ViewModel.DispatchSlotUpdateEvent();
        }

        #endregion


        #region Protected members

        /// <summary>
        /// Creates the ModifierView under _modifierViewParent on first access and reuses it
        /// afterwards, so the empty and occupied states share one instance.
        /// </summary>
        ModifierView ModifierView
        {
            get
            {
                if (_modifierView != null)
                {
                    return _modifierView;
                }

                _modifierView = GuiManager.ShowComponent<ModifierView>(_modifierViewParent.transform);
                return _modifierView;
            }
        }

        #endregion


        #region Bindable properties



        /// <summary>
        /// The getters of these bindable properties return fixed values; the bindings drive the
        /// view only through the setters.
        /// </summary>
        string ModifierId
        {
            get { return null; }
            set { UpdateView(value); }
        }

        bool IsSlotActive
        {
            get { return false; }
            set { SetIsSlotActive(value); }
        }

        /// <summary>
        /// Only true acts; false is ignored, and the tooltip is closed by UpdateView instead.
        /// </summary>
        bool ShowModifierTooltip
        {
            get { return false; }
            set
            {
                if (value)
                {
                    ShowTooltip();
                }
            }
        }

        GenerateModifierScenarioViewModel GenerateModifierScenarioViewModel
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    GenerateModifier(value);
                }
            }
        }

        LocalizedString AlertText
        {
            get { return default(LocalizedString); }
            set
            {
                if (!LocalizedString.IsNullOrEmpty(value))
                {
                    ShowAlert(value);
                }
            }
        }


        #endregion



        #region GuiView methods

        public override void OnCreate()
        {
            base.OnCreate();

            _animator.SetListener(this);
            // The tooltip content is built on demand by the view model's factory method; the
            // tooltip button component is disabled here, and the tooltip is opened through
            // ShowTooltip when the view model asks for it.
            _tooltipButton.Setup<ModifierSlotTooltipContent>(ViewModel.CreateTooltipContentViewModel);
            _tooltipButton.enabled = false;
            _button.onClick.AddListener(OnClick);
            // Each slot view subscribes, so a click on any slot, including a current modifier
            // slot, interrupts the animations of every subscribed view.
            this.Use<IEventDispatcher>().Subscribe<InterruptAnimation>(this, OnInterruptAnimation);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => ModifierId, vm => vm.ModifierId);
            this.Bind(() => IsSlotActive, vm => vm.IsSlotActive);
            this.Bind(() => ShowModifierTooltip, vm => vm.ShowModifierTooltip);
            this.Bind(() => GenerateModifierScenarioViewModel, vm => vm.GenerateModifierScenarioViewModel);
            this.Bind(() => AlertText, vm => vm.AlertText);
        }

        #endregion

        #region Private members

        void OnClick()
        {
            // The interrupt is dispatched before the view model handles the click, so a running
            // animation is cut short before a new tooltip, scenario or alert starts.
            this.Use<IEventDispatcher>().Dispatch(new InterruptAnimation());
            ViewModel.OnClick();
        }

        void ShowAlert(LocalizedString alertText)
        {
            GuiManager.ShowAlert(alertText);
        }
        
        void GenerateModifier(GenerateModifierScenarioViewModel viewModel)
        {
            // Hands the scenario view model to the scenario service, which runs it as an
            // EnergyScenario.
            this.Use<IScenarioService>().StartScenario<EnergyScenario>(viewModel);
        }

        void ShowTooltip()
        {
            _tooltipButton.Show();
        }

        void UpdateView(string modifierId)
        {
            // Any open tooltip is closed first because it describes the previous modifier; a null
            // or empty id means the slot is empty.
            _tooltipButton.CloseTooltip();

            if (string.IsNullOrEmpty(modifierId))
            {
                SetEmptyState();
            }
            else
            {
                SetOccupiedState(modifierId);
            }
        }

        void SetEmptyState()
        {
            _buttonIcon.SetActive(true);
            _occupiedDecorations.SetActive(false);
            ModifierView.gameObject.SetActive(false);
            _isGenerationAnimationAllowed = true;
        }

        void SetOccupiedState(string modifierId)
        {
            // The ModifierView is initialised before it is shown, so it does not appear with the
            // previous modifier's content.
            ModifierView.ViewModel.Init(modifierId);
            _buttonIcon.SetActive(false);
            _occupiedDecorations.SetActive(true);
            ModifierView.gameObject.SetActive(true);

            if (_isGenerationAnimationAllowed)
            {
                ShowModifier();
            }

            _isGenerationAnimationAllowed = true;
        }
        
        void OnInterruptAnimation(InterruptAnimation args)
        {
            InterruptAnimation();
        }

        void InterruptAnimation()
        {
            if (!_animated)
            {
                return;
            }

            _animator.SetTrigger("Interrupt");
        }

        void ShowModifier()
        {
            _animator.SetTrigger("Show");
        }

        void SetIsSlotActive(bool isActive)
        {
            // Desaturates the slot when it is inactive, that is, when it holds no modifier and the
            // model does not allow generating one.
            GuiEffect.DesaturateEnable(!isActive, gameObject, this, true, null);
        }

        #endregion
    }
}
