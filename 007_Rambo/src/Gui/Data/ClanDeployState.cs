/*
 * Clan deploy state: success, fail, available or unavailable.
 */
namespace Rambo.Gui.Data {
	
	public enum ClanDeployState {
		Success,
		Fail,
		Available,
		Unavailable
	}
}
