/*
 * Renders mixed text in right-to-left order while keeping markup intact. Fix first swaps each
 * closed color, size, b, h or abc tag pair for a Ⓣ marker, after fixing the pair's inner text
 * recursively. It then swaps every remaining run between markers for an Ⓐ marker, with the run's
 * text fixed by ArabicFixer. Finally it reverses the marker string and pops the saved pieces back
 * in. Both stacks are filled in reading order, so the reversed walk meets the last piece first,
 * which is what Pop returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Elravan.Locale;
using StoreArabicSupport;

namespace Rambo.Locales
{
	public class ArabicFixerPro : IRtlTextFixer
	{
		private readonly ArabicFixer _fixer = new ArabicFixer();

		private static readonly string _tagTemplate;
		private static readonly string _arabicTemplate;

		private static readonly Regex _tagRegex;
		private static readonly Regex _arabicRegex;

		static ArabicFixerPro()
		{
			_tagTemplate = @"<(color|size|b|h|abc).*?>(.*?)<\/\1>";
			tagReplacement = 'Ⓣ';
			arabicReplacement = 'Ⓐ';
			// Any text that is not a tag marker forms a single run, so Latin and Arabic text
			// between two tags reach ArabicFixer together.
			_arabicTemplate = string.Format("([^{0}]+)", tagReplacement);

			_tagRegex = new Regex(_tagTemplate);
			_arabicRegex = new Regex(_arabicTemplate);
		}

		public string Fix(string input)
		{
			var tags = FindTaggedStrings(ref input);
			var arabic = FindArabicStrings(ref input);

			// Example: 'x<b>y</b>z' becomes 'ⒶⓉⒶ' with fixed z on top of the arabic stack, so the
			// output is fixed z, then the tag, then fixed x.
			var reversed = input.ToCharArray().Reverse();

			var builder = new StringBuilder();
			foreach (var symbol in reversed)
			{
				builder.Append(GetReplacement(tags, arabic, symbol));
			}

			return builder.ToString();
		}

		private string GetReplacement(
			Stack<string> tags,
			Stack<string> arabic,
			char symbol)
		{
			if (symbol == tagReplacement)
			{
				return tags.Pop();
			}
			if (symbol == arabicReplacement)
			{
				return arabic.Pop();
			}
			return symbol.ToString();
		}

		private Stack<string> FindTaggedStrings(ref string input)
		{
			var result = new Stack<string>();

			var matches = _tagRegex.Matches(input);

			foreach (Match match in matches)
			{
				var content = Fix(match.Groups[2].Value);
				//Need to trim content value otherwise replace all will replace 
				//in first match index 
				var replacement = string.IsNullOrEmpty(match.Groups[2].Value)
					? string.Empty : match.Value.Replace(match.Groups[2].Value, content);

				// A pair with empty content is pushed as an empty string, so it disappears from
				// the output but still answers its marker.
				result.Push(replacement);
			}

			input = _tagRegex.Replace(input, tagReplacement.ToString());

			return result;
		}

		private Stack<string> FindArabicStrings(ref string input)
		{
			var result = new Stack<string>();

			var matches = _arabicRegex.Matches(input);

			foreach (Match match in matches)
			{
				var fixedContent = _fixer.Fix(match.Value);

				result.Push(fixedContent);
			}

			input = _arabicRegex.Replace(input, arabicReplacement.ToString());

			return result;
		}

		private static char tagReplacement = 'Ⓣ';

		private static char arabicReplacement = 'Ⓐ';
	}
}
