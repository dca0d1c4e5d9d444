using System.Text;
using Elravan.Rambo;

namespace Elravan.Resources
{
    /// <summary>
    /// Makes the collection of bundles the storage serves, from a path (a folder or a URL) and
    /// the manifest text.
    /// </summary>
    public abstract class BundleProvider
    {
        protected readonly string _path;
        protected readonly StringBuilder _content;

        protected BundleProvider(string remotePath, StringBuilder content)
        {
            _path = remotePath;
            _content = content;
        }

        public abstract BundleCollection CreateBundleCollection();
    }
}
