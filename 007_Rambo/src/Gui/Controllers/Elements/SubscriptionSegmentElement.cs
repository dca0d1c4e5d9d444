/*
 * A single bar segment that sets up its points button, then at the end of the frame shrinks its
 * fill rect to the given fraction and makes it visible.
 */
namespace Rambo.Gui.Controllers.Elements
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class SubscriptionSegmentElement : MonoBehaviour
    {
        [SerializeField]
        private SubscriptionPointsElement _points;
        [SerializeField]
        private RectTransform _fill;
        [SerializeField]
        private CanvasGroup _fillAlpha;

        private float _fillPct;

        public void Init(string spriteId, string text, Action cb, float fillPct )
        {
            _points.InitWithResource( spriteId, text, cb );
            // The fill stays hidden until it has been resized, so it never flashes at full width.
            _fillAlpha.alpha    = 0f;
            _fillPct            = fillPct;

            StartCoroutine( RecalcSize() );
        }

        public void SetSelected( bool selected )
        {
            _points.SetSelected( selected );
        }

        private IEnumerator RecalcSize()
        {
            // Waits until layout has run so that _fill.rect.width holds its final value.
            yield return new WaitForEndOfFrame();

            // For example, with a width of 200 and a fill of 0.25, the offset is 150, so the right
            // edge moves 151 units inward.
            var offset              = _fill.rect.width * ( 1f - _fillPct );
            _fill.offsetMax         = new Vector2( -offset - 1f, _fill.offsetMax.y );
            _fillAlpha.alpha        = 1f;
        }
    }
}
