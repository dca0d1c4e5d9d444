// Stand-in of the Unity engine: the UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage, VertexHelper) as plain holders of what is set on them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public enum CanvasUpdate
	{
		Prelayout = 0,
		Layout = 1,
		PostLayout = 2,
		PreRender = 3,
		LatePreRender = 4,
		MaxUpdateValue = 5
	}

	public interface ICanvasElement
	{
		Transform transform { get; }
		void Rebuild(CanvasUpdate executing);
		void LayoutComplete();
		void GraphicUpdateComplete();
		bool IsDestroyed();
	}

	/// <summary>Elements are rebuilt at once when registered (there is no canvas to render them).</summary>
	public class CanvasUpdateRegistry
	{
		public static CanvasUpdateRegistry instance { get; } = new CanvasUpdateRegistry();

		public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element) { }
		public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element) { }
		public static bool TryRegisterCanvasElementForGraphicRebuild(ICanvasElement element) { return true; }
		public static void UnRegisterCanvasElementForRebuild(ICanvasElement element) { }
		public static bool IsRebuildingGraphics() { return false; }
		public static bool IsRebuildingLayout() { return false; }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour, ICanvasElement
	{
		[SerializeField] protected Material m_Material;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private bool m_RaycastTarget = true;
		private readonly List<UnityAction> _layoutCallbacks = new List<UnityAction>();
		private readonly List<UnityAction> _verticesCallbacks = new List<UnityAction>();

		public static Material defaultGraphicMaterial { get; } = new Material((Shader)null) { name = "Default UI Material" };

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				if (m_Color == value)
					return;
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public virtual Material defaultMaterial
		{
			get { return defaultGraphicMaterial; }
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set
			{
				m_Material = value;
				SetMaterialDirty();
			}
		}

		public virtual Material materialForRendering
		{
			get { return material; }
		}

		public virtual Texture mainTexture
		{
			get { return null; }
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

		public CanvasRenderer canvasRenderer
		{
			get { return (CanvasRenderer)(Runtime.FindComponent(gameObject, typeof(CanvasRenderer)) ?? gameObject.AddComponent<CanvasRenderer>()); }
		}

		public int depth
		{
			get { return -1; }
		}

		public virtual void SetAllDirty()
		{
			SetLayoutDirty();
			SetVerticesDirty();
			SetMaterialDirty();
		}

		public virtual void SetLayoutDirty()
		{
			foreach (var callback in _layoutCallbacks.ToArray())
				callback();
		}

		public virtual void SetVerticesDirty()
		{
			foreach (var callback in _verticesCallbacks.ToArray())
				callback();
		}

		public virtual void SetMaterialDirty()
		{
		}

		public void RegisterDirtyLayoutCallback(UnityAction action) { _layoutCallbacks.Add(action); }
		public void UnregisterDirtyLayoutCallback(UnityAction action) { _layoutCallbacks.Remove(action); }
		public void RegisterDirtyVerticesCallback(UnityAction action) { _verticesCallbacks.Add(action); }
		public void UnregisterDirtyVerticesCallback(UnityAction action) { _verticesCallbacks.Remove(action); }

		public virtual void Rebuild(CanvasUpdate update)
		{
			if (update != CanvasUpdate.PreRender)
				return;
			using (var vh = new VertexHelper())
				OnPopulateMesh(vh);
		}

		public virtual void LayoutComplete()
		{
		}

		public virtual void GraphicUpdateComplete()
		{
		}

		/// <summary>A quad over the rect, as the engine's plain graphic draws.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			var r = rectTransform != null ? rectTransform.rect : new Rect(0f, 0f, 0f, 0f);
			var c = (Color32)color;
			vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
			vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
			vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
			vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		public virtual void SetNativeSize()
		{
		}

		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			return isActiveAndEnabled;
		}

		public Vector2 PixelAdjustPoint(Vector2 point)
		{
			return new Vector2(Mathf.Round(point.x), Mathf.Round(point.y));
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			var c = color;
			c.a = alpha;
			color = c;
		}

		protected override void OnEnable()
		{
			SetAllDirty();
		}

		protected override void OnRectTransformDimensionsChange()
		{
			SetLayoutDirty();
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public class VertexHelper : IDisposable
	{
		private readonly List<UIVertex> _verts = new List<UIVertex>();
		private readonly List<int> _indices = new List<int>();

		public int currentVertCount { get { return _verts.Count; } }
		public int currentIndexCount { get { return _indices.Count; } }

		public void Clear()
		{
			_verts.Clear();
			_indices.Clear();
		}

		public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
		{
			var v = UIVertex.simpleVert;
			v.position = position;
			v.color = color;
			v.uv0 = uv0;
			_verts.Add(v);
		}

		public void AddVert(UIVertex v)
		{
			_verts.Add(v);
		}

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			_indices.Add(idx0);
			_indices.Add(idx1);
			_indices.Add(idx2);
		}

		public void AddUIVertexQuad(UIVertex[] verts)
		{
			var start = _verts.Count;
			for (var i = 0; i < 4; i++)
				_verts.Add(verts[i]);
			AddTriangle(start, start + 1, start + 2);
			AddTriangle(start + 2, start + 3, start);
		}

		public void PopulateUIVertex(ref UIVertex vertex, int i)
		{
			vertex = _verts[i];
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			_verts[i] = vertex;
		}

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (var i in _indices)
				stream.Add(_verts[i]);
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

	public class Text : MaskableGraphic, ILayoutElement
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] private Font m_Font;
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] private FontStyle m_FontStyle;
		[SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] private bool m_RichText = true;
		[SerializeField] private bool m_BestFit;
		[SerializeField] private int m_MinSize = 10;
		[SerializeField] private int m_MaxSize = 40;
		[SerializeField] private float m_LineSpacing = 1f;
		[SerializeField] private HorizontalWrapMode m_HorizontalOverflow;
		[SerializeField] private VerticalWrapMode m_VerticalOverflow;
		[SerializeField] private bool m_AlignByGeometry;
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
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; SetAllDirty(); } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; SetVerticesDirty(); } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; SetAllDirty(); } }
		public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; SetAllDirty(); } }
		public int resizeTextMinSize { get { return m_MinSize; } set { m_MinSize = value; SetAllDirty(); } }
		public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; SetAllDirty(); } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; SetAllDirty(); } }
		public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; SetAllDirty(); } }
		public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; SetAllDirty(); } }
		public bool alignByGeometry { get { return m_AlignByGeometry; } set { m_AlignByGeometry = value; } }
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
			return new TextGenerationSettings
			{
				font = m_Font,
				color = color,
				fontSize = m_FontSize,
				lineSpacing = m_LineSpacing,
				richText = m_RichText,
				scaleFactor = 1f,
				fontStyle = m_FontStyle,
				textAnchor = m_Alignment,
				alignByGeometry = m_AlignByGeometry,
				resizeTextForBestFit = m_BestFit,
				resizeTextMinSize = m_MinSize,
				resizeTextMaxSize = m_MaxSize,
				verticalOverflow = m_VerticalOverflow,
				horizontalOverflow = m_HorizontalOverflow,
				generationExtents = extents,
				pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f)
			};
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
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

	public class Image : MaskableGraphic, ILayoutElement
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type;
		[SerializeField] private bool m_PreserveAspect;
		[SerializeField] private bool m_FillCenter = true;
		[SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField] private float m_FillAmount = 1f;
		[SerializeField] private bool m_FillClockwise = true;
		[SerializeField] private int m_FillOrigin;
		private Sprite _overrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetAllDirty(); } }
		public Sprite overrideSprite { get { return _overrideSprite != null ? _overrideSprite : m_Sprite; } set { _overrideSprite = value; SetAllDirty(); } }
		public Type type { get { return m_Type; } set { m_Type = value; SetVerticesDirty(); } }
		public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; SetVerticesDirty(); } }
		public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; SetVerticesDirty(); } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; SetVerticesDirty(); } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
		public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; SetVerticesDirty(); } }
		public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; SetVerticesDirty(); } }
		public float alphaHitTestMinimumThreshold { get; set; }

		public override Texture mainTexture
		{
			get { return overrideSprite != null ? overrideSprite.texture : null; }
		}

		/// <summary>Sizes the rect to the sprite's pixel size.</summary>
		public override void SetNativeSize()
		{
			var s = overrideSprite;
			if (s == null || rectTransform == null)
				return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}

		public virtual float minWidth { get { return 0f; } }
		public virtual float preferredWidth { get { return overrideSprite != null ? overrideSprite.rect.width : 0f; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float preferredHeight { get { return overrideSprite != null ? overrideSprite.rect.height : 0f; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] private Texture m_Texture;
		[SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get { return m_Texture; } set { m_Texture = value; SetAllDirty(); } }
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; SetVerticesDirty(); } }

		public override Texture mainTexture
		{
			get { return m_Texture; }
		}

		public override void SetNativeSize()
		{
			if (m_Texture == null || rectTransform == null)
				return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
		}
	}
}
