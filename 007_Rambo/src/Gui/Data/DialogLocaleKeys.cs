/*
 * Groups three raw locale keys for a dialog: title, text and object name. None of them is
 * localized here; they are kept as given.
 */
using Elravan.Locale;

namespace Rambo.Gui.Data
{
    public struct DialogLocaleKeys
    {
        public readonly string Title;
        public readonly string Text;
        public readonly string ObjectName;

        public DialogLocaleKeys(string title, string text, string name)
        {
            Title = title;
            Text = text;
            ObjectName = name;
        }
    }
}
