/*
 * Base view for time-based inbox bodies. It binds the view model's timer state, descriptions and
 * header into UI elements and refreshes the countdown text once a second. Subclasses supply the
 * view model type and override OnBtnClick to act on the timer button, which is visible only while
 * the view model reports a timer action.
 */
using UnityEngine.UI;
using UnityEngine;
using Rambo;
using Rambo.Utils;
using Rambo.Tutorial;

namespace Rambo.Gui.Controllers.Inbox
{
    class InboxTimebasedView<T> : GuiView<T> where T:ButtonSlot.InboxTimebasedViewModel
    {
        [SerializeField] private Text _timerText;
        [SerializeField] private GameObject _timerObject;
        [SerializeField] private SpecialButton _timerButton;
        [SerializeField] private Text _timerDescText;
        [SerializeField] private Text _timerUnavailableDescText;

        private InboxTopViewModel _topViewModel;

        private bool HasTimerAction
        {
            get { return _timerButton.gameObject.activeSelf; }
            set
            {
                _timerButton.gameObject.SetActive(value);
            }
        }

        public InboxTopViewModel TopViewModel
        {
            get { return _topViewModel; }
            set
            {
                _topViewModel = value;
                var topView = GuiManager.ShowComponent<InboxTopView>(transform, value);
                topView.transform.SetSiblingIndex(0);
            }
        }
        
        private bool TimerActive
        {
            get { return _timerObject.activeSelf; }
            // Shows the countdown and hides the unavailable text, or the reverse, so exactly one
            // of the two is visible.
            set
            {
                _timerObject.gameObject.SetActive(value);
                _timerUnavailableDescText.gameObject.SetActive(value == false);
            }
        }

        private string TimerDescription
        {
            get { return _timerDescText.text; }
            set
            {
                _timerDescText.text = value;
            }
        }

        private string UnavailableDescr
        {
            get { return _timerUnavailableDescText.text; }
            set
            {
                _timerUnavailableDescText.text = value;
            }
        }
            

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => HasTimerAction, vm => vm.HasTimerAction);
            Bind(() => TimerActive, vm => vm.TimerActive);
            Bind(() => TimerDescription, vm => vm.Description);
            Bind(() => UnavailableDescr, vm => vm.UnavailableDescr);
            Bind(() => TopViewModel, vm => vm.TopViewModel);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Polled every second starting at once, because the view model raises TimeLeftText
            // only when its tick fires. The string must match the method name UpdateTimer.
            InvokeRepeating("UpdateTimer", 0F, 1F);
            _timerButton.onClick.AddListener(OnBtnClick);
        }

        private void UpdateTimer()
        {
            _timerText.text = ViewModel.TimeLeftText;
        }

        /// <summary>
        /// Empty by default; subclasses override it to react to the timer button.
        /// </summary>
        protected virtual void OnBtnClick()
        {
        }
    }
}
