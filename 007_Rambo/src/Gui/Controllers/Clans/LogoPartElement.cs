/*
 * Base for a selectable logo carousel item that holds one value of T. Setting Selected toggles the
 * highlight object. A click sets Selected, and Close delegates to the overridable Clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Rambo.Gui.Controllers.Clans
{
	public abstract class LogoPartElement<T> : MonoBehaviour, ISelectable, ICarouselItem<T>
	{
		[SerializeField]
		protected Image _image;

		[SerializeField]
		protected Image _selectedObject;

		private bool _selected;

		public event Action<ISelectable> Select;

		public bool Selected
		{
			get
			{
				return _selected;
			}

			set
			{
				bool oldValue = _selected;

				_selected = value;
				_selectedObject.gameObject.SetActive(_selected);

				// Select fires only on a change from unselected to selected, so selecting an
				// already selected item notifies no one.
				if (!oldValue && _selected && Select != null)
				{
					Select(this);
				}
			}
		}

		public RectTransform Rect
		{
			get
			{
				return transform as RectTransform;
			}
		}

		public T Data
		{
			get;
			private set;
		}

		public virtual void Init(T item)
		{
			Data = item;
		}

		public virtual void Clear()
		{
		}

		public void Close()
		{
			Clear();
		}

		public void OnClicked()
		{
			Selected = true;
		}
	}
}
