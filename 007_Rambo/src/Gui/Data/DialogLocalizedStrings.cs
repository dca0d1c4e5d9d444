/*
 * Pairs a dialog title and text as LocalizedString values, built from ready strings or from locale
 * keys.
 */
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Gui.Data
{
    public struct DialogLocalizedStrings
    {
        public readonly LocalizedString Title;
        public readonly LocalizedString Text;

        public DialogLocalizedStrings(LocalizedString title, LocalizedString text)
        {
            // A null argument becomes LocalizedString.Empty, so readers never get null fields.
            Title = title ?? LocalizedString.Empty;
            Text = text ?? LocalizedString.Empty;
        }

        public DialogLocalizedStrings(string titleKey, string textKey)
        {
            // A null or empty key is not looked up and maps to LocalizedString.Empty.
            Title = string.IsNullOrEmpty(titleKey) ? LocalizedString.Empty : titleKey.Localize();
            Text = string.IsNullOrEmpty(textKey) ? LocalizedString.Empty : textKey.Localize();
        }
    }
}
