/*
 * View model for a limited resource. It exposes the provider's Capacity and, while subscribed,
 * turns the provider's CapacityChanged into a Capacity property change.
 */
namespace Rambo.Gui.Controllers.Elements.Resource
{
    public class LimitedResourceViewModel : ResourceViewModelBase<LimitedResourceDataProvider>, ILimitedResourceData
    {
        public LimitedResourceViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public int Capacity
        {
            get { return _resourceData.Capacity; }
        }

        protected override void OnSubscribe(LimitedResourceDataProvider resourceData)
        {
            base.OnSubscribe(resourceData);
            resourceData.CapacityChanged += OnCapacityChanged;
        }

        protected override void OnUnsubscribe(LimitedResourceDataProvider resourceData)
        {
            // Unsubscribes in reverse order of OnSubscribe: the capacity handler is removed before
            // the base removes the amount and icon handlers.
            resourceData.CapacityChanged -= OnCapacityChanged;
            base.OnUnsubscribe(resourceData);
        }

        private void OnCapacityChanged(LimitedResourceDataProvider resourceData)
        {
            PropertyChanged(() => Capacity);
        }
    }
}
