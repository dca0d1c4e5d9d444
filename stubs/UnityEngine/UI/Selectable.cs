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
	}

	public class Selectable : UIBehaviour
	{
		protected enum SelectionState
		{
			Normal = 0,
			Highlighted = 1,
			Pressed = 2,
			Selected = 3,
			Disabled = 4
		}

		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;
		[SerializeField] private ColorBlock m_Colors = new ColorBlock
		{
			normalColor = Color.white,
			highlightedColor = new Color32(245, 245, 245, 255),
			pressedColor = new Color32(200, 200, 200, 255),
			disabledColor = new Color32(200, 200, 200, 128),
			colorMultiplier = 1f,
			fadeDuration = 0.1f
		};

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
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		/// <summary>
		/// Returns only the serialized flag; Unity also returns false when a parent CanvasGroup
		/// blocks interaction.
		/// </summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}

		/// <summary>
		/// Empty in this stub, so the EventSystem's selection never changes; Unity makes this
		/// control the selected object.
		/// </summary>
		public virtual void Select()
		{
		}

		/// <summary>
		/// Empty here, so state changes never tint targetGraphic; Unity fades it to the matching
		/// color from colors.
		/// </summary>
		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
		}

		/// <summary>
		/// Empty here; Unity selects the control and enters the pressed state on a left-button
		/// press.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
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

	/// <summary>Setting isOn fires onValueChanged and, in a group, turns the other toggles off.</summary>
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
					m_Group.Unregister(this);
				m_Group = value;
				if (m_Group != null && IsActive())
				{
					m_Group.Register(this);
					if (m_IsOn)
						m_Group.TurnOthersOff(this);
				}
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				// Unlike Unity, graphic is never faded, and turning off the only on toggle in a
				// group always works; Unity keeps it on unless allowSwitchOff is set.
				m_IsOn = value;
				if (m_IsOn && m_Group != null && IsActive())
					m_Group.TurnOthersOff(this);
				m_OnValueChanged.Invoke(m_IsOn);
			}
		}

		protected override void OnEnable()
		{
			if (m_Group != null)
				m_Group.Register(this);
		}

		protected override void OnDisable()
		{
			if (m_Group != null)
				m_Group.Unregister(this);
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		private readonly List<Toggle> _toggles = new List<Toggle>();

		internal void Register(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
				_toggles.Add(toggle);
		}

		internal void Unregister(Toggle toggle)
		{
			_toggles.Remove(toggle);
		}

		internal void TurnOthersOff(Toggle toggle)
		{
			foreach (var t in _toggles.ToArray())
				if (t != toggle)
					t.isOn = false;
		}

		public IEnumerable<Toggle> ActiveToggles()
		{
			return _toggles.FindAll(t => t.isOn);
		}

		public void SetAllTogglesOff()
		{
			foreach (var t in _toggles.ToArray())
				t.isOn = false;
		}
	}

	/// <summary>Its value stays between minValue and maxValue; a change fires onValueChanged.</summary>
	public class Slider : Selectable, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private float m_Value;
		[SerializeField] private RectTransform m_FillRect;
		[SerializeField] private RectTransform m_HandleRect;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; } }
		public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }

		public virtual float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		/// <summary>
		/// Only clamps, stores and reports the value; unlike Unity, fillRect and handleRect are
		/// never moved to match it.
		/// </summary>
		private void Set(float input)
		{
			var v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_Value == v)
				return;
			m_Value = v;
			m_OnValueChanged.Invoke(v);
		}

		/// <summary>
		/// Empty here; Unity sets the value from the pointer's place along the slider.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
		}
	}

	public class Scrollbar : Selectable
	{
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
		[SerializeField] private MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		/// <summary>The content's rect in the viewport's space, and the viewport's own rect.</summary>
		private void Bounds(int axis, out float viewMin, out float hidden, out float contentMin)
		{
			var view = (RectTransform)transform;
			var corners = new Vector3[4];
			m_Content.GetWorldCorners(corners);
			var a = view.InverseTransformPoint(corners[0])[axis];
			var b = view.InverseTransformPoint(corners[2])[axis];
			var r = view.rect;
			viewMin = axis == 0 ? r.xMin : r.yMin;
			contentMin = Math.Min(a, b);
			hidden = Math.Abs(b - a) - (axis == 0 ? r.width : r.height);
		}

		private float GetNormalized(int axis)
		{
			if (m_Content == null)
				return 0f;
			float viewMin, hidden, contentMin;
			Bounds(axis, out viewMin, out hidden, out contentMin);
			if (hidden <= 0f)
				return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / hidden;
		}

		private void SetNormalized(float value, int axis)
		{
			if (m_Content == null)
				return;
			float viewMin, hidden, contentMin;
			Bounds(axis, out viewMin, out hidden, out contentMin);
			var delta = viewMin - value * hidden - contentMin;
			if (Math.Abs(delta) < 0.001f)
				return;
			var p = m_Content.anchoredPosition;
			p[axis] += delta;
			m_Content.anchoredPosition = p;
			// Fires at once for each axis that moved; Unity raises onValueChanged from LateUpdate
			// after the content has moved.
			m_OnValueChanged.Invoke(normalizedPosition);
		}

		public float verticalNormalizedPosition
		{
			get { return GetNormalized(1); }
			set { SetNormalized(value, 1); }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
			set
			{
				SetNormalized(value.x, 0);
				SetNormalized(value.y, 1);
			}
		}

		public virtual void StopMovement()
		{
		}

		/// <summary>
		/// The drag handlers are empty here, so dragging never moves content; Unity pans it with
		/// the pointer.
		/// </summary>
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
			MultiLineSubmit = 1
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[SerializeField] private Text m_TextComponent;
		[SerializeField] private int m_CharacterLimit;
		[SerializeField] private LineType m_LineType;
		[SerializeField] private string m_Text = "";
		[SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
		public LineType lineType { get { return m_LineType; } set { m_LineType = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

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

		/// <summary>The on-screen keyboard does not open headless.</summary>
		public void ActivateInputField()
		{
		}

		private void UpdateLabel()
		{
			if (m_TextComponent != null)
				m_TextComponent.text = m_Text;
		}
	}
}
