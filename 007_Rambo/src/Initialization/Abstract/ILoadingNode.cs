/*
 * A loading step that runs as an RSG promise and exposes an error code and a loading-event flag.
 */
using RSG;

namespace Rambo.Initialization.Abstract {
    public interface ILoadingNode {
        bool SendLoadingEvent { get; }
        string ErrorCode { get; }
        IPromise Execute();
    }
}
