using System;

namespace Elravan.Common
{
    /// <summary>
    /// The game's clock, which the shared logic exposes: Unix time in milliseconds. Until Sync it
    /// runs on the device clock; Sync sets it to the server's time, and from then on it counts on
    /// from there with the device clock.
    /// </summary>
    public class TimeProvider
    {
        private long _offset;

        public bool ServerSynced { get; private set; }

        public void Sync(long serverTime)
        {
            _offset = serverTime - LocalTime();
            ServerSynced = true;
        }

        public long GetTime()
        {
            return LocalTime() + _offset;
        }

        public long GetServerTime()
        {
            return GetTime();
        }

        private static long LocalTime()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
