namespace evtedor.core {
	/// <summary>
	/// A provider for tools that never draw: every number is 0.
	/// </summary>
	public class DummyRandomProvider : RandomProvider {
		public DummyRandomProvider() {
		}

		public virtual double random() {
			return 0;
		}
	}
}
