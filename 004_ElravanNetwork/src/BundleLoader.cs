using UnityEngine;

namespace Elravan.Network
{
    public class BundleLoader : RequestLoader
    {
        public BundleLoader(string actionName)
            : base(actionName, false)
        {
        }

        /// <summary>
        /// Null before Load and after Close, since the request is dropped then.
        /// </summary>
        public AssetBundle AssetBundle
        {
            get
            {
                if (_loader == null)
                    return null;

                return _loader.AssetBundle;
            }
        }

        /// <summary>
        /// Bundles need no decoding, so a finished request always counts as success.
        /// </summary>
        protected override bool Parse()
        {
            return true;
        }

        /// <summary>
        /// Logs only the URL; bundle bytes are never decoded as text.
        /// </summary>
        protected override void PrintLoadedDebug()
        {
            if (_loader != null)
                Elravan.Log.Tracer.Log ( $"    <- Bundle loaded ({_loader.Url})", Elravan.Log.TagType.Network);
        }

        public override string ToString()
        {
            if (_loader == null)
                return "empty loader";

            return _loader.Url;
        }
    }
}
