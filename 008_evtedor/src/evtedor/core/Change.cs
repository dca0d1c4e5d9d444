using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// One change made by a run of the logic. Each case is a sealed subclass whose constructor passes
	/// its index to the base Enum; the index must match the case's position in __hx_constructs.
	/// </summary>
	public class Change : global::haxe.lang.Enum {

		protected Change(int index) : base(index) {
		}

		protected static readonly string[] __hx_constructs = new string[]{"Set", "Delete", "UseService", "CreateService", "Stat", "ExecuteServerCommand", "ClientEvent"};

		public static Change Set(Array path, object newValue, object oldValue) { return new evtedor.core.Change_Set(path, newValue, oldValue); }
		public static Change Delete(Array path, object oldValue) { return new evtedor.core.Change_Delete(path, oldValue); }
		public static Change UseService(string id) { return new evtedor.core.Change_UseService(id); }
		public static Change CreateService(string type, string ownerType, string ownerId, object data) { return new evtedor.core.Change_CreateService(type, ownerType, ownerId, data); }
		public static Change Stat(object stat) { return new evtedor.core.Change_Stat(stat); }
		public static Change ExecuteServerCommand(string name, Array args) { return new evtedor.core.Change_ExecuteServerCommand(name, args); }
		public static Change ClientEvent(evtedor.client.ClientEvent @event) { return new evtedor.core.Change_ClientEvent(@event); }
	}

	/// <summary>
	/// Case index 0: the value now stored at path; oldValue, the one it replaced (null where there was none), is
	/// kept for DataStorage.undo and is not among the params.
	/// </summary>
	public sealed class Change_Set : evtedor.core.Change {
		public Change_Set(Array path, object newValue, object oldValue) : base(0) {
			this.path = path;
			this.newValue = newValue;
			this.oldValue = oldValue;
		}

		public readonly Array path;

		public readonly object newValue;

		public readonly object oldValue;

		public override Array getParams() {
			return new Array(new object[]{this.path, this.newValue});
		}

		public override string getTag() {
			return "Set";
		}
	}

	/// <summary>
	/// Case index 1: the value at path was removed; oldValue, that value, is kept for DataStorage.undo and is
	/// not among the params.
	/// </summary>
	public sealed class Change_Delete : evtedor.core.Change {
		public Change_Delete(Array path, object oldValue) : base(1) {
			this.path = path;
			this.oldValue = oldValue;
		}

		public readonly Array path;

		public readonly object oldValue;

		public override Array getParams() {
			return new Array(new object[]{this.path});
		}

		public override string getTag() {
			return "Delete";
		}
	}

	/// <summary>
	/// Case index 2: the service result with this id was applied and can be dropped by the server.
	/// </summary>
	public sealed class Change_UseService : evtedor.core.Change {
		public Change_UseService(string id) : base(2) {
			this.id = id;
		}

		public readonly string id;

		public override Array getParams() {
			return new Array(new object[]{this.id});
		}

		public override string getTag() {
			return "UseService";
		}
	}

	/// <summary>
	/// Case index 3: asks the server to create a service of this type for the owner, for example
	/// ("getClan", "user", userId, body).
	/// </summary>
	public sealed class Change_CreateService : evtedor.core.Change {
		public Change_CreateService(string type, string ownerType, string ownerId, object data) : base(3) {
			this.type = type;
			this.ownerType = ownerType;
			this.ownerId = ownerId;
			this.data = data;
		}

		public readonly string type;

		public readonly string ownerType;

		public readonly string ownerId;

		public readonly object data;

		public override Array getParams() {
			return new Array(new object[]{this.type, this.ownerType, this.ownerId, this.data});
		}

		public override string getTag() {
			return "CreateService";
		}
	}

	/// <summary>
	/// Case index 4: a statistics record for the server.
	/// </summary>
	public sealed class Change_Stat : evtedor.core.Change {
		public Change_Stat(object stat) : base(4) {
			this.stat = stat;
		}

		public readonly object stat;

		public override Array getParams() {
			return new Array(new object[]{this.stat});
		}

		public override string getTag() {
			return "Stat";
		}
	}

	/// <summary>
	/// Case index 5: a command only the server can run, sent with the batch that carries this run.
	/// </summary>
	public sealed class Change_ExecuteServerCommand : evtedor.core.Change {
		public Change_ExecuteServerCommand(string name, Array args) : base(5) {
			this.name = name;
			this.args = args;
		}

		public readonly string name;

		public readonly Array args;

		public override Array getParams() {
			return new Array(new object[]{this.name, this.args});
		}

		public override string getTag() {
			return "ExecuteServerCommand";
		}
	}

	/// <summary>
	/// Case index 6: an event for the client's views.
	/// </summary>
	public sealed class Change_ClientEvent : evtedor.core.Change {
		public Change_ClientEvent(evtedor.client.ClientEvent @event) : base(6) {
			this.@event = @event;
		}

		public readonly evtedor.client.ClientEvent @event;

		public override Array getParams() {
			return new Array(new object[]{this.@event});
		}

		public override string getTag() {
			return "ClientEvent";
		}
	}
}
