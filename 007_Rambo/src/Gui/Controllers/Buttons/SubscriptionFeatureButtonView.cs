/*
 * Drives a button for a subscription-gated feature. Its label and greyed-out look follow the view
 * model, and each click is routed by the feature's state. Both bound properties only write: their
 * getters return defaults and their setters push values into the Text and Image. A click on an
 * inactive feature opens the subscription window, a click on an active feature that can't be used
 * is ignored, and any other click takes the base button path.
 */
using Elravan.Locale;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Buttons
{
    [Resource("Gui/Buttons/SubscriptionFeatureButton")]
    public class SubscriptionFeatureButtonView : ButtonView<SubscriptionFeatureButtonViewModel>
    {
        [SerializeField] private Text _buttonText;
        [SerializeField] private Image _buttonImage;

        private LocalizedString ButtonText { get { return default(LocalizedString); } set { _buttonText.text = value; } }
        private bool CanFeatureBeUsed { get { return default(bool); } set
        {
            // The original text colour is captured on the first set so it can be restored after it
            // has been forced to white.
            if (!_defaultTextColor.HasValue)
            {
                _defaultTextColor = _buttonText.color;
            }

            // The button is greyed out only when the feature is active but not usable. An inactive
            // feature keeps the normal look, since clicking it still opens the subscription
            // window.
            if (!value && ViewModel.IsFeatureActive)
            {
                _buttonImage.gameObject.Desaturate(this);
                _buttonText.color = Color.white;
            }
            else
            {
                _buttonImage.gameObject.Reset(this);

                if (_defaultTextColor.HasValue)
                {
                    _buttonText.color = _defaultTextColor.Value;
                }
            }
        } }

        private Color? _defaultTextColor;

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => CanFeatureBeUsed, vm => vm.CanFeatureBeUsed);
            Bind(() => ButtonText, vm => vm.ButtonText);
        }

        protected override void OnButtonClicked()
        {
            // An inactive feature returns here, so the base click never runs for it.
            if (!ViewModel.IsFeatureActive)
            {
                GuiManager.ShowDialog<SubscriptionWindow.SubscriptionWindowView>();

                return;
            }

            if (!ViewModel.CanFeatureBeUsed)
            {
                return;
            }

            base.OnButtonClicked();
        }
    }
}
