/*
 * Shows a piggy bank indicator with a progress bar for fullness, a max marker when full, and a
 * highlight material when the bank can be opened. Clicking opens the piggy bank view.
 * PrepareBindings ties the private properties to the view model's Fullness, IsFilled and
 * IsHighlighted. OnCreate sets the bar capacity before asking the view model to refresh, so the
 * first fullness value is scaled against that capacity.
 */
using UnityEngine;
using Rambo.Services.ModelServices;
using Rambo.Models;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.PiggyBank;
using Elravan.Resources;
using Elravan.SharedLogic;


namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/PiggyBankIndicator")]
    public class PiggyBankIndicatorView : BaseIndicatorView<PiggyBankIndicatorViewModel>
    {
        /// <summary>
        /// Fixed capacity that turns the fractional fullness into integer bar steps.
        /// </summary>
        private const long ProgressBarCapacity = 1000;
        
        [SerializeField]
        private ProgressBar _progressBar;

        [SerializeField]
        private GameObject _maxIndicator;

        [SerializeField]
        private Material _highlightMaterial;

        private float _fullness;
        private bool _isHighlighted;

        protected override void ButtonClicked()
        {
            GuiManager.ShowDialog<PiggyBankView>(true, false);
        }

        #region Bindings

        private float Fullness
        {
            get { return _fullness; }
            set
            {
                _fullness = value;
                // The cast truncates; e.g. 0.4567 becomes 456.7 and then 456, while 1.0 gives the
                // full 1000.
                _progressBar.SetValue((long) (ProgressBarCapacity*value), true);
            }
        }

        private bool IsFilled
        {
            // Filled state is read back from the marker object's own active flag.
            get { return _maxIndicator.activeSelf; }
            set { _maxIndicator.SetActive(value); }
        }

        private bool IsHighlighted
        {
            get { return _isHighlighted; }

            set
            {
                // Cached because the applied material is not read back.
                _isHighlighted = value;
                SetMaterial(value ? _highlightMaterial : null);
            }
        }


        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Fullness, vm => vm.Fullness);
            Bind(() => IsFilled, vm => vm.IsFilled);
            Bind(() => IsHighlighted, vm => vm.IsHighlighted);
        }

        #endregion


        public override void OnCreate()
        {
            base.OnCreate();
            _progressBar.SetCapacity(ProgressBarCapacity);
            // Refresh pushes all bound values once the capacity has been set.
            ViewModel.Refresh();
        }
    }
}
