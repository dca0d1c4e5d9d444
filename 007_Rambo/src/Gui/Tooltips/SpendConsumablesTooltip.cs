/*
 * A tooltip for spending consumables, split into an abstract view model and a view bound to it.
 * The view model exposes what to show and raises change notifications through UpdateProperties.
 * PrepareBindings pairs each view setter with a view model property, so the setters push values
 * into UI widgets while their getters return defaults. Holding the spend button repeats the spend
 * action: OnButtonDown starts a delayed spend, and each later true CanSpendConsumable starts the
 * next one with a shorter delay, until the button is released or left.
 */
using System.Collections;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using Rambo.Gui.Data;
using Rambo.Tutorial;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using System.Linq.Expressions;
using System;
using Rambo.Extension;

namespace Rambo.Gui.Tooltips
{
    public abstract class SpendConsumablesTooltipViewModel : ViewModelBase
    {
        /// <summary>
        /// The flags combine, so one State value sets all four sections: ShowConsumable |
        /// ShowSpendButton (value 9) shows the counter and the spend button and hides the
        /// description and the go-to button.
        /// </summary>
        [Flags]
        public enum TooltipLayoutState
        {
            Empty = 0,
            ShowConsumable = 1,
            ShowDescription = 1 << 1,
            ShowGoToButton = 1 << 2,
            ShowSpendButton = 1 << 3
        }

        public abstract string Description { get; }
        public abstract int ConsumableCount { get; }
        public abstract string Sprite { get; }
        public abstract TooltipLayoutState State { get; }
        public abstract ButtonCallbackEntry GoToButtonCallbackEntry { get; }
        public abstract bool CanSpendConsumables { get; }

        public abstract string TitleText { get; }

        public SpendConsumablesTooltipViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Subclasses call this after their data changes; it raises a notification for each
        /// property the view shows, including CanSpendConsumables, which the view uses to continue
        /// a held spend.
        /// </summary>
        protected virtual void UpdateProperties()
        {
            PropertyChanged(() => State);
            PropertyChanged(() => Description);
            PropertyChanged(() => ConsumableCount);
            PropertyChanged(() => Sprite);
            PropertyChanged(() => GoToButtonCallbackEntry);
            PropertyChanged(() => CanSpendConsumables);
            PropertyChanged(() => TitleText);
        }
    }

    public class SpendConsumablesTooltip<T> : TooltipContentBase<T> where T : SpendConsumablesTooltipViewModel
    {
        [SerializeField] [FormerlySerializedAs("_cardObject")]
        private GameObject _consumableObject;

        [SerializeField] [FormerlySerializedAs("_cardsNumber")]
        private Text _consumableNumber;

        [SerializeField] private Text _description;

        [SerializeField] private GameObject _descriptionObject;

        [SerializeField] private GameObject _Button;

        [SerializeField] private SpecialButton _goToButton;

        [SerializeField] private Text _goToButtonText;

        [SerializeField] private Text _buttonText;

        [SerializeField] [FormerlySerializedAs("_expertiseCard")]
        private Image _consumableIcon;

        [SerializeField] [FormerlySerializedAs("_consumableNumberLabel")]
        private Text _titleLabel;

        [SerializeField] private GameObject _titleObject;

        private IResource<Sprite> _iconResource;

        private UnityAction _buttonClickedAction = null;

        private UnityAction _goToButtonClickedAction = null;
        /// <summary>
        /// Hold timing in seconds: the first spend waits 0.4, later ones start from 0.6 and shrink
        /// by 0.03 per spend down to 0.3.
        /// </summary>
        private const float _startHoldingButtonDelay = 0.4f;
        private const float _maxHoldingButtonDelay = 0.6f;
        private const float _minHoldingButtonDelay = 0.3f;
        private const float _holdingButtonDelayStep = 0.03f;

        /// <summary>
        /// The delay for the next repeated spend; zero means the button is not being held, which
        /// stops CanSpendConsumable from starting new repeats.
        /// </summary>
        private float _holdingButtonDelay;


        public SpendConsumablesTooltipViewModel.TooltipLayoutState State
        {
            get => default(SpendConsumablesTooltipViewModel.TooltipLayoutState);
            // Each section is switched from its own flag, so any section whose flag is absent is
            // hidden.
            set
            {
                _consumableObject.SetActive(value.HasFlag(SpendConsumablesTooltipViewModel.TooltipLayoutState.ShowConsumable));
                _descriptionObject.gameObject.SetActive(value.HasFlag(SpendConsumablesTooltipViewModel.TooltipLayoutState.ShowDescription));
                _Button.gameObject.SetActive(value.HasFlag(SpendConsumablesTooltipViewModel.TooltipLayoutState.ShowSpendButton));
                _goToButton.gameObject.SetActive(value.HasFlag(SpendConsumablesTooltipViewModel.TooltipLayoutState.ShowGoToButton));
            }
        }

