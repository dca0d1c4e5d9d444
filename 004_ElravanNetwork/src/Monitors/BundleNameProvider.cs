using System;
using Elravan.Network.WebRequestBridge;

namespace Elravan.Monitors
{
    /// <summary>
    /// Names a download by the last part of its URL's path, e.g. "locale.json" for
    /// "http://cdn/files/locale.json?v=3". WebRequestFactory loads it by name, so it stays in this
    /// assembly.
    /// </summary>
    public class BundleNameProvider : IBundleNameProvider
    {
        public string GetName(string url)
        {
            Uri uri;
            var path = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.AbsolutePath : url.Split('?')[0];
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
