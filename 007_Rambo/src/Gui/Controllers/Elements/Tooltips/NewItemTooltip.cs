/*
 * Places a tooltip at a world position and clamps it horizontally inside its parent. The tail is
 * offset so it still points at the original spot. The tooltip hides itself when the pointer moves
 * too far in one frame while the primary button is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Elravan.Locale;


namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class NewItemTooltip : SimpleTooltip
    {
        [SerializeField] private VerticalLayoutGroup _content;
        [SerializeField] private RectTransform _tail;
        [SerializeField] private float _tailPadding;
        /// <summary>
        /// Compared against squared distance, so the limit is about 3.2 pixels of movement per
        /// frame.
        /// </summary>
        private const int _dragPrecision = 10;
        Vector3 _prevMousePosition;
        private bool _isDown;

        public void SetPosition(Vector3 initPos)
        {
            _rectTransform.position = initPos;
            RectTransform parentRect = _rectTransform.parent as RectTransform;
            float oldPosX = _rectTransform.anchoredPosition.x;
            float tailOffset = 0f;

            // Right overflow check. Example: parent width 800 and anchorMin.x 0.5 give a limit of
            // 400. At x 350 with xMax 100 the edge is at 450, so the tooltip moves to 300 and the
            // tail moves back 50, still no closer than _tailPadding to the right edge.
            if (_rectTransform.anchoredPosition.x + _rectTransform.rect.xMax > parentRect.rect.width * (1f - _rectTransform.anchorMin.x))
            {
                _rectTransform.anchoredPosition = new Vector2(parentRect.rect.width * (1f -_rectTransform.anchorMin.x) - _rectTransform.rect.xMax,
                                                              _rectTransform.anchoredPosition.y);
                tailOffset = oldPosX - _rectTransform.anchoredPosition.x;
                if (tailOffset + _tail.rect.xMax > _rectTransform.rect.xMax - _tailPadding)
                {
                    tailOffset = _rectTransform.rect.xMax - _tailPadding - _tail.rect.xMax;
                }
            }
            else if(_rectTransform.anchoredPosition.x + _rectTransform.rect.xMin < -parentRect.rect.width)
            {
            	_rectTransform.anchoredPosition = new Vector2(-parentRect.rect.width - _rectTransform.rect.xMin,
                                                              _rectTransform.anchoredPosition.y);
                tailOffset = oldPosX - _rectTransform.anchoredPosition.x;
                if (tailOffset + _tail.rect.xMin < _rectTransform.rect.xMin + _tailPadding)
                {
                    tailOffset = _rectTransform.rect.xMin + _tailPadding - _tail.rect.xMin;
                }
            }

            // With no overflow the offset stays 0.
            _tail.anchoredPosition = new Vector2(tailOffset, _tail.anchoredPosition.y);
        }

        protected override void Update()
        {
            base.Update();
            _isDown = UnityEngine.Input.GetMouseButton(0);

            // _prevMousePosition is updated every frame, so this tests movement within one frame
            // while the button is held, not the total distance since the press.
            if((UnityEngine.Input.mousePosition - _prevMousePosition).sqrMagnitude > _dragPrecision && _isDown)
            {
                _isDown = false;
                gameObject.SetActive(false);
            }
            _prevMousePosition = UnityEngine.Input.mousePosition;
        }


    }
}
