/*
 * View model for an unlimited resource that uses the base amount and icon handling unchanged.
 */
namespace Rambo.Gui.Controllers.Elements.Resource
{
    public class ResourceViewModel : ResourceViewModelBase<ResourceDataProvider>
    {
        public ResourceViewModel(IViewModelFactory factory) : base(factory)
        {
        }
    }
}
