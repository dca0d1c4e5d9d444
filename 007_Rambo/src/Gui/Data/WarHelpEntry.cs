/*
 * Splits a help text into hint bodies and the heading elements between them, using one pattern for
 * both operations.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Rambo.Gui.Data
{
    sealed class WarHelpEntry
    {
        /// <summary>
        /// Matches a whole heading element such as &lt;h1&gt;Entry&lt;/h1&gt; whose content
        /// contains no '&lt;'. The digits in the opening and closing tags are not required to
        /// match.
        /// </summary>
        private const string SubtitlePattern = @"<h[0-9]*>[^<]*<\/h[0-9]*>";
        public WarHelpEntry(string hints)
        {
            // Empty pieces, such as those before a leading heading or between two adjacent
            // headings, are dropped. Because of this, Hints and Subtitles do not line up by index:
            // "<h1>A</h1>text" gives one hint, "text", and one subtitle match.
            Hints = Regex.Split(hints, SubtitlePattern)
                .Where(h => !string.IsNullOrEmpty(h))
                .ToArray();
            Subtitles = Regex.Matches(hints, SubtitlePattern);
        }

        //Подсказки
        //Пример задания:
        // <h1>Вход</h1><h3>Выглядывание из предбанника</h3><h3>...И не только</h3><h1>Предбанник</h1><h3>Караул у</h3><h3>...и алкать</h3>
        public string[] Hints { get; private set; }
        public Sprite Sprite { get; private set; }

        //Названия разделов
        public MatchCollection Subtitles { get; private set; }
    }
}
