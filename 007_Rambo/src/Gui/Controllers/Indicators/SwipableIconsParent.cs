/*
 * Turns a quick left-button drag into a left or right swipe event. The press time and position are
 * stored when the drag begins and compared when it ends. No event fires if the drag took longer
 * than maxSwipeTime seconds or moved less than minSwipeThreshold pixels in any direction.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Gui.Controllers.Indicators
{
    public class SwipableIconsParent : MonoBehaviour,
        IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private float _startTime;
        private Vector2 _pointerStartPosition;
        private readonly float maxSwipeTime = 1f;
        private readonly float minSwipeThreshold = 15f;

        public event Action<DragDirection> OnSwipeAction;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            _startTime = Time.time;
            _pointerStartPosition = eventData.position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            float swipeTime = Time.time - _startTime;

            if (swipeTime > maxSwipeTime)
                return;

            Vector2 pointerEndPos = eventData.position;

            Vector2 swipe = pointerEndPos - _pointerStartPosition; //in pixels pointer based
            if (swipe.magnitude < minSwipeThreshold)
                return;

            if (OnSwipeAction != null)
                OnSwipeAction(swipe.x > 0 ? DragDirection.right : DragDirection.left);
        }

        /// <summary>
        /// Empty, but Unity sends begin and end drag events only to objects that also implement
        /// IDragHandler.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        public enum DragDirection
        {
            left, right
        }
    }
}
