namespace evtedor.modules {
	/// <summary>
	/// Where an event or an npc chain is in its activity: not started yet, running (Started; Active
	/// for an event's stage), results being counted, rewards being handed out, over.
	/// </summary>
	public enum EventPeriod {
		Expected,
		Started,
		Active,
		Calculating,
		Rewarding,
		Passed
	}
}
