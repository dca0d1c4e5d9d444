using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Elravan.Resources;

namespace Elravan.Rambo.Resources.CDN
{
    /// <summary>
    /// Bundles from the CDN, as the manifest (BundleInfo[]) lists them: each is the file of its
    /// name under the CDN URL, cached by version. threadsCount[0] bundles download at a time;
    /// attemptsTime holds the delays in seconds before each retry of a failed download.
    /// </summary>
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        private readonly List<int> _threadsCount;
        private readonly List<float> _attemptsTime;

        public BundleProvider(string remotePath, StringBuilder content, List<int> threadsCount, List<float> attemptsTime)
            : base(remotePath, content)
        {
            _threadsCount = threadsCount;
            _attemptsTime = attemptsTime;
        }

        public override BundleCollection CreateBundleCollection()
        {
            var maxLoads = _threadsCount != null && _threadsCount.Count > 0 ? _threadsCount[0] : 1;
            var collection = new BundleCollection();
            foreach (var info in JsonReader.Deserialize<BundleInfo[]>(_content.ToString()))
            {
                collection.Add(new Bundle(_path + info.Name, info, Cached, maxLoads, _attemptsTime ?? new List<float>()));
            }
            return collection;
        }

        /// <summary>
        /// Whether the downloads are cached by bundle version.
        /// </summary>
        protected virtual bool Cached
        {
            get { return true; }
        }
    }
}
