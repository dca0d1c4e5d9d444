
/*
 * Hero-card skill slot with the same behaviour as the barless definition slot.
 */
namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Heroes/HeroCardSkillSlotItem")]
	public class HeroCardSkillSlotView : SkillSlotWithoutBarView
	{
	}
}
