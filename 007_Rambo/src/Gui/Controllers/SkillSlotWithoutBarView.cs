
/*
 * Skill slot view bound to a definition view model, with no extras.
 */
namespace Rambo.Gui.Controllers
{
	public class SkillSlotWithoutBarView : SkillSlotItemView<SkillSlotOnDefViewModel>
	{
	}
}
