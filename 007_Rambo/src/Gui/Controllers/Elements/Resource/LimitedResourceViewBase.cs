/*
 * Resource view that shows the amount and capacity as text built from _amountFormat, and as a
 * slider value equal to the amount divided by the capacity.
 */
using Elravan.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Resource
{
    public abstract class LimitedResourceViewBase<T> : ResourceViewBase<T> where T : class, IViewModel, ILimitedResourceData
    {
        [SerializeField]
        private Slider _slider;

        [SerializeField]
        private string _amountFormat = "{0}/{1}";

        /// <summary>
        /// The binding assigns the view model's capacity here, which redraws through SetCapacity;
        /// the getter always returns 0.
        /// </summary>
        private int Capacity
        {
            get { return 0; }
            set { SetCapacity(value); }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => Capacity, vm => vm.Capacity);
        }

        protected override void SetAmount(int value)
        {
            // Both the amount and the capacity paths redraw from the newest pair, e.g. 30 of 120
            // gives "30/120" and a slider value of 0.25.
            UpdateView(value, ViewModel.Capacity);
        }

        private void SetCapacity(int value)
        {
            UpdateView(ViewModel.Amount, value);
        }

        private void UpdateView(int amount, int capacity)
        {
            SetAmountText(string.Format(_amountFormat, amount, capacity));
            _slider.value = (float)amount / capacity;
        }
    }
}
