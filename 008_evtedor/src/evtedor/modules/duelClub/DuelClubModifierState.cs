namespace evtedor.modules.duelClub
{
	/// <summary>
	/// How a duel club modifier slot stands against the player's last look at it: not known yet,
	/// new, changed since, or passed.
	/// </summary>
	public enum DuelClubModifierState
	{
		Unknown,
		New,
		Changed,
		Passed
	}
}
