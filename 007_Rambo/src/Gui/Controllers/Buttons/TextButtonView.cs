/*
 * Button view that shows its view model's localized Text. The property only writes to the Text
 * component; its getter returns a default.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Buttons
{
    [Resource("Gui/TextButtonView")]
    public class TextButtonView : ButtonView<TextButtonViewModel>
    {
        [SerializeField] private Text _text;

        private LocalizedString Text { get { return default(LocalizedString); } set { _text.text = value; } }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Text, vm => vm.Text);
        }
    }
}
