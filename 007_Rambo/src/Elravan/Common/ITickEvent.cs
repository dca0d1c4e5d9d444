using System;

namespace Elravan.Common
{
    /// <summary>
    /// A scheduled callback; Dispose cancels it.
    /// </summary>
    public interface ITickEvent : IDisposable
    {
        /// <summary>
        /// The game time of the next call.
        /// </summary>
        double ExpiresAt { get; }
    }
}
