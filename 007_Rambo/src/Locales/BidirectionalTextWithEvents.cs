/*
 * Renders text that may contain <abc href=name>label</abc> links. The markup is stripped, each
 * label's character range is recorded under its link name, and a child object with a transparent
 * Image and a TextEventButton is made or reactivated for each name. Setting text and Awake both
 * run SplitLinks and then ValidateChildButtons. When the mesh is rebuilt, OnPopulateMesh turns the
 * ranges in processedTextCharsIdForClass into rectangles in areaForClass, splitting labels that
 * wrap across lines. TryRevertLinesOrder reverses line order and remaps those ranges to match the
 * reordered text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rambo.Gui.Canvases;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Locales
{
	public class BidirectionalTextWithEvents : BidirectionalText
	{
		/// <summary>
		/// Raw text with link markup, shown in the inspector as a 3-to-10-line text area; the
		/// displayed base text is the parsed version.
		/// </summary>
		[TextArea(3, 10)]
		public string _nonParsedStr;

		private string[] splittedStr;

		/// <summary>
		/// Regex.Split keeps capture groups, so each link yields three items after the plain text
		/// before it: the href value, the label and the literal closing tag. Singleline lets a
		/// label span newlines.
		/// </summary>
		static private readonly System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex(@"<abc href=([^>\n\s]+)>(.*?)(</abc>)", System.Text.RegularExpressions.RegexOptions.Singleline);
		/// <summary>
		/// Reused buffer for the parsed text; it is emptied at the start of every parse.
		/// </summary>
		private StringBuilder sb = new StringBuilder();

		/// <summary>
		/// Per link name, one set of rectangles per occurrence, scaled by the canvas scale
		/// reference and refilled in OnPopulateMesh.
		/// </summary>
		public Dictionary<string, List<HashSet<Rect>>> areaForClass = new Dictionary<string, List<HashSet<Rect>>>();
		/// <summary>
		/// Per link name, one inclusive [first, last] character range per occurrence in the parsed
		/// text, before any line reordering.
		/// </summary>
		public Dictionary<string, List<int[]>> charsIdForClass = new Dictionary<string, List<int[]>>();
		/// <summary>
		/// The same ranges as separate arrays, rewritten by TryRevertLinesOrder to positions in the
		/// reordered text; OnPopulateMesh reads these.
		/// </summary>
		public Dictionary<string, List<int[]>> processedTextCharsIdForClass = new Dictionary<string, List<int[]>>();

		/// <summary>
		/// Hides the base property so that assignments go through link parsing; reading returns the
		/// parsed text without markup.
		/// </summary>
		public new string text
		{
			get { return base.text; }
			set
			{
				// Null or empty input clears the parsed text, the raw text and all link data,
				// unless the text is already empty, in which case nothing is marked dirty.
				if (string.IsNullOrEmpty (value))
				{
					if (string.IsNullOrEmpty (text))
						return;
					base.text = string.Empty;
					_nonParsedStr = string.Empty;
					charsIdForClass.Clear ();
					processedTextCharsIdForClass.Clear ();
					areaForClass.Clear ();
					SetVerticesDirty ();
				}
				else if (base.text != value)
				{
					_nonParsedStr = value;
					base.text = SplitLinks (_nonParsedStr);
					ValidateChildButtons ();
					SetAllDirty ();
				}
			}
		}

		protected override void Awake()
		{
			// Parses the serialized raw text before the base Awake runs. Regex.Split throws on
			// null, so _nonParsedStr must not be null here.
			base.text = SplitLinks (_nonParsedStr);
			ValidateChildButtons ();
			base.Awake ();
		}

		/// <summary>
		/// Builds the displayed string without markup and records each label's range. Example: "Hi
		/// &lt;abc href=x&gt;ab&lt;/abc&gt;" splits into "Hi ", "x", "ab", "&lt;/abc&gt;", "". "Hi
		/// " is appended (length 3). "x" sees the closing tag two places ahead and records [3, 4].
		/// "ab" is then appended, and the tag and the empty string are dropped, giving "Hi ab".
		/// </summary>
		private string SplitLinks(string strToParse)
		{
			splittedStr = _regex.Split(strToParse);
			var id = 0;
			sb.Length = 0;
			sb.EnsureCapacity (strToParse.Length);
			charsIdForClass.Clear();
			processedTextCharsIdForClass.Clear();
			foreach (var s in splittedStr)
			{
				// An item two places before a closing tag is an href value: it is recorded but not
				// appended, and its label is appended on the next pass.
				if (id + 2 < splittedStr.Length && splittedStr[id + 2] == "</abc>")
				{
					var charsId = new[] {sb.Length, sb.Length + splittedStr[id + 1].Length - 1};
					var processedCharsId = new int[2];
					// A separate copy, so remapping the processed range leaves the original range
					// intact.
					charsId.CopyTo(processedCharsId, 0);
					if (charsIdForClass.ContainsKey(s))
					{
						charsIdForClass[s].Add(charsId);
						processedTextCharsIdForClass[s].Add(processedCharsId);
					}
					else
					{
						charsIdForClass.Add(s, new List<int[]> {charsId});
						processedTextCharsIdForClass.Add(s, new List<int[]> {processedCharsId} );

						
						// One child object per distinct link name; a repeated name only adds
						// another range to its lists.
						var childTrans = transform.Find(s);
						if (childTrans != null)
						{
							childTrans.gameObject.SetActive(true);
						}
						else
						{
						var go = new GameObject(s);
						go.AddComponent<Image>().color = new Color(0, 0, 0, 0);
						go.AddComponent<TextEventButton>().targetText = this;
						go.transform.SetParent(transform, false);
						}
					}
				}
				else
				{
					if (s != "</abc>" && s != string.Empty)
					{
						sb.Append(s);
					}
				}
				id++;
			}
			return sb.ToString();
		}

		private void ValidateChildButtons()
		{
			// Calls WrapperForValidation on every TextEventButton that GetComponentsInChildren
			// returns, including any that SplitLinks has just created.
			var buttons = GetComponentsInChildren<TextEventButton>();
			foreach (var t in buttons)
			{
				t.WrapperForValidation();
			}
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh(vh);
			var scaleRef = StaticCanvas.Instance.ScaleReference;
			// The larger of the two scale-reference axes is applied uniformly to every rectangle.
			var scaleFactor = Mathf.Max(scaleRef.x, scaleRef.y);
			if (charsIdForClass.Count == 0)
			{
				return;
			}
			var textGenerator = cachedTextGenerator ?? cachedTextGeneratorForLayout;
			var pb = 16;
			foreach (var pair in processedTextCharsIdForClass)
			{

				if (areaForClass.ContainsKey(pair.Key))
				{
					areaForClass[pair.Key].Clear();
				}
				else
				{
					areaForClass.Add(pair.Key, new List<HashSet<Rect>>());
				}
				var charsSeparationId = 0;
				foreach (var charsId in pair.Value)
				{
					// Each occurrence gets its own set, indexed by charsSeparationId in the same
					// order as the ranges.
					areaForClass[pair.Key].Add(new HashSet<Rect>());
					var goToNewLine = false;
					// Finds the line that holds the first character and marks the occurrence as
					// wrapped if the next line starts before its last character. The loop stops
					// before the last line, so a label that starts on the last line is treated as
					// unwrapped.
					for (var line = 0; line < textGenerator.lineCount - 1; line++)
					{
						if (textGenerator.lines[line].startCharIdx <= charsId[0] &&
						    textGenerator.lines[line + 1].startCharIdx > charsId[0])
						{
							if (textGenerator.lines[line + 1].startCharIdx < charsId[1])
							{
								goToNewLine = true;
								break;
							}
						}
					}

					if (goToNewLine)
					{
						// Collects one rectangle per line the label touches: from its start to the
						// end of its first line, every whole middle line, and from the line start
						// to its last character, after which the loop breaks.
						for (var line = 0; line < textGenerator.lineCount - 1; line++)
						{
							// если начало слова на этой строчке
							if (charsId[0] > textGenerator.lines[line].startCharIdx &&
							    charsId[0] < textGenerator.lines[line + 1].startCharIdx)
							{
								areaForClass[pair.Key][charsSeparationId].Add( CalculateRect(
									textGenerator.verts,
									charsId[0],
									textGenerator.lines[line + 1].startCharIdx - 1,
									pb,
									scaleFactor));
							}
							// если конец слова на этой строчке
							else if (charsId[1] > textGenerator.lines[line].startCharIdx &&
							    charsId[1] < textGenerator.lines[line + 1].startCharIdx)
							{
								areaForClass[pair.Key][charsSeparationId].Add( CalculateRect(
									textGenerator.verts,
									textGenerator.lines[line].startCharIdx,
									charsId[1],
									pb,
									scaleFactor));
								break;
							}
							// если есть хвост слова на этой строчке
							else if (charsId[0] < textGenerator.lines[line + 1].startCharIdx)
							{
								areaForClass[pair.Key][charsSeparationId].Add( CalculateRect(
									textGenerator.verts,
									textGenerator.lines[line].startCharIdx,
									textGenerator.lines[line + 1].startCharIdx - 1,
									pb,
									scaleFactor));
							}	
							// если есть вторая часть слова на последней строчке
							if (line == textGenerator.lineCount-2)
							{
								// Reached when no earlier line held the last character, so the
								// label ends on the final line. If the last character's quad lies
								// past the vertex count, vertices near the end of the buffer are
								// used instead.
								if (charsId[1]*4 + 3 > textGenerator.vertexCount - 1)
								{
									areaForClass[pair.Key][charsSeparationId].Add(new Rect( textGenerator.verts[textGenerator.lines[line+1].startCharIdx*4].position.x * scaleFactor,
										textGenerator.verts[textGenerator.vertexCount - 5].position.y * scaleFactor,
										(textGenerator.verts[textGenerator.vertexCount - 3].position.x - textGenerator.verts[textGenerator.lines[line+1].startCharIdx*4].position.x) * scaleFactor,
										textGenerator.lines[line+1].height * scaleFactor));
								}
								else
								{
									areaForClass[pair.Key][charsSeparationId].Add(new Rect(textGenerator.verts[textGenerator.lines[line+1].startCharIdx*4].position.x * scaleFactor,
										textGenerator.verts[charsId[1]*4+3].position.y * scaleFactor,
										(textGenerator.verts[charsId[1]*4+1].position.x - textGenerator.verts[textGenerator.lines[line+1].startCharIdx*4].position.x) * scaleFactor,
										textGenerator.lines[line+1].height * scaleFactor));
								}

							}
						}	
					}
					else
					{
						// An unwrapped label gets one bounding rectangle from its first to its
						// last character.
						areaForClass[pair.Key][charsSeparationId].Add(CalculateRect(
							textGenerator.verts, 
							charsId[0], 
							charsId[1],
							pb,
							scaleFactor));
					}

					charsSeparationId++;
				}
			}
		}

		/// <summary>
		/// Returns the bounding box of the quads of the start and end characters (four vertices
		/// each, beginning at index char*4), multiplied by scaleFactor. Example: a start quad
		/// spanning x 10 to 20 and an end quad spanning x 40 to 50 give x 10 and width 40 before
		/// scaling. Characters in between are not read.
		/// </summary>
		private Rect CalculateRect (IList<UIVertex> verts, int start, int end, float preferdHeight, float scaleFactor)
		{
			var xs = new[]
			{
				verts[start * 4].position.x,
				verts[start * 4 + 1].position.x,
				verts[start * 4 + 2].position.x,
				verts[start * 4 + 3].position.x,
				verts[end * 4].position.x,
				verts[end * 4 + 1].position.x,
				verts[end * 4 + 2].position.x,
				verts[end * 4 + 3].position.x
			};


			var ys = new[]
			{
				verts[start * 4].position.y,
				verts[start * 4 + 1].position.y,
				verts[start * 4 + 2].position.y,
				verts[start * 4 + 3].position.y,
				verts[end * 4].position.y,
				verts[end * 4 + 1].position.y,
				verts[end * 4 + 2].position.y,
				verts[end * 4 + 3].position.y
			};
			
			var minX = Mathf.Min(xs);
			var maxX = Mathf.Max(xs);
			var minY = Mathf.Min(ys);
			var maxY = Mathf.Max(ys);
			
			return new Rect((minX) * scaleFactor, (minY) * scaleFactor, (maxX - minX) * scaleFactor, (maxY - minY) * scaleFactor);
		}

		/// <summary>
		/// Replaces the eight characters that begin nine before the occurrence's recorded start in
		/// OriginalText with colorInHex. It then sets base.text directly, so no link parsing runs.
		/// Example: a start of 20 removes indices 11 to 18. An unknown link name or id throws.
		/// </summary>
		public void ChangeTextColor(string linkName, int id, string colorInHex)
		{
			const int colorTagSize = 8; //#rrggbb
			var destColorTagId = charsIdForClass[linkName][id][0] - 9;
			var origText = OriginalText;
			origText = origText.Remove(destColorTagId, colorTagSize);
			origText = origText.Insert(destColorTagId, colorInHex);
			base.text = origText;
		}


		/// <summary>
		/// Lays out the text. For two or more lines, it rebuilds the text with the lines in reverse
		/// order, each trimmed and joined by newlines, and passes the result to FixTags. A single
		/// line is returned unchanged with needFix false; zero lines are returned unchanged with
		/// needFix equal to _needFix.
		/// </summary>
		protected override string TryRevertLinesOrder(string text, out bool needFix)
		{
			needFix = _needFix;

			cachedTextGenerator.Invalidate();
			cachedTextGenerator.PopulateWithErrors(text, GetGenerationSettings(rectTransform.rect.size), gameObject);

			if (cachedTextGenerator.lines.Count == 0)
				return text;

			if (cachedTextGenerator.lines.Count == 1)
			{
				needFix = false;
				return text;
			}

			var strBuilder = new StringBuilder();
			var lastIndex = text.Length;

			for (var lineIndex = cachedTextGenerator.lines.Count - 1; lineIndex >= 0; --lineIndex)
			{
				var nextStrIndex = cachedTextGenerator.lines[lineIndex].startCharIdx;

				strBuilder.Append(text.Substring(nextStrIndex, lastIndex - nextStrIndex).Trim());

				foreach (var pair in charsIdForClass)
				{
					var idsFromPair = pair.Value;
					for (var idId = 0; idId < idsFromPair.Count; idId++)
					{
						var id = idsFromPair[idId];
						for (var ide = 0; ide < id.Length; ide++)
						{
							var orgCharId = id[ide];
							// Each original link index inside the current line [nextStrIndex,
							// lastIndex) keeps its distance from the line's end, measured back
							// from the builder's current length, plus 2.
							if (orgCharId >= nextStrIndex && orgCharId < lastIndex)
							{
								var itemGap = lastIndex - orgCharId;
								processedTextCharsIdForClass[pair.Key][idId][ide] = strBuilder.Length - itemGap+2;
							}						
						}
					}
				}


				if (lineIndex > 0)
					strBuilder.AppendLine();

				lastIndex = nextStrIndex;
			}
			foreach (var pair in processedTextCharsIdForClass)
			{
				foreach (var arr in pair.Value)
				{
					// A wrapped label has its first character on an earlier line, which is
					// appended later, so its two indices can come out swapped; sorting restores
					// the [first, last] order.
					Array.Sort(arr);
				}
			}         
			
			needFix = false;
			return FixTags(strBuilder.ToString());
		}
	}
}
