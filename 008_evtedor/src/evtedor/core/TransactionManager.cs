using haxe.lang;
using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// Collects the changes of one run of the logic: storage writes, used and created services,
	/// stats, server commands and client events, in the order they happened. Several modules are
	/// given this one instance under other names (serverCommands, clientEvents, statReporter).
	/// </summary>
	public class TransactionManager : HxObject {
		public Array changes;

		public TransactionManager() {
			this.changes = new Array(new object[0]);
		}
	}
}
