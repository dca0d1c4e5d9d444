using System;

namespace Elravan.Common
{
    /// <summary>
    /// A unit of work a TaskQueue runs: Start begins it, and it reports the end through Complete or
    /// Error with itself as the argument. Stop cancels it without either callback.
    /// </summary>
    public interface ITask<T>
    {
        Action<T> Complete { get; set; }
        Action<T> Error { get; set; }
        void Start();
        void Stop();
    }
}
