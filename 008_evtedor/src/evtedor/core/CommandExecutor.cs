using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// Runs one named player command at a time stamp and returns its result.
	/// </summary>
	public interface CommandExecutor {
		object execute(double time, string name, Array args);
	}
}
