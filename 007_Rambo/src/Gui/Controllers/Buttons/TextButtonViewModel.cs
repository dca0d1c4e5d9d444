/*
 * Button model that holds a localized label. SetText routes through ChangeProperty, and
 * TextButtonView binds to the Text it updates.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Buttons
{
    public class TextButtonViewModel : ButtonViewModel
    {
        public TextButtonViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public LocalizedString Text { get; private set; }

        public void SetText(LocalizedString text)
        {
            ChangeProperty(() => Text, text);
        }
    }
}
