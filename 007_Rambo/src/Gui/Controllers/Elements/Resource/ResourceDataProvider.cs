/*
 * Holds a resource amount and icon name that only subclasses can set. Each setter ignores equal
 * values and otherwise raises its event with the provider, which resource view models subscribe
 * to.
 */
using System;

namespace Rambo.Gui.Controllers.Elements.Resource
{
    public abstract class ResourceDataProvider : IResourceData
    {
        private int _amount;
        private string _iconName;

        public event Action<ResourceDataProvider> AmountChanged;
        public event Action<ResourceDataProvider> IconNameChanged;

        public int Amount
        {
            get { return _amount; }
            protected set
            {
                if (_amount == value)
                {
                    return;
                }

                _amount = value;
                if (AmountChanged != null)
                {
                    AmountChanged.Invoke(this);
                }
            }
        }

        public string IconName
        {
            get { return _iconName; }
            protected set
            {
                // Icon names use string equality, so assigning an equal string does not raise
                // IconNameChanged.
                if (_iconName == value)
                {
                    return;
                }

                _iconName = value;
                if (IconNameChanged != null)
                {
                    IconNameChanged.Invoke(this);
                }
            }
        }
    }
}
