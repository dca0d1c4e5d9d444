using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// The clan chat lives on the server: the rules only ask it to send what a command posts.
	/// </summary>
	public class ChatModule : global::haxe.lang.HxObject {
		public evtedor.core.TransactionManager transaction;

		public ChatModule(evtedor.core.TransactionManager transaction) {
			this.transaction = transaction;
		}

		public virtual void sendMessage(object message) {
			this.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand("sendChatMessage", new Array(new object[]{message})));
		}
	}
}
