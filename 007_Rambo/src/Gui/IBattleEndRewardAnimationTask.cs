using Elravan.Common;

namespace Rambo.Gui
{
    /// <summary>
    /// A step of the reward show after a battle or a purchase (a chest opening, hero parts added),
    /// run one after another by the open chest queue.
    /// </summary>
    public interface IBattleEndRewardAnimationTask : ITask<IBattleEndRewardAnimationTask>
    {
    }
}
