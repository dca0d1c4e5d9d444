/*
 * A tab-style button whose Selected setter swaps size, sprite and colours between the selected and
 * deselected sets, and raises Select when it becomes selected. A click only sets Selected to true,
 * so deselecting is left to whoever sets Selected to false.
 */
using Rambo.Gui;
using UnityEngine;
using UnityEngine.UI;

public class TopButton : MonoBehaviour, ISelectable
{
	[SerializeField] private Button _button;
	[SerializeField] private Text _text;
	[SerializeField] private Outline _outline;

	[SerializeField] private Image _image;

	[SerializeField] private Color _selectedImageColor = Color.white;
	[SerializeField] private Color _deselectedImageColor = Color.white;

	[SerializeField] private Sprite _selectedSprite;
	[SerializeField] private Sprite _deselectedSprite;

	[SerializeField] private Color _selectedTextColor;
	[SerializeField] private Color _deselectedTextColor;

	[SerializeField] private Color _selectedOutlineColor;
	[SerializeField] private Color _deselectedOutlineColor;

	[SerializeField] private Vector2 _selectedSize;
	[SerializeField] private Vector2 _deselectedSize;

	private bool _selected;

	public event System.Action<ISelectable> Select = null;
	
	private void Awake()
	{
		// Without a Button the click listener is not added, but OnClicked can still be called
		// directly.
		if (_button == null)
		{
			return;
		}

		_button.onClick.AddListener(OnClicked);
	}

	public bool Selected
	{
		get { return _selected; }
		set
		{
			// Setting the same value returns early, so clicking an already selected button neither
			// reapplies the visuals nor raises Select again.
			if (_selected == value)
			{
				return;
			}

			_selected = value;

			var newSize = _selected ? _selectedSize : _deselectedSize;
			var imageRectTransform = _image.transform as RectTransform;
			imageRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSize.x);
			imageRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize.y);

			_image.sprite = _selected ? _selectedSprite : _deselectedSprite;
			_image.color = _selected ? _selectedImageColor : _deselectedImageColor;
			_text.color = _selected ? _selectedTextColor : _deselectedTextColor;
			// The outline is optional, while the image and the text must be assigned.
			if (_outline != null)
			{
				_outline.effectColor = _selected ? _selectedOutlineColor : _deselectedOutlineColor;
			}

			// Select fires only on becoming selected, never on deselection.
			if (_selected && null != Select)
			{
				Select(this);
			}
		}
	}


	public void SetText(string text)
	{
		_text.text = text;
	}

	public void OnClicked()
	{
		Selected = true;
	}
}
