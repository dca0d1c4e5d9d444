/*
 * Wraps the localized text in a format chosen between a right-to-left pattern and a regular one,
 * optionally upper-casing the text first. For example, "[{0}]" with upper-casing turns "Play" into
 * "[PLAY]".
 */
using Rambo.Locales;
using UnityEngine;

namespace Rambo.Gui
{
    public class LocalizeTextFormatted : LocalizeText
    {
        [SerializeField] private bool _toUpper;
        [SerializeField] private string _format = "{0}";
        [SerializeField] private string _rtlFormat = "{0}";

        protected override void Localize(string text)
        {
            base.Localize(string.Format(RtlPatternChooser.GetPattern(_rtlFormat, _format), _toUpper ? text.ToUpperInvariant() : text));
        }
    }
}
