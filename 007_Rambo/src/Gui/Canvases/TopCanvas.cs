/*
 * Canvas type with no members of its own beyond CanvasBase.
 */
using UnityEngine;

namespace Rambo.Gui.Canvases
{
    public class TopCanvas : CanvasBase
    {
    }
}
