using System.Collections.Generic;
using System.Linq;
using Elravan.Resources;

namespace Elravan.Rambo
{
    /// <summary>
    /// The bundles a provider offers, found by bundle name or by the name of a resource in them.
    /// </summary>
    public class BundleCollection
    {
        private readonly Dictionary<string, Bundle> _bundles = new Dictionary<string, Bundle>();

        public void Add(Bundle bundle)
        {
            _bundles[bundle.Name] = bundle;
        }

        public Bundle GetBundle(string name)
        {
            Bundle bundle;
            return name != null && _bundles.TryGetValue(name, out bundle) ? bundle : null;
        }

        public Bundle GetBundleByResourceName(string resourceName)
        {
            return _bundles.Values.FirstOrDefault(b => b.Resources.Contains(resourceName));
        }

        public IEnumerable<Bundle> Bundles
        {
            get { return _bundles.Values; }
        }
    }
}
