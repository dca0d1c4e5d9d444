/*
 * Places a popup bubble with a tail on the canvas next to a world point. Init stores the point,
 * takes the active camera and hides the popup through its canvas group until the end of the frame,
 * when UpdatePosition runs and the popup is shown. SetCanvasSize must be called before
 * positioning, since every edge test uses _canvasSize. GetPivot picks the side with room (above,
 * below, right, then left). GetOffset shifts the popup back inside the padded canvas, and
 * GetProperTailLocalOffset keeps a side tail within the back's height. Subclasses fill _callbacks
 * and route button clicks through InvokeCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rambo.Common;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements {
    public class GlobalItemPopupBase : MonoBehaviour {
        [SerializeField]
        protected RectTransform _back;

        [SerializeField]
        protected float _screenPadding = 18f;

        [SerializeField]
        protected Image _tail;

        [SerializeField]
        protected float _tailOffset = 19f;

        [SerializeField]
        protected float _tailLocalOffsetPadding = 13f;

        [SerializeField]
        protected ButtonEntry[] _buttons;

        [SerializeField]
        protected Animator _animator;

        [SerializeField]
        protected CanvasGroup _canvasGroup;

        protected Dictionary<CanvasButtonType, UnityAction> _callbacks;

        protected Vector2 _canvasSize;
        protected Vector3 _followPoint;
        protected Vector3 _topAnchor;
        protected Vector3 _bottomAnchor;
        protected Camera _globalCamera;

        public void Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor) {
            _followPoint = followPoint;
            _topAnchor = topAnchor;
            _bottomAnchor = bottomAnchor;
            
            _globalCamera = CameraManager.Instance.ActiveCamera.GetComponent<Camera>();
            HideForFrame();
        }

        private void HideForFrame() {
            if (_canvasGroup != null) {
                _canvasGroup.alpha = 0;
            }

            StartCoroutine(SkipFrame());
        }

        /// <summary>
        /// Positioning waits until the end of the frame, and the popup stays transparent until
        /// then.
        /// </summary>
        private IEnumerator SkipFrame() {
            yield return new WaitForEndOfFrame();
            UpdatePosition();
            if (_canvasGroup != null) {
                _canvasGroup.alpha = 1;
            }
        }

        public void SetCanvasSize(Vector2 canvasSize) {
            _canvasSize = canvasSize;
        }

        /// <summary>
        /// Size on the canvas, scaled by both the back's and the popup's scale: for example,
        /// sizeDelta 200×100, back scale 1 and popup scale 0.5 give 100×50.
        /// </summary>
        private Vector2 Size {
            get {
                return new Vector2(_back.sizeDelta.x * _back.localScale.x * transform.localScale.x,
                    _back.sizeDelta.y * _back.localScale.y * transform.localScale.y);
            }
        }

        public void UpdatePosition() {
            Vector2 zeroPoint = CameraManager.Instance.GetCanvasPosition(_globalCamera, _followPoint);
            Vector2 topPoint = Vector2.zero;
            Vector2 bottomPoint = Vector2.zero;

            float tailScaleY = 1;
            float tailAngle = 0;
            float tailLocalOffsetY = 0;

            Vector2 offset;
            var pivot = GetPivot(zeroPoint, out offset, ref tailScaleY, ref tailAngle, ref tailLocalOffsetY);

            // With the tail's pivot at its bottom centre, its rotation and Y flip turn around its
            // base.
            _tail.rectTransform.pivot = new Vector2(0.5f, 0);
            _tail.rectTransform.localEulerAngles = new Vector3(0, 0, tailAngle);
            _tail.rectTransform.localScale = new Vector3(1, tailScaleY, 1);
            
            _tail.rectTransform.anchorMin = _tail.rectTransform.anchorMax = pivot;
            // Maps the pivot from 0..1 to -1..1 and scales it by the tail length. Pivot (0.5, 0)
            // gives (0, -19) with the default tail offset, which places the tail just below the
            // bottom edge.
            var normalPivot = new Vector2(pivot.x * 2 - 1, pivot.y * 2 - 1);
            normalPivot *= _tailOffset;
            _tail.rectTransform.anchoredPosition = normalPivot + new Vector2(0, tailLocalOffsetY);

            _back.pivot = pivot;
            // The back moves away from the tail by the same amount plus the edge offset, divided
            // by the popup's scale because anchoredPosition is in unscaled local units.
            Vector2 pos =  new Vector2((offset.x - normalPivot.x) / transform.localScale.x, (offset.y - normalPivot.y) / transform.localScale.y);
            if (Mathf.Abs(pivot.y - 1f) < float.Epsilon) {
                pos += bottomPoint / transform.localScale.y;
            }else if (Mathf.Abs(pivot.y) < float.Epsilon) {
                pos += topPoint / transform.localScale.y;
            }
            _back.anchoredPosition = pos;
        }

        public virtual void Destroy() {
            // Unity's overloaded comparison makes this false once the object has been destroyed,
            // so a repeated call does nothing.
            if (this != null) {
                Destroy(gameObject);
            }
        }

        protected Vector2 GetPivot(Vector2 zeroPoint, out Vector2 offset, ref float tailScaleY, ref float tailAngle, ref float tailLocalOffsetY) {
            Vector2 pivot = Vector2.one*0.5f;

            // Space left on each side after the popup, padding and tail. For example, a canvas
            // height of 1000, a point y of 800, a size y of 150, padding 18 and tail 19 give 1000
            // - 987 = 13 above.
            var topOffset = _canvasSize.y - (zeroPoint.y + Size.y + _screenPadding + _tailOffset);
            var bottomOffset = zeroPoint.y - Size.y - _screenPadding - _tailOffset; ;
            var rightOffset = _canvasSize.x - (zeroPoint.x + Size.x + _screenPadding + _tailOffset);
            var leftOffset = zeroPoint.x - Size.x - _screenPadding - _tailOffset;

            float maxOffset = 0;
            // When no side has room, maxOffset is the least negative value, so the side that
            // overflows least still qualifies; otherwise it stays 0.
            if (topOffset < 0 && bottomOffset < 0 && rightOffset < 0 && leftOffset < 0) {
                maxOffset = Mathf.Max(new[] {topOffset, bottomOffset, rightOffset, leftOffset});
            }

            // Above is tried first but is accepted only if no horizontal shift is needed;
            // otherwise below is tried, and then the sides.
            if (topOffset >= 0 || Mathf.Abs(topOffset - maxOffset) < float.Epsilon) {
                pivot = new Vector2(0.5f, 0);
                offset = GetOffset(zeroPoint, pivot);
                if (Mathf.Abs(offset.x) < 0.001f) {
                    return pivot;
                }
            }

            if (bottomOffset >= 0 || Mathf.Abs(bottomOffset - maxOffset) < float.Epsilon) {
                pivot = new Vector2(0.5f, 1);
                offset = GetOffset(zeroPoint, pivot);
                if (Mathf.Abs(offset.x) < 0.001f) {
                    // A negative Y scale flips the tail to point up toward the follow point.
                    tailScaleY = -1;
                    return pivot;
                }
            }

            if (rightOffset >= 0 || Mathf.Abs(rightOffset - maxOffset) < float.Epsilon) {
                pivot = new Vector2(0, 0.5f);
                offset = GetOffset(zeroPoint, pivot);
                // A side placement is accepted even with a vertical shift; the tail is rotated to
                // point sideways and slid along the edge against that shift so it stays at the
                // follow point.
                tailAngle = -90;
                tailLocalOffsetY = GetProperTailLocalOffset(-offset.y);
                return pivot;
            }

            if (leftOffset >= 0 || Mathf.Abs(leftOffset - maxOffset) < float.Epsilon) {
                pivot = new Vector2(1, 0.5f);
                offset = GetOffset(zeroPoint, pivot);
                tailAngle = -90;
                tailScaleY = -1;
                tailLocalOffsetY = GetProperTailLocalOffset(-offset.y);
                return pivot;
            }
            // If nothing is accepted, the last pivot assigned (the centre if no branch ran) is
            // returned with a zero offset.
            offset = Vector2.zero;
            return pivot;
        }

        /// <summary>
        /// Shift needed to keep the popup inside the canvas with padding, given its pivot at the
        /// point. For example, canvas width 1000, x 950, width 200 and pivot x 0.5 give 1068 &gt;
        /// 1000, so x = -68.
        /// </summary>
        protected Vector2 GetOffset(Vector2 point, Vector2 pivot) {
            float x = 0;
            float y = 0;
            if (point.x + Size.x * (1 - pivot.x) + _screenPadding > _canvasSize.x) {
                x = _canvasSize.x - (point.x + Size.x * (1 - pivot.x) + _screenPadding);
            }else if (point.x - Size.x * pivot.x < _screenPadding) {
                x = Size.x * pivot.x + _screenPadding - point.x;
            }
            if (point.y + Size.y * (1 - pivot.y) + _screenPadding > _canvasSize.y) {
                y = _canvasSize.y - (point.y + Size.y * (1 - pivot.y) + _screenPadding);
            }else if (point.y - Size.y * pivot.y < _screenPadding) {
                y = Size.y * pivot.y + _screenPadding - point.y;
            }
            return new Vector2(x, y);
        }

        /// <summary>
        /// Keeps the tail within half the back's height, minus the padding. For example, a back
        /// height of 100, tail width 20 with pivot 0.5 and padding 13 give a limit of 27, so 40
        /// becomes 27.
        /// </summary>
        protected float GetProperTailLocalOffset(float offset) {
            var tempOffset = offset;
            if (tempOffset + _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x >
                _back.sizeDelta.y / 2 - _tailLocalOffsetPadding) {
                tempOffset = _back.sizeDelta.y / 2 - _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x - _tailLocalOffsetPadding;
            }else if (tempOffset - _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x <
                -_back.sizeDelta.y / 2 + _tailLocalOffsetPadding) {
                tempOffset = -_back.sizeDelta.y / 2 + _tail.rectTransform.sizeDelta.x * _tail.rectTransform.pivot.x + _tailLocalOffsetPadding;
            }
            return tempOffset;
        }

        /// <summary>
        /// A missing dictionary or a type with no callback makes the click do nothing.
        /// </summary>
        protected void InvokeCallback(CanvasButtonType type) {
            if (_callbacks == null) {
                return;
            }
            if (_callbacks.ContainsKey(type)) {
                _callbacks[type]();
            }
        }

        [Serializable]
        public class ButtonEntry {
            /// <summary>
            /// Pairs a button with its type; GlobalItemPopup shows only the buttons whose type has
            /// a callback.
            /// </summary>
            public CanvasButtonType ButtonType;
            public Button Button;
        }

        protected virtual void OnEnable() {
            // The Show animation plays only at quality levels other than 0.
            if (QualitySettings.GetQualityLevel() != 0) {
                _animator.Play("Show");
            }
        }

        protected virtual void Update() {
        }
    }
}
