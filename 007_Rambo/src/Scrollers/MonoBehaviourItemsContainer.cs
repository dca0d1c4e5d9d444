/*
 * Unity UI container that turns input into single scroll steps on an attached scroller. The prev
 * and next buttons scroll by -1 and +1. A horizontal drag scrolls once, after it has moved more
 * than half the container's width. SetScroller has to be called before any input arrives.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Scrollers
{
	internal class MonoBehaviourItemsContainer : MonoBehaviour, IScrollerItemsContainer, IBeginDragHandler, IDragHandler
	{
		[SerializeField]
		private Button _prevButton;

		[SerializeField]
		private Button _nextButton;

		private bool _isDragCompleted;
		private IScroller _scroller;

		public Vector2 Size
		{
			get
			{
				return ((RectTransform)transform).rect.size;
			}
		}

		public void SetScroller(IScroller scroller)
		{
			_scroller = scroller;
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			_isDragCompleted = false;
		}

		public void OnDrag(PointerEventData eventData)
		{
			// Allows one step per drag gesture; OnBeginDrag clears the flag.
			if (_isDragCompleted)
			{
				return;
			}

			// Measured from where the press began. With a width of 400, the step fires once the
			// pointer has travelled 200 horizontally.
			var delta = eventData.position - eventData.pressPosition;

			if (Mathf.Abs(delta.x) < Size.x * 0.5f)
			{
				return;
			}

			_isDragCompleted = true;

			// Dragging left moves forward and dragging right moves back.
			_scroller.Scroll(delta.x < 0 ? 1 : -1);
		}

		public void OnPrevButtonClicked()
		{
			_scroller.Scroll(-1);
		}

		public void OnNextButtonClicked()
		{
			_scroller.Scroll(1);
		}

		private void Awake()
		{
			// Clearing first leaves each button with exactly one handler from this component.
			_prevButton.onClick.RemoveAllListeners();
			_nextButton.onClick.RemoveAllListeners();

			_prevButton.onClick.AddListener(OnPrevButtonClicked);
			_nextButton.onClick.AddListener(OnNextButtonClicked);
		}
	}
}
