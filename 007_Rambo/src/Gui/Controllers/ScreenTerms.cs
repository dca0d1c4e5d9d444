/*
 * Shows a long terms text as a stack of Text elements under a vertical layout. The text is cut at
 * line breaks into chunks of limited length, so that no single Text element grows too large to
 * render. Init clears the old chunks, creates one element per chunk from a template, sizes each
 * one, and then rebuilds the layout at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rambo.Extension;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Terms/ScreenTerms")]
	public class ScreenTerms : GuiController
	{
		private const int VertexLimitation = 65000;

		[SerializeField] private VerticalLayoutGroup _layout;
		[SerializeField] private Text _template;

		public void Init(string terms)
		{
			_layout.transform.RemoveAllChildren();
			// Each chunk becomes its own copy of the template, and its TextSizeFitter is forced to
			// update straight away so its height is known before the layout rebuild.
			var splitedText = SplitText(terms, 8125); //8185-notMore than 65000 vertex, but for poor quality screen 8125-to be sure)
			foreach (var text in splitedText)
			{
				var item = _template.gameObject.InstantiateInParent<Text>(_layout.transform);
				item.text = text.ToString();
				var sizeFitter = item.GetComponent<TextSizeFitter>();
				sizeFitter.ForceUpdate();
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(_layout.RectTransform());//to prevent half-size blinking
		}

		private List<StringBuilder> SplitText(string text, int charLimitation) //Problems with too long text for static texts than more than 65000 vertex(8185 characters factically)
		{
			var splitedText = new List<StringBuilder>();
			// Lines are never split, so a single line longer than the limit still ends up whole in
			// a chunk of its own.
			var lines = text.Split('\n');
			var bufferText = new StringBuilder();
			var vertexCount = 0;
			foreach (var line in lines)//Divide text semantically(line)
			{
				var lineLength = line.Length;
				// Example with limit 8125 and lines of 5000 and 4000 characters: the first fits
				// (count 5000), and the second would reach 9000, so the buffer is flushed and the
				// line starts a new chunk. Newline characters are not counted.
				if (vertexCount + lineLength > charLimitation)
				{
					splitedText.Add(bufferText);
					bufferText = new StringBuilder();
					vertexCount = 0;
				}

				if (bufferText.Length > 0)
				{
					bufferText.Append('\n' + line);
				}
				else
				{
					bufferText.Append(line);
				}

				vertexCount += lineLength;
			}

			// The last buffer is always added, so empty input yields one empty chunk.
			splitedText.Add(bufferText);
			return splitedText;
		}

		public void OnDoneButtonClick()
		{
			Close();
		}
	}
}
