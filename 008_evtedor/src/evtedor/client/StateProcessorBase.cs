/*
 * Holds the data storage, definitions, map storage, clan processor and transaction manager for
 * client state, and loads and exports state as JSON. The constructor wires them together: the
 * storage is built on the transaction manager with modification validation turned off, and the map
 * storage is built over that storage and the defs. setDefs also sets the static
 * CastTools.defTypeRegistry and cellDefs, so code that reads those depends on setDefs having run.
 */
namespace evtedor.client {
	public class StateProcessorBase {
		public    StateProcessorBase() {
			this.transaction = new global::evtedor.core.TransactionManager();
			this.clanProcessor = new global::evtedor.client.ClanStateProcessor();
			this.storage = new global::evtedor.core.DataStorage(this.transaction);
			// Turns off modification validation on the storage created here.
			this.storage.validateStorageModification = false;
			this.defs = new global::evtedor.core.DefStorage();
			this.mapStorage = new global::evtedor.TestMapStorage(((global::evtedor.core.GenericDataStorage) (this.storage) ), this.defs);
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.client.ClanStateProcessor clanProcessor;
		
		public global::evtedor.core.TransactionManager transaction;
		
		/// <summary>
		/// Parses the JSON string and replaces the storage data with the result.
		/// </summary>
		public virtual void setState (string state) {
			object stateObject = new global::haxe.format.JsonParser(state).parseRec();
			this.storage.setData(stateObject);
		}
		
		
		public virtual void useStorage (global::evtedor.core.DataStorage storage) {
			this.storage = storage;
		}
		
		
		/// <summary>
		/// Hands the same defs to the clan processor so both read one definition store.
		/// </summary>
		public virtual void useDefs (global::evtedor.core.DefStorage defs) {
			this.defs = defs;
			this.clanProcessor.useDefs(defs);
		}
		
		
		public virtual void setDefs (string defsdata) {
			object defsobject = new global::haxe.format.JsonParser(defsdata).parseRec();
			// defTypeRegistry is set from the parsed _defIdToDef field before the defs are stored.
			global::evtedor.CastTools.defTypeRegistry = global::haxe.lang.Runtime.getField(defsobject, "_defIdToDef", 1904399113, true);
			this.defs.setData(defsobject);
			// cellDefs is read from globalMap.cells after setData, so it reflects the newly loaded
			// defs.
			global::evtedor.CastTools.cellDefs = this.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells"}));
			this.clanProcessor.useDefs(this.defs);
		}
		
		
		/// <summary>
		/// Serializes the current storage data with JsonPrinter using its default replacer and
		/// indentation.
		/// </summary>
		public virtual string getState () {
			return global::haxe.format.JsonPrinter.print(this.storage.data, null, null);
		}
		
	}
}
