/*
 * Resource data that adds a capacity to the amount. Subclasses set Capacity, and a real change
 * raises CapacityChanged with this provider.
 */
using System;

namespace Rambo.Gui.Controllers.Elements.Resource
{
    public abstract class LimitedResourceDataProvider : ResourceDataProvider
    {
        private int _capacity;

        public event Action<LimitedResourceDataProvider> CapacityChanged;

        public int Capacity
        {
            get { return _capacity; }
            protected set
            {
                // Assigning the same capacity is ignored, so listeners are called only when the
                // value changes.
                if (_capacity == value)
                {
                    return;
                }
                _capacity = value;
                if (CapacityChanged != null)
                {
                    CapacityChanged(this);
                }
            }
        }
    }
}
