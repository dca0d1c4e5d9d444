/*
 * Resource button with vertical and horizontal prefab variants.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Buttons {
  [Resource("Gui/ResourceButtonViewVertical", 0), Resource("Gui/ResourceButtonViewHorizontal", 1)]
  public class ResourceButtonView : ResourceButtonViewBase<ResourceButtonViewModel, Elements.Resource.HidingResourceView> { }
}
