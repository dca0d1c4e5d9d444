// Stand-in of the Unity engine: text layout helpers (TextAnchor, TextGenerator, UIVertex, UILineInfo) with a plain metric: each character is half the font size wide, each line one font size high.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector2 uv0;
		public Vector2 uv1;

		public static UIVertex simpleVert
		{
			get { return new UIVertex { normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f), color = new Color32(255, 255, 255, 255) }; }
		}
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
		public float topY;
		public float leading;
	}

	public struct TextGenerationSettings
	{
		public Font font;
		public Color color;
		public int fontSize;
		public float lineSpacing;
		public bool richText;
		public float scaleFactor;
		public FontStyle fontStyle;
		public TextAnchor textAnchor;
		public bool alignByGeometry;
		public bool resizeTextForBestFit;
		public int resizeTextMinSize;
		public int resizeTextMaxSize;
		public bool updateBounds;
		public VerticalWrapMode verticalOverflow;
		public HorizontalWrapMode horizontalOverflow;
		public Vector2 generationExtents;
		public Vector2 pivot;
		public bool generateOutOfBounds;
	}

	public sealed class TextGenerator
	{
		private readonly List<UILineInfo> _lines = new List<UILineInfo>();
		private readonly List<UIVertex> _verts = new List<UIVertex>();

		public IList<UILineInfo> lines { get { return _lines; } }
		public IList<UIVertex> verts { get { return _verts; } }
		public int lineCount { get { return _lines.Count; } }
		public int vertexCount { get { return _verts.Count; } }
		public int characterCount { get; private set; }
		public int characterCountVisible { get { return characterCount; } }
		public int fontSizeUsedForBestFit { get; private set; }
		public Rect rectExtents { get; private set; }

		public UILineInfo[] GetLinesArray()
		{
			return _lines.ToArray();
		}

		public void Invalidate()
		{
			_lines.Clear();
			_verts.Clear();
			characterCount = 0;
		}

		public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
		{
			return Populate(str, settings);
		}

		/// <summary>Breaks the text into lines at line feeds; no glyph geometry is made.</summary>
		public bool Populate(string str, TextGenerationSettings settings)
		{
			Invalidate();
			str = str ?? "";
			var size = Math.Max(1, settings.fontSize);
			fontSizeUsedForBestFit = settings.resizeTextForBestFit ? Math.Max(settings.resizeTextMinSize, Math.Min(size, settings.resizeTextMaxSize)) : size;
			var start = 0;
			var y = 0f;
			while (true)
			{
				_lines.Add(new UILineInfo { startCharIdx = start, height = size, topY = y });
				y -= size;
				var next = str.IndexOf('\n', start);
				if (next < 0)
					break;
				start = next + 1;
			}
			characterCount = str.Length;
			rectExtents = new Rect(0f, y, GetPreferredWidth(str, settings), -y);
			return true;
		}

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			var longest = 0;
			foreach (var line in (str ?? "").Split('\n'))
				longest = Math.Max(longest, line.Length);
			return longest * Math.Max(1, settings.fontSize) * 0.5f;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			return (str ?? "").Split('\n').Length * Math.Max(1, settings.fontSize) * (settings.lineSpacing <= 0f ? 1f : settings.lineSpacing);
		}
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	/// <summary>Immediate-mode GUI; OnGUI is not called on a headless player, and no button is ever pressed.</summary>
	public class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}
}
