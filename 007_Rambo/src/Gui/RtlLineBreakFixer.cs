using System.Collections.Generic;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
	/// <summary>
	/// Reverses the visual line order of wrapped single-paragraph Text so wrapped lines appear in
	/// right-to-left order. It removes itself unless the current locale is RTL. After each text
	/// change, it rebuilds the string with explicit breaks. It then hides the Text until the next
	/// Update.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class RtlLineBreakFixer : MonoBehaviour
	{
		private Text _text;
		private string _cachedString;
		private bool _enableNextUpdate;

		private void Awake()
		{
			if (Locale.Current == null ||
			    !Locale.Current.RTL)
			{
				Destroy(this);
				return;
			}

			_text = GetComponent<Text>();
		}

		private void OnRenderObject()
		{
			if (_cachedString == _text.text)
			{
				return;
			}

			// The rewritten string is cached as well, so the component's own change is not
			// processed again.
			_cachedString = _text.text;
			UILineInfo[] lines = _text.cachedTextGenerator.GetLinesArray();
			if (lines.Length <= 1)
			{
				return;
			}

			// Text that already has explicit breaks, including text this component rewrote, is
			// left as is.
			if (_text.text.Contains("\n"))
			{
				return;
			}

			List<string> words = new List<string>();

			for (int i = 0; i < lines.Length; i++)
			{
				UILineInfo line = lines[i];
				// Each line spans from its start to the next line's start, and the last line runs
				// to the end. With starts 0 and 12 in a 20-character text, the spans are [0,12)
				// and [12,20).
				int lineWordsToNextIndex = i == lines.Length - 1 ? _text.text.Length - line.startCharIdx : lines[i + 1].startCharIdx - line.startCharIdx;
				string lineWords = _text.text.Substring(line.startCharIdx, lineWordsToNextIndex);
				words.Add(lineWords);
			}

			// The reversed spans are joined with newlines, so the second wrapped line comes first.
			words.Reverse();
			string finalString = string.Join("\n", words.ToArray());

			_cachedString = finalString;

			_text.text = finalString;

			if (!_text.enabled)
			{
				return;
			}

			// Update re-enables the Text on the next frame.
			_text.enabled = false;
			_enableNextUpdate = true;
		}

		private void Update()
		{
			if (!_enableNextUpdate)
			{
				return;
			}

			_enableNextUpdate = false;
			_text.enabled = true;
		}
	}
}
