/*
 * Unity view base that renders an indicator view model as a button, an optional countdown label
 * and an icon. PrepareBindings ties the private IconName, Visisble and TimerText setters to the
 * view model's IconName, Visible and TimerText, and registers the button with ButtonsController.
 * OnDispose disposes the icon and unregisters that same button. Start hooks the button so that
 * each click first runs the subclass's ButtonClicked and then raises OnInteracted. The view model
 * drives visibility, and each actual change of the GameObject's active state is reported through
 * OnActiveChange.
 */
using System;
using System.Linq.Expressions;
using RSG;
using Rambo.Tutorial;
using Rambo.Social;
using UnityEngine;
using Rambo.Gui;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Indicators
{
    public abstract class BaseIndicatorView<T> : GuiView<T>, IIndicatorView where T : BaseIndicatorViewModel
    {
        /// <summary>
        /// The button and the icon are used without null checks in Start, PrepareBindings,
        /// OnDispose and the icon setters, so the prefab must assign them; only the countdown label
        /// may be left empty.
        /// </summary>
        [SerializeField] private Rambo.Tutorial.SpecialButton _button = null;
        [SerializeField] private Text _countdownLabelText = null;
        [SerializeField] private Rambo.Gui.Icon _icon = null;

        public event Action<IIndicatorView> OnInteracted;
        public event Action<IIndicatorView, bool> OnActiveChange;

        public int Weight { get { return ViewModel.Weight; } }
        
        public Transform Transform { get { return transform; } }

        public string TutorialName
        {
            // Returns null when no button is assigned, instead of throwing.
            get { return _button == null ? null : _button.TutorialName; }
        }
        
        protected abstract void ButtonClicked();
        
        //---------------------------------------------------------------------------------------------------------------------------
        #region Bindings

        private bool Visisble
        {
            get { return gameObject.activeSelf; }
            set
            {
                // The setter acts only on a real change, so OnActiveChange fires once per
                // transition; setting false twice in a row raises it once.
                if (value != gameObject.activeSelf)
                {
                    gameObject.SetActive(value);
                    if (OnActiveChange != null)
                    {
                        OnActiveChange(this, value);
                    }
                }
            }
        }        

        private string TimerText
        {
            get { return _countdownLabelText == null ? null : _countdownLabelText.text; }
            set
            {
                // With no label assigned, timer updates are dropped without error.
                if (_countdownLabelText == null)
                    return;

                _countdownLabelText.text = value;
            }
        }

        private string IconName
        {
            // The binding uses only the setter, which loads the icon by name; reads return null.
            get { return null; }
            set { _icon.Load(value); }
        }
        #endregion
        //---------------------------------------------------------------------------------------------------------------------------
        #region Public methods
        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }
        
        public void SetMaterial(Material newMaterial)
        {
            _icon.SetMaterial(newMaterial);
        }
        #endregion
        //---------------------------------------------------------------------------------------------------------------------------
        #region View methods
        
        protected override void Start()
        {
            base.Start();
            // The listeners are added in this order, so the subclass action runs before
            // OnInteracted subscribers are told of the click.
            _button.onClick.AddListener(ButtonClicked);
            _button.onClick.AddListener(NotifiOnInteracted);
        }

        private void NotifiOnInteracted()
        {
            if (OnInteracted != null)
            {
                OnInteracted(this);
            }
        }

        protected override void PrepareBindings()
        {
            Bind(() => IconName, (vm) => vm.IconName);
            Bind(() => Visisble, (vm) => vm.Visible);
            Bind(() => TimerText, (vm) => vm.TimerText);

            // This registration is paired with UnregisterButton in OnDispose.
            ButtonsController.Instance.RegisterButton(_button);

            base.PrepareBindings();
        }

        protected override void OnDispose()
        {
            _icon.Dispose();
            ButtonsController.Instance.UnregisterButton(_button);
            base.OnDispose();
        }
        #endregion
        //---------------------------------------------------------------------------------------------------------------------------
        #region Tutorial
        public void ForceEnable(bool value)
        {
            // The view model stores the flag and re-raises Visible, so the indicator can show even
            // while a tutorial is active.
            ViewModel.ForceEnable(value);
        }
        #endregion
    };
}
