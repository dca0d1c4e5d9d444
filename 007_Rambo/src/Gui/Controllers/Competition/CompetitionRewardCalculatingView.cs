/*
 * A view with no logic of its own, loaded from its resource path.
 */
namespace Rambo.Gui.Controllers.Competition
{
	[Resource("Gui/Competition/RewardCalculating")]
	public class CompetitionRewardCalculatingView : GuiView<ViewModelBase>
	{
	}
}
