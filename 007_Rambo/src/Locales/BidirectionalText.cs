using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Elravan.Locale;
using Elravan.Log;
using Rambo;
using Rambo.Extension;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Locales
{
public class BidirectionalText : Text
{
	const string _colorBlockerTokenName = "bidi line order fix";

	/// <summary>
	/// _flipAlignmentFroRtl flips alighnment for highlighted text caption
	/// always , to have animations like scale, translate look correct
	/// </summary>
	[SerializeField]
	private bool _flipAlignmentForRtl;

	const float _lineSpacingMultiplierForRtl = 1.1f;
	protected bool _needFix;

	/// <summary>
	/// Matches a closing tag followed later by the same tag opening again, which line reversal
	/// produces when a tagged span crosses a line break.
	/// </summary>
	const string BrokenTagPattern = @"<\/(color|size|b|abc)>([\w\W]*)<\1(.*?)>";
	private static readonly Regex _brokenTagRegEx = new Regex(BrokenTagPattern);
	
	public bool ReverseLinesOrder = true;

	private readonly UIVertex[] m_TempVerts = new UIVertex[4];

	[Flags]
	private enum Flags
	{
		None = 0,
		LTR = 1 << 0
	}

	private static readonly Regex _flagsRegex = new Regex("<flags=(.*?)>");

	public string OriginalText { get; private set; }

	private bool IsRtl
	{
		get
		{
			// An LTR flag in the text forces left-to-right even for Arabic content.
			return !_localeFlags.HasFlag(Flags.LTR) && _isArabic;
		}
	}

	private float? _textAlpha;

	private Blocker _clearColorBlocker;

	private Blocker ClearColorBlocker
	{
		get
		{
			return _clearColorBlocker ?? (_clearColorBlocker = CreateClearColorBlocker());
		}
	}

	private TextAlignmentFlipper _flipper;

	private bool _isArabic;

	private Flags _localeFlags;

	public string FixedText { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		// some text dbs cause some text components to be initialized before
		// the locale lib, so explicitly checking what's going on here.
		if (Locale.Current != null && Locale.Current.RTL)
		{
			if (lineSpacing < 1f)
			{
				// Only a spacing below 1 is raised, by 10 percent, so 0.9 becomes 0.99.
				lineSpacing *= _lineSpacingMultiplierForRtl;
			}

			if (_flipAlignmentForRtl)
			{
				FlipAlignment(flipped: true);
			}
		}
	}

	private static Flags ExtractFlags(ref string locale)
	{
		var result = Flags.None;
		if (string.IsNullOrEmpty(locale))
		{
			return result;
		}

		var matches = _flagsRegex.Matches(locale);
		// Removes matches from last to first so earlier match indices remain valid after each
		// Remove.
		for (int i = matches.Count - 1; i >= 0; i--)
		{
			var match = matches[i];
			try
			{
				var matchValue = match.Groups[1].Value;
				result |= (Flags)Enum.Parse(typeof(Flags), matchValue);
			}
			catch (Exception ex)
			{
				// A bad flag name is logged and its tag still removed, so it never shows up in the
				// text.
				Tracer.LogException(
					string.Format("Invalid flags tag: {0}", ex.Message),
					TagType.Trash);
			}

			var matchGroup = match.Groups[0];
			locale = locale.Remove(matchGroup.Index, matchGroup.Length);
		}

		return result;
	}

	public override string text
	{
		get
		{
			return base.text;
		}
		set
		{
			value = value ?? string.Empty;
			// Setting the same text again is a no-op, so reordered lines are not recomputed.
			if (value == OriginalText)
			{
				return;
			}

			if (OriginalText == null)
			{
				base.text = string.Empty;
			}

			var oldText = FixedText;

			OriginalText = value;
			var localizedValue = value;
			_localeFlags = ExtractFlags(ref localizedValue);
			_isArabic = localizedValue.IsArabic();
			FixedText = localizedValue;

			// Before the locale is ready, any Arabic text is treated as needing the fix.
			_needFix = (!Locale.IsInited || Locale.Current.IsRtl()) && IsRtl;
			if (_needFix)
			{
				// Shorter text keeps the current base text and just schedules a rebuild, so the
				// reorder pass runs against the existing layout.
				if (NeedRecalculateSize(oldText, FixedText))
				{
					base.text = FixedText;
				}
				else
				{
					CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
				}
			}
			else
			{
				base.text = FixedText;
			}
		}
	}

	public void FlipAlignment(bool flipped)
	{
		if (_flipper == null)
		{
			_flipper = new TextAlignmentFlipper(this);
		}
		_flipper.FlipAlignment(flipped);
	}

	private bool NeedRecalculateSize(string oldText, string newText)
	{
		if (string.IsNullOrEmpty(oldText))
		{
			return true;
		}

		if (string.IsNullOrEmpty(newText))
		{
			return false;
		}

		return newText.Length > oldText.Length;
	}

	private Blocker CreateClearColorBlocker()
	{
		var result = new Blocker(gameObject.name, true);

		result.Blocked += ClearColorInner;
		result.Unblocked += RestoreColorInner;

		return result;
	}

	public IDisposable ClearColor()
	{
		return ClearColorBlocker.Block(_colorBlockerTokenName);
	}

	private void ClearColorInner()
	{
		// Saves only alpha; RestoreColorInner reads the saved value and so needs a prior clear.
		_textAlpha = color.a;
		color = new Color(color.r, color.g, color.b, 0f);
	}

	private void RestoreColorInner()
	{
		var newColor = new Color(color.r, color.g, color.b, _textAlpha.Value);
		color = newColor;
	}

	protected override void OnPopulateMesh(VertexHelper toFill)
	{
		if (font == null)
		{
			return;
		}

		// We don't care if we the font Texture changes while we are doing our Update.
		// The end result of cachedTextGenerator will be valid for this instance.
		// Otherwise we can get issues like Case 619238.
		m_DisableFontTextureRebuiltCallback = true;
		// Shaping is done at mesh time only, so base.text keeps the unshaped string used for line
		// measurement.
		cachedTextGenerator.PopulateWithErrors(IsRtl ? Locale.RtlFixer.Fix(text) : text,
			GetGenerationSettings(rectTransform.rect.size),
			gameObject);

		// Apply the offset to the vertices
		IList<UIVertex> verts = cachedTextGenerator.verts;

		var unitsPerPixel = 1/pixelsPerUnit;
		//Last 4 verts are always a new line...
		int vertCount = verts.Count - 4;

		//First vertex offset

		Vector2 screenPos = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
		Vector2 alignByPixelsPoint = base.PixelAdjustPoint(screenPos) - screenPos;

		toFill.Clear();
		if (alignByPixelsPoint != Vector2.zero)
		{
			for (int i = 0; i < vertCount; ++i)
			{
				// Vertices come in groups of four; each complete group is added as one quad.
				int tempVertsIndex = i & 3;
				m_TempVerts[tempVertsIndex] = verts[i];
				m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
				m_TempVerts[tempVertsIndex].position.x += alignByPixelsPoint.x;
				m_TempVerts[tempVertsIndex].position.y += alignByPixelsPoint.y;
				if (tempVertsIndex == 3)
					toFill.AddUIVertexQuad(m_TempVerts);
			}
		}
		else
		{
			for (int i = 0; i < vertCount; ++i)
			{
				int tempVertsIndex = i & 3;
				m_TempVerts[tempVertsIndex] = verts[i];
				m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
				if (tempVertsIndex == 3)
					toFill.AddUIVertexQuad(m_TempVerts);
			}
		}

		m_DisableFontTextureRebuiltCallback = false;
	}

	/// <summary>
	/// Modified lines separation behavior.
	/// </summary>
	public override void GraphicUpdateComplete()
	{
		base.GraphicUpdateComplete();
		// The reorder pass runs once per text change; TryRevertLinesOrder clears _needFix
		// afterwards.
		if (!ReverseLinesOrder || IsDestroyed() || !_needFix)
		{
			return;
		}

		StopAllCoroutines();
		if (gameObject.activeInHierarchy && CanvasUpdateRegistry.IsRebuildingGraphics())
		{
			// Setting text inside a graphic rebuild is deferred one frame to avoid changing the
			// layout mid-rebuild.
			StartCoroutine(RevertLinesOrderNextFrame());
		}
		else
		{
		RevertLinesOrder();
		}
	}
	private void RevertLinesOrder()
	{
		var result = TryRevertLinesOrder(FixedText, out _needFix);
		base.text = result;
	}

	protected virtual string TryRevertLinesOrder(string text, out bool needFix)
	{
		// If no lines are generated, the flag stays set and the reorder is tried again on the next
		// update.
		needFix = _needFix;

		cachedTextGenerator.Invalidate();

		/*
		 * Populates text with predefined parameters
		 * Important note:
		 * 
		 * invalidate APPLIES to the text genertor is required
		 * otherwise shoud be called once before revertion (before 
		 * setting text and reverting fixes at first time) 
		 * at least. 
		 * 
		 * Othewise text genrator will consider changed text controls side effect
		 * after reverting invocation side effect caused by recursive full text measurement.
		 * 
		 */
		cachedTextGenerator.PopulateWithErrors(text, GetGenerationSettings(rectTransform.rect.size), gameObject);

		if (cachedTextGenerator.lines.Count == 0)
		{
			return text;
		}

		if (cachedTextGenerator.lines.Count == 1)
		{
			needFix = false;// optimised fast route for little amounts of text
			return text;
		}

		var sb = new System.Text.StringBuilder();
		var charLen = text.Length;
		for (int lineIndex = cachedTextGenerator.lines.Count - 1; lineIndex >= 0; lineIndex--)
		{
			var startIndex = cachedTextGenerator.lines[lineIndex].startCharIdx;
			// Each line is taken from its start up to the next line's start, then joined bottom
			// line first.
			sb.Append(text.Substring(startIndex, charLen - startIndex).Trim());
			if (lineIndex > 0)
			{
				sb.AppendLine();
			}
			charLen = startIndex;
		}
		needFix = false;

		// Reordering may place a closing tag ahead of its opening twin; FixTags drops both so the
		// inner text stays.
		return FixTags(sb.ToString());
	}

	protected string FixTags(string input)
	{

		return _brokenTagRegEx.Replace(input, Evaluator);
	}

	//This function is executed when a match is found
	private string Evaluator(Match match)
	{
		return FixTags(match.Groups[2].Value);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		StopAllCoroutines();
	}

	IEnumerator RevertLinesOrderNextFrame()
	{
		yield return null;
		RevertLinesOrder();
	}
}
}
