/*
 * Reports whether the app is paused and an optional resume time.
 */
using Elravan.Common;

namespace Rambo.Services {
    public interface IApplicationPauseProvider : IServiceBase {
        bool IsPause { get; }
        double? ResumeTime { get; }
    }
}
