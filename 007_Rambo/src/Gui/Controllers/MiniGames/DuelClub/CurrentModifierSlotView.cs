/*
 * Displays one current modifier slot with a decorated modifier view, a tooltip and an animator.
 * Bindings set the modifier and hide the whole slot when it is empty, pass the modifier state to
 * the decorated view, and fire animator triggers named by the view model. A click only dispatches
 * InterruptAnimation, which stops animations in the subscribed activated slots. The tooltip is set
 * up with the view model's content factory in OnCreate.
 */
using Rambo.Utils;
using UnityEngine;
using System.Linq.Expressions;
using Rambo.Social;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Models.Competition.DuelClub;
using Elravan.Common;
using UnityEngine.UI;
using Rambo.Services.ModelServices.Events;
using Rambo.Gui.Tooltips;
using evtedor.modules.duelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/CurrentModifierSlotView")]
    public class CurrentModifierSlotView : GuiView<CurrentModifierSlotViewModel>
    {
        #region Private fields

        [SerializeField] Animator _animator;
        [SerializeField] LayoutGroup _modifierViewParent;
        [SerializeField] TooltipButton _tooltipButton;
        [SerializeField] Button _button;

        DecoratedModifierView _modifierView;

        #endregion
        
        #region Protected members

        /// <summary>
        /// Created under _modifierViewParent on first access and reused afterwards.
        /// </summary>
        DecoratedModifierView ModifierView
        {
            get
            {
                if (_modifierView == null)
                {
                    _modifierView = GuiManager.ShowComponent<DecoratedModifierView>(_modifierViewParent.transform);
                }
                return _modifierView;
            }
        }

        #endregion
        
        #region Bindable properties

        string ModifierId
        {
            get { return null; }
            set { UpdateModifierId(value); }
        }

        DuelClubModifierState ModifierState
        {
            get { return default(DuelClubModifierState); }
            set { UpdateModifierState(value); }
        }

        /// <summary>
        /// The value is an animator trigger name; null or empty values are skipped.
        /// </summary>
        string ModifierAnimation
        {
            get { return null; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                _animator.SetTrigger(value);
            }
        }

        #endregion
        
        #region GuiView methods

        public override void OnCreate()
        {
            base.OnCreate();

            _tooltipButton.Setup<ModifierSlotTooltipContent>(ViewModel.CreateTooltipContentViewModel);
            _button.onClick.AddListener(OnButtonClicked);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => ModifierId, vm => vm.ModifierId);
            this.Bind(() => ModifierState, vm => vm.ModifierState);
            this.Bind(() => ModifierAnimation, vm => vm.ModifierAnimation);
        }

        /// <summary>
        /// The slot's own GameObject is deactivated when it is empty, so the whole slot disappears
        /// instead of showing an empty frame. Any open tooltip is closed because it refers to the
        /// old modifier.
        /// </summary>
        void UpdateModifierId(string modifierId)
        {
            var isActive = !string.IsNullOrEmpty(modifierId);
            if (isActive)
            {
                ModifierView.ViewModel.Init(modifierId);
            }
            gameObject.SetActive(isActive);
            _tooltipButton.CloseTooltip();
        }

        void UpdateModifierState(DuelClubModifierState state)
        {
            // Reading ModifierView creates the decorated view if it does not exist yet, so a state
            // set before any modifier id still has a target.
            ModifierView.ViewModel.SetState(state);
        }
        
        void OnButtonClicked()
        {
            this.Use<IEventDispatcher>().Dispatch(new InterruptAnimation());
        }
        #endregion
    }
}