        public string Sprite
        {
            get => null;
            set
            {
                if (_iconResource != null)
                {
                    _iconResource = null;
                }

                // A null or empty name keeps whatever sprite the icon already shows.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _iconResource = ResourceStorage.Instance.Get<Sprite>(value);
                // The icon is assigned in the callback once the asset is available.
                _iconResource.GetAsset(sprite => { _consumableIcon.sprite = sprite; });
            }
        }

        public string Description
        {
            get => null;
            set => _description.text = value;
        }

        public virtual int ConsumableCount
        {
            get => 0;
            set => _consumableNumber.text = value.ToString();
        }

        private string TittleText
        {
            get => null;
            set
            {
                // A null or empty title hides the whole title block instead of showing a blank
                // label.
                _titleObject.SetActive(!string.IsNullOrEmpty(value));
                _titleLabel.text = value;
            }
        }

        public ButtonCallbackEntry GoToButtonCallbackEntry
        {
            get => null;
            set
            {
                // A null entry clears both the label and the action, so a later click invokes
                // nothing.
                if (value != null)
                {
                    _goToButtonText.text = value.Text;
                    _goToButtonClickedAction = value.Action;
                }
                else
                {
                    _goToButtonText.text = null;
                    _goToButtonClickedAction = null;
                }
            }
        }

        public ButtonCallbackEntry SpendButtonCallbackEntry
        {
            get => null;
            set
            {
                if (value != null)
                {
                    _buttonText.text = value.Text;
                    _buttonClickedAction = value.Action;
                }
                else
                {
                    _buttonText.text = null;
                    _buttonClickedAction = null;
                }
            }
        }

        public bool CanSpendConsumable
        {
            get => false;
            set
            {
                // A hold continues only while a delay is pending: with the delay at 0.6, the first
                // repeat waits 0.57 and the tenth reaches about 0.3. Later repeats are clamped to
                // the 0.3 floor.
                if (value && _holdingButtonDelay > 0)
                {
                    _holdingButtonDelay -= _holdingButtonDelayStep;
                    if (_holdingButtonDelay < _minHoldingButtonDelay)
                    {
                        _holdingButtonDelay = _minHoldingButtonDelay;
                    }

                    StartCoroutine(OnPressing(_holdingButtonDelay));
                }
                else if (!value)
                {
                    StopAllCoroutines();
                    _holdingButtonDelay = 0;
                }
            }
        }

        public SpendConsumablesTooltip()
        {
        }


        public void OnButtonClicked()
        {
            // Pending repeats are cancelled before the single click spend, so a queued coroutine
            // does not also fire.
            StopSpendDelay();
            _buttonClickedAction?.Invoke();
        }

        public void OnButtonExit()
        {
            StopSpendDelay();
        }

        public void OnButtonDown()
        {
            // With no consumables the hold never starts, so no delayed spend is queued.
            var count = ViewModel.ConsumableCount;
            if (count == 0)
            {
                return;
            }

            // The first spend waits 0.4 seconds; the 0.6 stored here is the base that
            // CanSpendConsumable shortens for each later repeat.
            _holdingButtonDelay = _maxHoldingButtonDelay;
            StartCoroutine(OnPressing(_startHoldingButtonDelay));
        }

        public void OnGoToButtonClicked()
        {
            _goToButtonClickedAction?.Invoke();
            // The tooltip closes after the go-to action runs, whether or not an action was set.
            Close();
        }

        private IEnumerator OnPressing(float delay)
        {
            yield return new WaitForSeconds(delay);
            // The spend runs only after the wait, so StopAllCoroutines called before then cancels
            // it.
            _buttonClickedAction?.Invoke();
        }

        private void StopSpendDelay()
        {
            StopAllCoroutines();
            _holdingButtonDelay = 0;
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => State, vm => vm.State);
            Bind(() => Sprite, x => x.Sprite);
            Bind(() => Description, vm => vm.Description);
            Bind(() => ConsumableCount, vm => vm.ConsumableCount);
            Bind(() => TittleText, vm => vm.TitleText);
            Bind(() => CanSpendConsumable, vm => vm.CanSpendConsumables);
        }

        protected override void OnDispose()
        {
            // Releases the icon resource currently held before the base disposal runs.
            if (_iconResource != null)
            {
                _iconResource.Dispose();
                _iconResource = null;
            }

            base.OnDispose();
        }
    }
}
