// Stand-in of the Unity engine: the UI graphics (Graphic, Text, Image, RawImage, VertexHelper) as plain holders of what is set on them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>There is no canvas to render: nothing waits for a rebuild.</summary>
	public class CanvasUpdateRegistry
	{
		/// <summary>
		/// Does nothing here, while Unity queues the element for a graphic rebuild.
		/// </summary>
		public static void RegisterCanvasElementForGraphicRebuild(Graphic element)
		{
		}

		public static bool IsRebuildingGraphics()
		{
			return false;
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] private Material m_Material;
		[SerializeField] private Color m_Color = Color.white;
		private readonly List<UnityAction> _layoutCallbacks = new List<UnityAction>();

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		public Canvas canvas
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var c = Runtime.FindComponent(t.gameObject, typeof(Canvas)) as Canvas;
					if (c != null)
						return c;
				}
				return null;
			}
		}

		public virtual void SetAllDirty()
		{
			SetLayoutDirty();
		}

		public virtual void SetLayoutDirty()
		{
			foreach (var callback in _layoutCallbacks.ToArray())
				callback();
		}

		public virtual void SetVerticesDirty()
		{
		}

		public void RegisterDirtyLayoutCallback(UnityAction action)
		{
			_layoutCallbacks.Add(action);
		}

		public void UnregisterDirtyLayoutCallback(UnityAction action)
		{
			_layoutCallbacks.Remove(action);
		}

		public virtual void GraphicUpdateComplete()
		{
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			// Only clears the helper, whereas Unity's base Graphic fills a quad covering the rect
			// in the graphic's color.
			vh.Clear();
		}

		public virtual void SetNativeSize()
		{
		}

		public Vector2 PixelAdjustPoint(Vector2 point)
		{
			// Always rounds here, while Unity returns the point unchanged unless the canvas is
			// pixel perfect and not in world space.
			return new Vector2(Mathf.Round(point.x), Mathf.Round(point.y));
		}

		protected override void OnRectTransformDimensionsChange()
		{
			SetLayoutDirty();
		}
	}

	public class VertexHelper : IDisposable
	{
		private readonly List<UIVertex> _verts = new List<UIVertex>();

		public void Clear()
		{
			_verts.Clear();
		}

		public void AddUIVertexQuad(UIVertex[] verts)
		{
			for (var i = 0; i < 4; i++)
				_verts.Add(verts[i]);
		}

		public void Dispose()
		{
			Clear();
		}
	}

	public interface ILayoutElement
	{
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
	}

	/// <summary>Keeps its text and settings; line breaks and sizes come from the plain TextGenerator metric.</summary>
	public class Text : Graphic, ILayoutElement
	{
		[SerializeField] private string m_Text = "";
		[SerializeField] private Font m_Font;
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] private bool m_RichText = true;
		[SerializeField] private int m_MaxSize = 40;
		[SerializeField] private float m_LineSpacing = 1f;
		protected bool m_DisableFontTextureRebuiltCallback;
		private TextGenerator _generator;
		private TextGenerator _layoutGenerator;

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value)
					return;
				m_Text = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetAllDirty(); } }
		/// <summary>
		/// Unlike the other setters here and unlike Unity, changing alignment makes no dirty calls,
		/// so the layout callbacks do not run.
		/// </summary>
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; SetAllDirty(); } }
		public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; SetAllDirty(); } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; SetAllDirty(); } }
		/// <summary>
		/// Fixed at 1 here, while Unity derives it from the canvas scale factor and the font.
		/// </summary>
		public float pixelsPerUnit { get { return 1f; } }

		public TextGenerator cachedTextGenerator
		{
			get { return _generator ?? (_generator = new TextGenerator()); }
		}

		public TextGenerator cachedTextGeneratorForLayout
		{
			get { return _layoutGenerator ?? (_layoutGenerator = new TextGenerator()); }
		}

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			// Ignores extents and leaves out supportRichText, both of which Unity puts into the
			// settings.
			return new TextGenerationSettings
			{
				font = m_Font,
				color = color,
				fontSize = m_FontSize,
				lineSpacing = m_LineSpacing,
				scaleFactor = 1f,
				textAnchor = m_Alignment,
				resizeTextMaxSize = m_MaxSize,
				pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f)
			};
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			// Only clears the helper and runs the generator, while Unity also adds the generated
			// glyph vertices to toFill.
			toFill.Clear();
			var size = rectTransform != null ? rectTransform.rect.size : Vector2.zero;
			cachedTextGenerator.PopulateWithErrors(text, GetGenerationSettings(size), gameObject);
		}

		public virtual float minWidth { get { return 0f; } }
		public virtual float preferredWidth { get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)); } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float preferredHeight { get { return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(Vector2.zero)); } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Filled = 3
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type;
		[SerializeField] private bool m_PreserveAspect;
		[SerializeField] private float m_FillAmount = 1f;
		private Sprite _overrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return _overrideSprite != null ? _overrideSprite : m_Sprite; } set { _overrideSprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		/// <summary>Sizes the rect to the sprite's pixel size.</summary>
		public override void SetNativeSize()
		{
			var s = overrideSprite;
			if (s == null || rectTransform == null)
				return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : Graphic
	{
		[SerializeField] private Texture m_Texture;
		[SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
	}
}
