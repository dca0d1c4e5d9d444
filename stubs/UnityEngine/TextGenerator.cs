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

	public struct UIVertex
	{
		public Vector3 position;
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
	}

	public struct TextGenerationSettings
	{
		public Font font;
		public Color color;
		public int fontSize;
		public float lineSpacing;
		public float scaleFactor;
		public TextAnchor textAnchor;
		public bool resizeTextForBestFit;
		public int resizeTextMinSize;
		public int resizeTextMaxSize;
		public Vector2 pivot;
	}

	public sealed class TextGenerator
	{
		private readonly List<UILineInfo> _lines = new List<UILineInfo>();
		private readonly List<UIVertex> _verts = new List<UIVertex>();

		public IList<UILineInfo> lines { get { return _lines; } }
		public IList<UIVertex> verts { get { return _verts; } }
		public int lineCount { get { return _lines.Count; } }
		public int vertexCount { get { return _verts.Count; } }
		public int fontSizeUsedForBestFit { get; private set; }

		public UILineInfo[] GetLinesArray()
		{
			return _lines.ToArray();
		}

		public void Invalidate()
		{
			_lines.Clear();
			_verts.Clear();
		}

		/// <summary>Breaks the text into lines at line feeds; no glyph geometry is made.</summary>
		public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
		{
			Invalidate();
			str = str ?? "";
			var size = Math.Max(1, settings.fontSize);
			fontSizeUsedForBestFit = settings.resizeTextForBestFit ? Math.Max(settings.resizeTextMinSize, Math.Min(size, settings.resizeTextMaxSize)) : size;
			var start = 0;
			while (true)
			{
				_lines.Add(new UILineInfo { startCharIdx = start, height = size });
				var next = str.IndexOf('\n', start);
				if (next < 0)
					break;
				start = next + 1;
			}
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
