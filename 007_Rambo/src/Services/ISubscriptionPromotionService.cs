/*
 * A subscription promotion service with an Initialize entry point.
 */
using Elravan.Common;

namespace Rambo.Services {
    public interface ISubscriptionPromotionService : IServiceBase {
        void Initialize();
    }
}
