/*
 * UI Graphic whose alpha is set to zero before the base Awake, so it draws nothing visible while
 * keeping its RGB color and its rect.
 */
using UnityEngine.UI;

namespace Rambo.Gui
{
    public class EmptyGraphic : Graphic
    {
        protected override void Awake()
        {
            color = new UnityEngine.Color(color.r, color.g, color.b, 0);
            base.Awake();
        }
    }
}
