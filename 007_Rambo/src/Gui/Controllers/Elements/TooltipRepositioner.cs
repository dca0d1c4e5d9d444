/*
 * Moves a tooltip up when its lowest corner, converted to UI canvas coordinates, is below zero. It
 * can also move a tail so it points at a target rect.
 */
using Rambo.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class TooltipRepositioner
    {

        private RectTransform _tail = null;

        public TooltipRepositioner()
        {
        }

        public void Init(RectTransform tail)
        {
            _tail = tail;
        }

        public void Reposition(Transform transform, RectTransform tailTarget = null)
        {
            var rectTransform = (RectTransform)transform;
            var worldCorners = new Vector3[4];

            rectTransform.GetWorldCorners(worldCorners);
            // Start value 10000; any lower corner replaces it.
            var minY = 10000f;

            foreach (var corner in worldCorners)
            {
                var currY = CameraManager.Instance.GetCanvasPosition(CameraManager.Instance.UiCamera, corner).y;
                if (minY > currY)
                {
                    minY = currY;
                }
            }

            // Only a negative bottom moves the tooltip. Example: minY -35 moves it up by 35.
            if (minY >= 0)
            {
                return;
            }

            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y - minY);

            if (_tail != null && tailTarget != null)
            {//изменим позицию указательства на target

                // The tail goes half its width left of the target's left edge, at the target's
                // local y. It is then raised by half its width times the sine of its z rotation;
                // at 90 degrees that is half its width.
                _tail.position = tailTarget.TransformPoint(new Vector3(tailTarget.rect.xMin - _tail.rect.width / 2f, tailTarget.localPosition.y));
                _tail.anchoredPosition = new Vector2(_tail.anchoredPosition.x, _tail.anchoredPosition.y + _tail.rect.width * Mathf.Sin(_tail.transform.rotation.eulerAngles.z * Mathf.PI / 180) / 2f);
            }

        }
    }
}
