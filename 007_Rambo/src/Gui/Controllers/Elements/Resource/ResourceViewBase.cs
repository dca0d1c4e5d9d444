/*
 * Generic view that binds a view model's IconName and Amount to private properties. Their setters
 * load the icon and write the formatted amount text.
 */
using Elravan.Common;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Resource
{
    public abstract class ResourceViewBase<T> : GuiView<T> where T : class, IResourceData, IViewModel
    {
        [SerializeField]
        private Text _amountText;

        [SerializeField]
        private Icon _icon;

        /// <summary>
        /// The getter returns a constant; only assignments from the binding matter, and they go to
        /// the overridable SetAmount.
        /// </summary>
        private int Amount
        {
            get { return 0; }
            set { SetAmount(value); }
        }

        private string IconName
        {
            get { return null; }
            set { TrySetIcon(value); }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => IconName, vm => vm.IconName);
            this.Bind(() => Amount, vm => vm.Amount);
        }

        protected virtual void SetAmount(int value)
        {
            // SplitNumber receives the amount widened to long.
            SetAmountText(((long)value).SplitNumber());
        }

        protected void SetAmountText(string text)
        {
            _amountText.text = text;
        }

        private void TrySetIcon(string iconName)
        {
            // A null or empty icon name keeps the current icon instead of loading a new one.
            if (string.IsNullOrEmpty(iconName))
            {
                return;
            }
            _icon.Load(iconName);
        }
    }
}
