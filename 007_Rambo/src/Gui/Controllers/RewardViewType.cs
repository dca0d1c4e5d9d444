/*
 * Which reward view to show: competition, competition resources or a return reward.
 */
namespace Rambo.Gui.Controllers
{
    public enum RewardViewType
    {
        Competition,
        CompetitionResources,
        ReturnReward
    }
}
