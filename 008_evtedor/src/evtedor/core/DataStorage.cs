using haxe.lang;
using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// The player's state: "self" holds the player's own data, "map" the map on screen and, on
	/// another player's map, "owner" that player. Every write is recorded as a Change.Set or
	/// Change.Delete on the transaction, so the client and the server can replay it.
	/// </summary>
	public class DataStorage : GenericDataStorage {
		public TransactionManager transaction;

		/// <summary>
		/// Set while a query runs: a query must not change the state, so any write throws.
		/// </summary>
		public bool writeLock;

		/// <summary>
		/// When set, writes under "map" are refused while the map on screen belongs to another
		/// player.
		/// </summary>
		public bool validateStorageModification;

		public DataStorage(TransactionManager transaction) {
			this.transaction = transaction;
			this.validateStorageModification = true;
		}

		/// <summary>
		/// The transaction's change list, for modules that record their own changes next to the
		/// storage writes.
		/// </summary>
		public Array changes {
			get { return this.transaction.changes; }
		}

		public override void _set(Array path, object value) {
			this.checkModification(path, value);
			// The wrappers dispatch a change only into keys that exist: where parents are missing, the change
			// is recorded at the first missing level, with the new subtree.
			int level = 1;
			while (level < path.length && GenericDataStorage.getPath(this.data, path.slice(0, level)) != null) {
				level++;
			}
			Array changed = path.slice(0, level);
			object old = GenericDataStorage.getPath(this.data, changed);
			base._set(path, value);
			// The change keeps a copy of the value as it was set, in the form parsed JSON has (Array<object>,
			// DynamicObject), as the client's data wrappers read the state.
			this.transaction.changes.push(Change.Set(changed, CopyObject.copyObjectDynamic(GenericDataStorage.getPath(this.data, changed)), old));
		}

		public override void _delete(Array path) {
			this.checkModification(path, null);
			// Under a parent that does not exist nothing is removed, and no change is recorded.
			if (GenericDataStorage.getPath(this.data, path.slice(0, path.length - 1)) == null) {
				return;
			}
			object old = GenericDataStorage.getPath(this.data, path);
			base._delete(path);
			this.transaction.changes.push(Change.Delete(path.copy(), old));
		}

		/// <summary>
		/// Takes back the writes recorded in changes, the last first, without recording them: a refused
		/// command leaves the state as it found it.
		/// </summary>
		public virtual void undo(Array changes) {
			for (int i = changes.length - 1; i >= 0; i--) {
				Change_Set set = changes.__get(i) as Change_Set;
				Change_Delete delete = changes.__get(i) as Change_Delete;
				if (set != null && set.oldValue == null) {
					base._delete(set.path);
				}
				else if (set != null) {
					base._set(set.path, set.oldValue);
				}
				else if (delete != null && delete.oldValue != null) {
					Array array = GenericDataStorage.getPath(this.data, delete.path.slice(0, delete.path.length - 1)) as Array;
					if (array != null) {
						array.insert(Runtime.toInt(delete.path.__get(delete.path.length - 1)), delete.oldValue);
					}
					else {
						base._set(delete.path, delete.oldValue);
					}
				}
			}
		}

		void checkModification(Array path, object value) {
			if (this.writeLock) {
				throw HaxeException.wrap(Runtime.concat("Storage is locked, can't modify ", path.join(".")));
			}
			if (this.validateStorageModification && Runtime.toString(path.__get(0)) == "map" && Reflect.hasField(this.data, "owner")) {
				// The map is the player's when its owner is the player; for a write of map.owner, the owner it sets.
				object owner = path.length == 2 && Runtime.toString(path.__get(1)) == "owner" ? value : GenericDataStorage.getPath(this.data, new Array(new object[]{"map", "owner"}));
				if (owner == null || Runtime.toString(owner) != Runtime.toString(GenericDataStorage.getPath(this.data, new Array(new object[]{"self", "userId"})))) {
					throw HaxeException.wrap(Runtime.concat("Can't modify another player's map: ", path.join(".")));
				}
			}
		}
	}
}
