/*
 * Places a help tooltip above or below its button by comparing the tooltip's projected height
 * against the top canvas, using a serialized camera.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{

  [RequireComponent(typeof(Button))]

  public class ButtonHelpTooltipFlexible : ButtonHelpTooltip
  {

    [SerializeField]
    private Camera _camera;



    private Rect CanvasRect => TooltipPlaceHelper.GuiManager.TopCanvas.CanvasRect;

    protected override Camera GetCurrentCamera()
    {
      return _camera;
    }

    /// <summary>
    /// If the button's y plus the container's anchored y exceeds the canvas height, Top is
    /// returned. With height 1080, y 900 and offset 200, 1100 &gt; 1080 gives Top.
    /// </summary>
    protected override TooltipPlace DetermineAutoPlace()
    {
      var pos = GetButtonPosition();
      var transform = (RectTransform)Content.ContainerTooltip.gameObject.transform;
      return  pos.y + transform.anchoredPosition.y > CanvasRect.size.y ? TooltipPlace.Top : TooltipPlace.Bottom;
    }
  }
}
