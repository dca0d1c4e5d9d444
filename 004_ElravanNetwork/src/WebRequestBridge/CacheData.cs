using System;

namespace Elravan.Network.WebRequestBridge
{
    /// <summary>
    /// Bytes read from the cache; Dispose lets them go.
    /// </summary>
    public class CacheData : IDisposable
    {
        public CacheData(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }

        public void Dispose()
        {
            Data = null;
        }
    }
}
