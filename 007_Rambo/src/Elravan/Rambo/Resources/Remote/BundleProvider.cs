using System.Collections.Generic;
using System.Text;

namespace Elravan.Rambo.Resources.Remote
{
    /// <summary>
    /// The CDN's bundles, downloaded afresh on each start instead of from the versioned cache.
    /// </summary>
    public class BundleProvider : CDN.BundleProvider
    {
        public BundleProvider(string remotePath, StringBuilder content, List<int> threadsCount, List<float> attemptsTime)
            : base(remotePath, content, threadsCount, attemptsTime)
        {
        }

        protected override bool Cached
        {
            get { return false; }
        }
    }
}
