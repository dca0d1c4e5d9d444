namespace evtedor.battle {
	/// <summary>
	/// Timing and reach of an action's effect, for the viewer that draws it.
	/// </summary>
	public interface IFxDataProvider {
		int getDelay();
		
		int getDuration();
		
		int getPeriod();
		
		double getRealRange();
		
	}
}
