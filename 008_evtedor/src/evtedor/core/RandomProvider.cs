namespace evtedor.core {
	/// <summary>
	/// A source of random numbers in [0, 1).
	/// </summary>
	public interface RandomProvider {
		double random();
	}
}
