/*
 * A text button with an optional glow image and tail object that SetSelected shows or hides.
 * Either one may be unassigned, in which case it is skipped.
 */
namespace Rambo.Gui.Controllers.Elements
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SubscriptionPointsElement : TextButton
    {
        [SerializeField]
        private Image _glow;
        [SerializeField]
        private GameObject _tail;

        public void SetSelected( bool selected )
        {
            if ( _glow != null )
            {
                _glow.enabled = selected;
            }            

            if ( _tail != null )
            {
                _tail.SetActive( selected );
            }
        }
    }
}
