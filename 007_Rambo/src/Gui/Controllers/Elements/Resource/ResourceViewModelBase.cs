/*
 * Wraps one ResourceDataProvider for binding. Init swaps the provider, moves the event
 * subscriptions from the old provider to the new one, and then reports all properties changed.
 * Provider events become PropertyChanged notifications for Amount or IconName. Subclasses extend
 * OnSubscribe and OnUnsubscribe to add their own events.
 */
namespace Rambo.Gui.Controllers.Elements.Resource
{
    public abstract class ResourceViewModelBase<T> : ViewModelBase, IResourceData where T : ResourceDataProvider
    {
        protected T _resourceData;

        protected ResourceViewModelBase(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Before Init, or after Init with null, bindings are not refreshed, since Amount and
        /// IconName would read a null provider.
        /// </summary>
        public override bool CanRefreshBindings
        {
            get { return _resourceData != null; }
        }

        public int Amount
        {
            get { return _resourceData.Amount; }
        }

        public string IconName
        {
            get { return _resourceData.IconName; }
        }

        public void Init(T resourceData)
        {
            // Unsubscribing the old provider first stops it from driving this model after the
            // swap. Calling Init again with the same provider leaves one subscription.
            Unsubscribe(_resourceData);
            _resourceData = resourceData;
            Subscribe(_resourceData);

            AllPropertiesChanged();
        }

        public void OnAmountChanged(ResourceDataProvider resourceData)
        {
            PropertyChanged(() => Amount);
        }

        public void OnIconNameChanged(ResourceDataProvider resourceData)
        {
            PropertyChanged(() => IconName);
        }

        private void Subscribe(T resourceData)
        {
            // Null providers skip the virtual hooks, so overrides receive a non-null argument.
            if (resourceData == null)
            {
                return;
            }

            OnSubscribe(resourceData);
        }

        protected virtual void OnSubscribe(T resourceData)
        {
            resourceData.AmountChanged += OnAmountChanged;
            resourceData.IconNameChanged += OnIconNameChanged;
        }

        private void Unsubscribe(T resourceData)
        {
            if (resourceData == null)
            {
                return;
            }

            OnUnsubscribe(resourceData);
        }

        protected virtual void OnUnsubscribe(T resourceData)
        {
            resourceData.AmountChanged -= OnAmountChanged;
            resourceData.IconNameChanged -= OnIconNameChanged;
        }
    }
}
