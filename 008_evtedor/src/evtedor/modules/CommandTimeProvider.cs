namespace evtedor.modules {
	/// <summary>
	/// The time of the command being run, for the parts built before any command (statues) that
	/// need it later.
	/// </summary>
	public class CommandTimeProvider : global::haxe.lang.HxObject {
		public double time;

		public CommandTimeProvider() {
		}
	}
}
