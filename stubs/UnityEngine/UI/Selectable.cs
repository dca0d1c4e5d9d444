// Stand-in of the Unity engine: the UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, ScrollRect, InputField) as plain holders whose events fire when their values change.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255),
					highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255),
					disabledColor = new Color32(200, 200, 200, 128),
					colorMultiplier = 1f,
					fadeDuration = 0.1f
				};
			}
		}
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3
		}

		protected enum SelectionState
		{
			Normal = 0,
			Highlighted = 1,
			Pressed = 2,
			Disabled = 3
		}

		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;
		[SerializeField] private Transition m_Transition = Transition.ColorTint;
		[SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value)
					return;
				m_Interactable = value;
				DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled, false);
			}
		}

		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}

		public virtual void Select()
		{
			var system = EventSystem.current;
			if (system != null)
				system.SetSelectedGameObject(gameObject);
		}

		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}

		protected override void Awake()
		{
			if (m_TargetGraphic == null)
				m_TargetGraphic = Runtime.FindComponent(gameObject, typeof(Graphic)) as Graphic;
		}
	}

	/// <summary>Holds onClick; with no input the project or a test invokes it.</summary>
	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] private ToggleGroup m_Group;
		[SerializeField] private bool m_IsOn;
		[SerializeField] private Graphic m_Graphic;
		[SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public Graphic graphic { get { return m_Graphic; } set { m_Graphic = value; } }

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null)
					m_Group.UnregisterToggle(this);
				m_Group = value;
				if (m_Group != null && IsActive())
					m_Group.RegisterToggle(this);
				if (m_Group != null && m_IsOn && IsActive())
					m_Group.NotifyToggleOn(this);
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		private void Set(bool value, bool notify)
		{
			if (m_IsOn == value)
				return;
			m_IsOn = value;
			if (m_Group != null && IsActive())
			{
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
			}
			if (m_Graphic != null)
				m_Graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f);
			if (notify)
				m_OnValueChanged.Invoke(m_IsOn);
		}

		protected override void OnEnable()
		{
			if (m_Group != null)
				m_Group.RegisterToggle(this);
		}

		protected override void OnDisable()
		{
			if (m_Group != null)
				m_Group.UnregisterToggle(this);
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] private bool m_AllowSwitchOff;
		private readonly List<Toggle> _toggles = new List<Toggle>();

		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		public void RegisterToggle(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
				_toggles.Add(toggle);
		}

		public void UnregisterToggle(Toggle toggle)
		{
			_toggles.Remove(toggle);
		}

		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (var t in _toggles.ToArray())
				if (t != toggle)
					t.isOn = false;
		}

		public bool AnyTogglesOn()
		{
			return _toggles.Exists(t => t.isOn);
		}

		public IEnumerable<Toggle> ActiveToggles()
		{
			return _toggles.FindAll(t => t.isOn);
		}

		public void SetAllTogglesOff()
		{
			var old = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (var t in _toggles.ToArray())
				t.isOn = false;
			m_AllowSwitchOff = old;
		}
	}

	public class Slider : Selectable, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();
		[SerializeField] private RectTransform m_FillRect;
		[SerializeField] private RectTransform m_HandleRect;

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; } }
		public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }

		public virtual float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value); }
		}

		public float normalizedValue
		{
			get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		protected virtual void Set(float input, bool sendCallback = true)
		{
			var v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers)
				v = Mathf.Round(v);
			if (m_Value == v)
				return;
			m_Value = v;
			if (sendCallback)
				m_OnValueChanged.Invoke(v);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		[SerializeField] private float m_Value;
		[SerializeField] private float m_Size = 0.2f;
		[SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }

		public float value
		{
			get { return m_Value; }
			set
			{
				var v = Mathf.Clamp01(value);
				if (m_Value == v)
					return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	/// <summary>Scroll position from the content's place in the viewport (real geometry); no inertia without input.</summary>
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType
		{
			Unrestricted = 0,
			Elastic = 1,
			Clamped = 2
		}

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField] private RectTransform m_Content;
		[SerializeField] private RectTransform m_Viewport;
		[SerializeField] private bool m_Horizontal = true;
		[SerializeField] private bool m_Vertical = true;
		[SerializeField] private MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public Vector2 velocity { get; set; }

		private RectTransform ViewRect
		{
			get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
		}

		private Rect ContentBounds()
		{
			var corners = new Vector3[4];
			m_Content.GetWorldCorners(corners);
			var view = ViewRect;
			var min = view.InverseTransformPoint(corners[0]);
			var max = view.InverseTransformPoint(corners[2]);
			return Rect.MinMaxRect(Math.Min(min.x, max.x), Math.Min(min.y, max.y), Math.Max(min.x, max.x), Math.Max(min.y, max.y));
		}

		private float GetNormalized(int axis)
		{
			if (m_Content == null)
				return 0f;
			var view = ViewRect.rect;
			var cb = ContentBounds();
			float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
			float contentMin = axis == 0 ? cb.xMin : cb.yMin, contentSize = axis == 0 ? cb.width : cb.height;
			var hidden = contentSize - viewSize;
			if (hidden <= 0f)
				return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / hidden;
		}

		private void SetNormalized(float value, int axis)
		{
			if (m_Content == null)
				return;
			var view = ViewRect.rect;
			var cb = ContentBounds();
			float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
			float contentMin = axis == 0 ? cb.xMin : cb.yMin, contentSize = axis == 0 ? cb.width : cb.height;
			var hidden = contentSize - viewSize;
			var delta = viewMin - value * hidden - contentMin;
			if (Math.Abs(delta) < 0.001f)
				return;
			var p = m_Content.anchoredPosition;
			p[axis] += delta;
			m_Content.anchoredPosition = p;
			m_OnValueChanged.Invoke(normalizedPosition);
		}

		public float horizontalNormalizedPosition
		{
			get { return GetNormalized(0); }
			set { SetNormalized(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { return GetNormalized(1); }
			set { SetNormalized(value, 1); }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				SetNormalized(value.x, 0);
				SetNormalized(value.y, 1);
			}
		}

		public virtual void StopMovement()
		{
			velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}

	/// <summary>Keeps its text (cut to characterLimit), shows it on textComponent and fires onValueChanged.</summary>
	public class InputField : Selectable
	{
		public enum LineType
		{
			SingleLine = 0,
			MultiLineSubmit = 1,
			MultiLineNewline = 2
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[SerializeField] private Text m_TextComponent;
		[SerializeField] private Graphic m_Placeholder;
		[SerializeField] private int m_CharacterLimit;
		[SerializeField] private LineType m_LineType;
		[SerializeField] protected string m_Text = "";
		[SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
		public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; } }
		public LineType lineType { get { return m_LineType; } set { m_LineType = value; } }
		public bool multiLine { get { return m_LineType != LineType.SingleLine; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public bool isFocused { get; private set; }
		public bool readOnly { get; set; }

		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set
			{
				m_CharacterLimit = Math.Max(0, value);
				text = m_Text;
			}
		}

		public string text
		{
			get { return m_Text; }
			set
			{
				var v = value ?? "";
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
					v = v.Substring(0, m_CharacterLimit);
				if (m_LineType == LineType.SingleLine)
					v = v.Replace("\n", "").Replace("\r", "");
				if (m_Text == v)
					return;
				m_Text = v;
				UpdateLabel();
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		public void ActivateInputField()
		{
			isFocused = true;
		}

		public void DeactivateInputField()
		{
			if (!isFocused)
				return;
			isFocused = false;
			m_OnEndEdit.Invoke(m_Text);
		}

		public override void Select()
		{
			base.Select();
			ActivateInputField();
		}

		private void UpdateLabel()
		{
			if (m_TextComponent != null)
				m_TextComponent.text = m_Text;
			if (m_Placeholder != null)
				m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
		}
	}
}
