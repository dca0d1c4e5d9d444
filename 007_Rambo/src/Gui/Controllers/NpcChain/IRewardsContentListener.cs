/*
 * Receives a hero click from rewards content, given the hero's definition id.
 */
namespace Rambo.Gui.Controllers.NpcChain {
    public interface IRewardsContentListener {
        void HeroClicked(string defId);
    }
}
