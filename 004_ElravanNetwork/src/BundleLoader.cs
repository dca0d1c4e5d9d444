/*
 * Wraps a web request whose result is a Unity AssetBundle: parsing always succeeds, so any
 * finished request raises Complete, and the bundle is read straight from the request rather than
 * from decoded text.
 */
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
        /// Null before Load and after Close, since Close drops the request reference.
        /// </summary>
        public AssetBundle AssetBundle
        {
            get
            {
                if (_request == null)
                    return null;

                return _request.AssetBundle;
            }
        }

        protected override bool Parse()
        {
            return true;
        }

        protected override void PrintLoadedDebug()
        {
            if (_request != null)
                Elravan.Log.Tracer.Log ( $"    <- Bundle loaded ({_request.Url})", Elravan.Log.TagType.Network);
        }

        public override string ToString()
        {
            if (_request == null)
                return "empty loader";

            return _request.Url;
        }
    }
}
