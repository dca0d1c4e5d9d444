using Elravan.Common;
using ScientificRevenuePlugin;

namespace Rambo.Services.ModelServices
{
    /// <summary>
    /// The revenue service behind the payment walls: its session starts at the start of the game,
    /// and its notifier hears of the shop's events.
    /// </summary>
    public interface IScientificRevenueService : IModelService, IResettable
    {
        void StartSession();

        ISrNotifier Notifier { get; }
    }
}
