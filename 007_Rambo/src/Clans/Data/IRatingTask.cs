using Elravan.Common;

namespace Rambo.Clans.Data
{
    /// <summary>
    /// A request of the tops and clan lists; such tasks run one after another in a queue.
    /// </summary>
    public interface IRatingTask : ITask<IRatingTask>
    {
    }
}
