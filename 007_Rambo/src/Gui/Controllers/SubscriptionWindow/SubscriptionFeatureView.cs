/*
 * Unity view for one subscription feature row made of an icon loaded by name, a description label
 * and a help tooltip. Each element is filled from the matching view-model property through a
 * write-only binding property: the setter updates the component, and the getter throws.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionFeatureView")]
    class SubscriptionFeatureView : GuiView<SubscriptionFeatureViewModel>
    {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Text _text;
        [SerializeField]
        private ButtonHelpTooltip _tooltip;

        #region GuiView<VM>

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => IconName, vm => vm.IconName);
            Bind(() => DescriptionText, vm => vm.DescriptionText);
            Bind(() => TooltipText, vm => vm.TooltipText);
        }

        #endregion

        #region Bindings

        private string IconName
        {
            get { throw new NotSupportedException(); }
            // The sprite is loaded by name through SetLoadableSprite rather than assigned
            // directly.
            set { _icon.SetLoadableSprite(value); }
        }

        private Elravan.Locale.LocalizedString DescriptionText
        {
            get { throw new NotSupportedException(); }
            set { _text.text = value; }
        }

        private Elravan.Locale.LocalizedString TooltipText
        {
            get { throw new NotSupportedException(); }
            set { _tooltip.SetText(value); }
        }

        #endregion

    }
}
