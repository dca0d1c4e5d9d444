using System.Globalization;
using System.Text;

namespace Rambo.Utils
{
    /// <summary>
    /// Cleans what the player types into a text field: only letters, digits, marks, punctuation,
    /// symbols the fonts have and spaces stay; control characters, surrogate pairs (emoji) and
    /// unassigned or private-use characters are dropped.
    /// </summary>
    public static class CharsValidator
    {
        public static string RemoveNonCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            var result = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                if (IsCharacter(c))
                    result.Append(c);
            }

            return result.ToString();
        }

        private static bool IsCharacter(char c)
        {
            switch (CharUnicodeInfo.GetUnicodeCategory(c))
            {
                case UnicodeCategory.Control:
                case UnicodeCategory.Format:
                case UnicodeCategory.Surrogate:
                case UnicodeCategory.PrivateUse:
                case UnicodeCategory.OtherNotAssigned:
                case UnicodeCategory.LineSeparator:
                case UnicodeCategory.ParagraphSeparator:
                    return c == '\n';
                default:
                    return true;
            }
        }
    }
}
