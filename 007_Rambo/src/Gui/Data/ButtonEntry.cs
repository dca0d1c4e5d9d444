/*
 * Describes a button as a localized label, an icon name and a parameterless callback, with one
 * constructor taking a ready label and one taking a locale key.
 */
using System;
using Elravan.Locale;

namespace Rambo.Gui.Data
{
    public struct ButtonEntry
    {
        public readonly LocalizedString Label;
        public readonly string Icon;
        public readonly Action Callback;

        public ButtonEntry(LocalizedString label, string icon, Action callback)
        {
            Label = label;
            Icon = icon;
            Callback = callback;
        }

        /// <summary>
        /// Turns the key into a LocalizedString once, at construction, and then uses the main
        /// constructor.
        /// </summary>
        public ButtonEntry(string labelKey, string icon, Action callback):
            this(labelKey.Localize(), icon, callback)
        {
        }
    }
}
