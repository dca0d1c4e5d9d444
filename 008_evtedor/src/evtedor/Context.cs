using haxe.lang;
using haxe.root;
using evtedor.core;

namespace evtedor {
	/// <summary>
	/// One game session over one player's state: the storage and defs, the modules built on them,
	/// the transaction that collects the changes of each run, and the services waiting to be used.
	/// The client and the server run the same commands on the same state, and compare the hash of
	/// the changes each run made.
	/// </summary>
	public class Context : HxObject {
		public DataStorage storage;
		public DefStorage defs;
		public evtedor.modules.Modules modules;
		public TransactionManager transaction;
		public evtedor.StateMapStorage mapStorage;
		public evtedor.CommandEvents commandEvents;
		public TransactionManager serverCommands;
		public evtedor.services.ServiceProcessor serviceProcessor;
		public CommandExecutor commands;

		/// <summary>
		/// Builds an empty session with its modules; init loads the state into it. The logic's traces go to logger.
		/// </summary>
		public Context(Logger logger) {
			Trace.setupTrace(logger);
			this.transaction = new TransactionManager();
			this.serverCommands = this.transaction;
			this.storage = new DataStorage(this.transaction);
			this.defs = new DefStorage();
			this.serviceProcessor = new evtedor.services.ServiceProcessor(this.transaction);
			// The modules stand from the start over the storages, since the client's queries take their
			// sub-queries from them before the state arrives; they read the storages when they run.
			this.modules = new evtedor.modules.Modules();
			this.modules.init(this, this.serviceProcessor);
			this.mapStorage = this.modules.mapStorage;
			this.commandEvents = this.modules.commandEvents;
		}

		/// <summary>
		/// Whether the storage refuses writes to another player's map. A service that may change such
		/// a map switches it off for its own writes only.
		/// </summary>
		public bool validateStorageModification {
			get { return this.storage.validateStorageModification; }
			set { this.storage.validateStorageModification = value; }
		}

		/// <summary>
		/// The id the server checks to know that it runs the same logic as this client.
		/// </summary>
		public static string getBuildId() {
			return Context.BUILD_ID;
		}

		public static readonly string BUILD_ID = "evtedor-1";

		/// <summary>
		/// Loads the state and the defs into the storages the modules run on, and queues the services
		/// that arrived with the state.
		/// </summary>
		public virtual void init(object state, object defs, Array services) {
			this.storage.setData(state);
			// The defs carry the registry of their def classes, as StateProcessorBase.setDefs reads it.
			CastTools.defTypeRegistry = Runtime.getField(defs, "_defIdToDef", 1904399113, true);
			this.defs.setData(defs);
			CastTools.cellDefs = this.defs._get(new Array(new object[]{"globalMap", "cells"}));
			this.transaction.changes = new Array(new object[0]);
			this.commands = new Commands(this);
			this.addServices(services);
		}

		/// <summary>
		/// Runs one command and returns {result, changes, hash, changesDescription}. The command
		/// first records its id as the last command of the state, so the client and the server
		/// number the next one alike. A command is all or nothing: when the rules refuse it, its
		/// writes, the id among them, go back and it leaves no changes.
		/// </summary>
		public virtual object execute(int commandId, double time, string name, Array args) {
			this.transaction.changes = new Array(new object[0]);
			object result;
			try {
				this.storage._set(new Array(new object[]{"self", "options", "lastCommandId"}), commandId);
				result = this.commands.execute(time, name, args);
			}
			catch (System.Exception) {
				this.storage.undo(this.transaction.changes);
				this.transaction.changes = new Array(new object[0]);
				throw;
			}
			Array changes = this.transaction.changes;
			string description = Context.describeChanges(changes);
			return new DynamicObject(new int[]{142895325, 1288483075, 1913444537}, new object[]{result, changes, description}, new int[]{1158164430}, new double[]{Utils.hash(description)});
		}

		/// <summary>
		/// One line a change: its tag and its parameters written by OrderedSerializer, so the same
		/// changes give the same text everywhere.
		/// </summary>
		public static string describeChanges(Array changes) {
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			for (int i = 0; i < changes.length; i++) {
				Change change = (Change) changes.__get(i);
				text.Append(change.getTag()).Append(' ').Append(OrderedSerializer.run(change.getParams())).Append('\n');
			}
			return text.ToString();
		}

		/// <summary>
		/// Back on the player's own map: the roots in state replace the stored ones, and the owner of
		/// the map left is dropped.
		/// </summary>
		public virtual Array switchToSelf(object state) {
			Array changes = this.replaceRoots(state);
			if (Reflect.hasField(this.storage.data, "owner") && !Reflect.hasField(state, "owner")) {
				this.applyUnchecked(new Array(new object[]{"owner"}), null, false);
			}
			return changes;
		}

		/// <summary>
		/// On another player's map: state holds that map and its owner, which replace the stored
		/// roots; the player's own data stays.
		/// </summary>
		public virtual Array switchToOther(object state) {
			return this.replaceRoots(state);
		}

		public virtual void addServices(Array services) {
			this.serviceProcessor.addServices(new Array<object>(services.toNative()));
		}

		/// <summary>
		/// Applies changes the server made, each {path, value}; one without a value deletes its path.
		/// Returns them as Set and Delete changes for the client's data.
		/// </summary>
		public virtual Array applyChanges(Array changes) {
			this.transaction.changes = new Array(new object[0]);
			for (int i = 0; i < changes.length; i++) {
				object change = changes.__get(i);
				bool set = Reflect.hasField(change, "value");
				this.applyUnchecked((Array) Reflect.field(change, "path"), set ? Reflect.field(change, "value") : null, set);
			}
			return this.transaction.changes;
		}

		Array replaceRoots(object state) {
			this.transaction.changes = new Array(new object[0]);
			// In the order the client reads them: the map's change reads its owner and the player.
			string[] roots = new string[]{"owner", "self", "map"};
			for (int i = 0; i < roots.Length; i++) {
				if (Reflect.hasField(state, roots[i])) {
					this.applyUnchecked(new Array(new object[]{roots[i]}), Reflect.field(state, roots[i]), true);
				}
			}
			return this.transaction.changes;
		}

		/// <summary>
		/// State that comes from the server is written whatever map is on screen.
		/// </summary>
		void applyUnchecked(Array path, object value, bool set) {
			bool validate = this.storage.validateStorageModification;
			this.storage.validateStorageModification = false;
			try {
				if (set) {
					this.storage._set(path, value);
				}
				else {
					this.storage._delete(path);
				}
			}
			finally {
				this.storage.validateStorageModification = validate;
			}
		}
	}
}
