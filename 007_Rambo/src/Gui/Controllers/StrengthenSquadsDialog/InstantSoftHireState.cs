/*
 * Mutable state for an instant soft hire option, which is available by default and has no action
 * until one is set.
 */
namespace Rambo.Gui.Controllers.StrengthenSquadsDialog
{
	public class InstantSoftHireState
	{
		public enum ActionType
		{
			Ads,
			Transition,
			Vip,
			None
		}

		public InstantSoftHireState()
		{
			Available = true;
			Action = ActionType.None;
		}

		public bool Available { get; set; }
		public ActionType Action { get; set; }
	}
}
