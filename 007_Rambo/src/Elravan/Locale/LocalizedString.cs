namespace Elravan.Locale
{
    /// <summary>
    /// Text that is already in the player's language (a translated key, or text marked as such),
    /// as opposed to a key. It converts to and from string.
    /// </summary>
    public class LocalizedString
    {
        public static readonly LocalizedString Empty = new LocalizedString(string.Empty);

        private readonly string _text;

        public LocalizedString(string text)
        {
            _text = text;
        }

        public static bool IsNullOrEmpty(LocalizedString text)
        {
            return text == null || string.IsNullOrEmpty(text._text);
        }

        public LocalizedString ToUpper()
        {
            return new LocalizedString(_text == null ? null : _text.ToUpper());
        }

        public LocalizedString ToUpperInvariant()
        {
            return new LocalizedString(_text == null ? null : _text.ToUpperInvariant());
        }

        public LocalizedString ToLower()
        {
            return new LocalizedString(_text == null ? null : _text.ToLower());
        }

        public LocalizedString ToLowerInvariant()
        {
            return new LocalizedString(_text == null ? null : _text.ToLowerInvariant());
        }

        public LocalizedString Trim()
        {
            return new LocalizedString(_text == null ? null : _text.Trim());
        }

        /// <summary>
        /// This text, or the default when this one is empty.
        /// </summary>
        public LocalizedString OrDefault(LocalizedString defaultText)
        {
            return string.IsNullOrEmpty(_text) ? defaultText : this;
        }

        public override string ToString()
        {
            return _text;
        }

        public static implicit operator string(LocalizedString text)
        {
            return text == null ? null : text._text;
        }

        public static implicit operator LocalizedString(string text)
        {
            return text == null ? null : new LocalizedString(text);
        }
    }
}
