/*
 * Plain resource view that uses the base amount and icon bindings with no extra behaviour.
 */
namespace Rambo.Gui.Controllers.Elements.Resource
{
    public class ResourceView : ResourceViewBase<ResourceViewModel>
    {
    }
}
