/*
 * Keeps a per-definition record of the highest item level on the player's primary owned map, and
 * answers whether the current map is the primary or primary owned one. It also looks up
 * subscription tier definitions, wraps a generic data store as a map store for tests, and picks a
 * value from a numerically keyed range table. MapItemLevelListener filters item events and writes
 * or deletes self.levels entries in DataStorage, but only when the function it was given returns
 * true; MapQueries.isPrimaryOwnedMap has the matching no-argument shape. Data is read through
 * dynamic field lookups on storage.data. A missing parent is treated as absent, while some
 * required strings throw when null.
 */
#pragma warning disable CS0109

namespace evtedor._StateMapStorage {
	/// <summary>
	/// Reacts to map item events by maintaining self.levels, keyed by each item's defId, in the
	/// shared DataStorage.
	/// </summary>
	public class MapItemLevelListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.IMapChangeListener {
		
		public MapItemLevelListener(global::haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// isPrimaryOwnedMap is called with no arguments at event time, so the answer reflects the
		/// storage state at that moment rather than at construction.
		/// </summary>
		public MapItemLevelListener(global::evtedor.core.DataStorage storage, global::haxe.lang.Function isPrimaryOwnedMap) {
			unchecked {
				#line 5 "src/rambo/StateMapStorage.hx"
				global::evtedor._StateMapStorage.MapItemLevelListener.__hx_ctor_rambo__StateMapStorage_MapItemLevelListener(this, storage, isPrimaryOwnedMap);
			}
		}
		
		protected static void __hx_ctor_rambo__StateMapStorage_MapItemLevelListener(global::evtedor._StateMapStorage.MapItemLevelListener __hx_this, global::evtedor.core.DataStorage storage, global::haxe.lang.Function isPrimaryOwnedMap) {
			unchecked {
				#line 6 "src/rambo/StateMapStorage.hx"
				__hx_this.storage = storage;
				#line 7 "src/rambo/StateMapStorage.hx"
				__hx_this.isPrimaryOwnedMap = isPrimaryOwnedMap;
			}
		}
		
		public global::evtedor.core.DataStorage storage;
		
		public global::haxe.lang.Function isPrimaryOwnedMap;
		
		/// <summary>
		/// Walks self, then levels, then the defId key, yielding null wherever a parent is missing.
		/// It writes only when there is no record or the item's level is strictly higher. For
		/// example, with a recorded 3, level 5 writes 5, while level 2 or 3 changes nothing.
		/// </summary>
		public virtual void updateMapItemLevel(object item) {
			unchecked {
				#line 10 "src/rambo/StateMapStorage.hx"
				if (global::haxe.lang.Runtime.toBool(this.isPrimaryOwnedMap.__hx_invoke0_o())) {
					#line 11 "src/rambo/StateMapStorage.hx"
					object a = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					#line 11 "src/rambo/StateMapStorage.hx"
					object b = ( ( a != null ) ? ( global::haxe.lang.Runtime.getField(a, "levels", 609205871, true) ) : (default(object)) );
					#line 11 "src/rambo/StateMapStorage.hx"
					object c = ( ( b != null ) ? ( global::haxe.root.Reflect.field(b, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))) ) : (default(object)) );
					#line 11 "src/rambo/StateMapStorage.hx"
					// The item level is read as a number and truncated to int before the
					// comparison. The stored value goes through Runtime.toInt.
					if (( ( c == default(object) ) || ( ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ) > global::haxe.lang.Runtime.toInt(c) ) )) {
						#line 12 "src/rambo/StateMapStorage.hx"
						// A fresh path array is built on every write. The value written is the raw
						// level read from the item, not the truncated int.
						this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "levels", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}), global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true));
					}
				}
			}
		}
		
		
		public virtual void itemAdded(object item) {
			unchecked {
				#line 25 "src/rambo/StateMapStorage.hx"
				// Items still in the building state are skipped here. Their level is recorded
				// later, when itemStateChanged sees building turn into idle.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building" )) {
					#line 26 "src/rambo/StateMapStorage.hx"
					return;
				}
				#line 29 "src/rambo/StateMapStorage.hx"
				this.updateMapItemLevel(item);
			}
		}
		
		
		public virtual void itemRemoved(object item) {
			unchecked {
				#line 38 "src/rambo/StateMapStorage.hx"
				// Removals are ignored unless the current map is the primary owned one.
				if (!(global::haxe.lang.Runtime.toBool(this.isPrimaryOwnedMap.__hx_invoke0_o()))) {
					#line 39 "src/rambo/StateMapStorage.hx"
					return;
				}
				#line 42 "src/rambo/StateMapStorage.hx"
				object a = global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true);
				#line 42 "src/rambo/StateMapStorage.hx"
				object b = ( ( a != null ) ? ( global::haxe.lang.Runtime.getField(a, "items", 1108126720, true) ) : (default(object)) );
				#line 42 "src/rambo/StateMapStorage.hx"
				// The item id is truncated to int and turned into a string key for map.items; for
				// example, 42 becomes "42". A present entry leaves self.levels untouched.
				object c = ( ( b != null ) ? ( global::haxe.root.Reflect.field(b, global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(item, "itemId", 151629774, true)) )) ))) ) : (default(object)) );
				#line 42 "src/rambo/StateMapStorage.hx"
				if ((c == default(object))) {
					#line 43 "src/rambo/StateMapStorage.hx"
					// The record is keyed by defId alone, and no other items are examined before
					// it is deleted.
					this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "levels", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
				}
			}
		}
		
		
		/// <summary>
		/// oldLevel is not used. The comparison is made against the stored record, and, unlike
		/// itemAdded, no building-state check is applied.
		/// </summary>
		public virtual void itemLevelChanged(object item, int oldLevel) {
			unchecked {
				#line 49 "src/rambo/StateMapStorage.hx"
				this.updateMapItemLevel(item);
			}
		}
		
		
		/// <summary>
		/// Only the building to idle transition triggers an update. Any other transition, including
		/// entering building, leaves levels alone.
		/// </summary>
		public virtual void itemStateChanged(object item, object oldState) {
			unchecked {
				#line 58 "src/rambo/StateMapStorage.hx"
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(oldState, "stateId", 912399436, true)) == "building" ) && ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "idle" ) )) {
					#line 59 "src/rambo/StateMapStorage.hx"
					this.updateMapItemLevel(item);
				}
			}
		}
		
		
		/// <summary>
		/// Moving an item does not affect the level record, so the body is empty.
		/// </summary>
		public virtual void itemMoved(object item) {
			unchecked {
				#line 66 "src/rambo/StateMapStorage.hx"
				{
				}
			}
		}
		
		
		/// <summary>
		/// Both fields can be replaced dynamically. A value of the wrong type makes the cast throw.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 344866959:
				{
					this.isPrimaryOwnedMap = ((global::haxe.lang.Function) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 344866959:
				{
					return this.isPrimaryOwnedMap;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 206647840:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "itemMoved", 206647840)) );
				}
				
				
				case 144021654:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "itemStateChanged", 144021654)) );
				}
				
				
				case 698948995:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "itemLevelChanged", 698948995)) );
				}
				
				
				case 1359125197:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "itemRemoved", 1359125197)) );
				}
				
				
				case 472857261:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "itemAdded", 472857261)) );
				}
				
				
				case 2139838686:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateMapItemLevel", 2139838686)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// The listener methods return nothing, so matched cases break out and the method returns
		/// null. Unknown names go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 206647840:
				{
					this.itemMoved(dynargs[0]);
					break;
				}
				
				
				case 144021654:
				{
					this.itemStateChanged(dynargs[0], dynargs[1]);
					break;
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs[0], global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 1359125197:
				{
					this.itemRemoved(dynargs[0]);
					break;
				}
				
				
				case 472857261:
				{
					this.itemAdded(dynargs[0]);
					break;
				}
				
				
				case 2139838686:
				{
					this.updateMapItemLevel(dynargs[0]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("isPrimaryOwnedMap");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor {
	/// <summary>
	/// Answers ownership questions about the current map by reading the map, self and owner
	/// subtrees of DataStorage.
	/// </summary>
	public class MapQueries : global::haxe.lang.HxObject {
		
		public MapQueries(global::haxe.lang.EmptyObject empty) {
		}
		
		public MapQueries(global::evtedor.core.DataStorage storage) {
			unchecked {
				#line 6 "src/rambo/MapQueries.hx"
				global::evtedor.MapQueries.__hx_ctor_rambo_MapQueries(this, storage);
			}
		}
		
		protected static void __hx_ctor_rambo_MapQueries(global::evtedor.MapQueries __hx_this, global::evtedor.core.DataStorage storage) {
			unchecked {
				#line 7 "src/rambo/MapQueries.hx"
				__hx_this.storage = storage;
			}
		}
		
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Returns false when map or map.owner is missing. Otherwise self.userId must exist or an
		/// exception is thrown. When the owner equals userId, map.id is compared with
		/// self.primaryMap, and both must be non-null or an exception is thrown. Example: owner
		/// "u1", userId "u1", id "m2", primaryMap "m2" gives true, while owner "u2" gives false
		/// without reading id.
		/// </summary>
		public virtual bool isPrimaryOwnedMap() {
			unchecked {
				#line 197 "src/rambo/MapQueries.hx"
				#line 197 "src/rambo/MapQueries.hx"
				global::evtedor.MapQueries _gthis = this;
				#line 197 "src/rambo/MapQueries.hx"
				bool result = default(bool);
				#line 198 "src/rambo/MapQueries.hx"
				object a = global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true);
				#line 198 "src/rambo/MapQueries.hx"
				string b = ( ( a != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(a, "owner", 947296307, true)) ) : (default(string)) );
				#line 198 "src/rambo/MapQueries.hx"
				if (( b != default(string) )) {
					#line 199 "src/rambo/MapQueries.hx"
					object c = global::haxe.lang.Runtime.getField(_gthis.storage.data, "self", 1280347020, true);
					#line 199 "src/rambo/MapQueries.hx"
					string d = ( ( c != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(c, "userId", 1106197254, true)) ) : (default(string)) );
					#line 199 "src/rambo/MapQueries.hx"
					string e = default(string);
					#line 199 "src/rambo/MapQueries.hx"
					if (( d != default(string) )) {
						#line 199 "src/rambo/MapQueries.hx"
						e = d;
					}
					else {
						#line 199 "src/rambo/MapQueries.hx"
						// This throw can happen only after an owner was found. A map with no owner
						// returns false before self is read.
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:202: characters 38-69)");
					}
					#line 199 "src/rambo/MapQueries.hx"
					if (( b == e )) {
						#line 201 "src/rambo/MapQueries.hx"
						object f = global::haxe.lang.Runtime.getField(_gthis.storage.data, "map", 5442204, true);
						#line 201 "src/rambo/MapQueries.hx"
						string g = ( ( f != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(f, "id", 23515, true)) ) : (default(string)) );
						#line 201 "src/rambo/MapQueries.hx"
						string h = default(string);
						#line 201 "src/rambo/MapQueries.hx"
						if (( g != default(string) )) {
							#line 201 "src/rambo/MapQueries.hx"
							h = g;
						}
						else {
							#line 201 "src/rambo/MapQueries.hx"
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:204: characters 27-53)");
						}
						#line 201 "src/rambo/MapQueries.hx"
						object i = global::haxe.lang.Runtime.getField(_gthis.storage.data, "self", 1280347020, true);
						#line 201 "src/rambo/MapQueries.hx"
						string j = ( ( i != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(i, "primaryMap", 1995130874, true)) ) : (default(string)) );
						#line 201 "src/rambo/MapQueries.hx"
						string k = default(string);
						#line 201 "src/rambo/MapQueries.hx"
						if (( j != default(string) )) {
							#line 201 "src/rambo/MapQueries.hx"
							k = j;
						}
						else {
							#line 201 "src/rambo/MapQueries.hx"
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:204: characters 57-92)");
						}
						#line 201 "src/rambo/MapQueries.hx"
						result = ( h == k );
					}
					else {
						#line 199 "src/rambo/MapQueries.hx"
						result = false;
					}
				}
				else {
					#line 198 "src/rambo/MapQueries.hx"
					result = false;
				}
				#line 197 "src/rambo/MapQueries.hx"
				return result;
			}
		}
		
		
		/// <summary>
		/// Short-circuits to true for the primary owned map. Otherwise it compares map.id with the
		/// top-level owner.primaryMap, not self or map.owner.
		/// </summary>
		public virtual bool isPrimaryMap() {
			unchecked {
				#line 212 "src/rambo/MapQueries.hx"
				if (this.isPrimaryOwnedMap()) {
					#line 214 "src/rambo/MapQueries.hx"
					return true;
				}
				#line 217 "src/rambo/MapQueries.hx"
				bool result = default(bool);
				#line 217 "src/rambo/MapQueries.hx"
				object a = global::haxe.lang.Runtime.getField(this.storage.data, "owner", 947296307, true);
				#line 217 "src/rambo/MapQueries.hx"
				string b = ( ( a != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(a, "primaryMap", 1995130874, true)) ) : (default(string)) );
				#line 217 "src/rambo/MapQueries.hx"
				// A missing owner or primaryMap gives false. When primaryMap exists, map.id must
				// be non-null or an exception is thrown.
				if (( b != default(string) )) {
					#line 218 "src/rambo/MapQueries.hx"
					object c = global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true);
					#line 218 "src/rambo/MapQueries.hx"
					string d = ( ( c != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(c, "id", 23515, true)) ) : (default(string)) );
					#line 218 "src/rambo/MapQueries.hx"
					string e = default(string);
					#line 218 "src/rambo/MapQueries.hx"
					if (( d != default(string) )) {
						#line 218 "src/rambo/MapQueries.hx"
						e = d;
					}
					else {
						#line 218 "src/rambo/MapQueries.hx"
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/StateMapStorage.hx:217: characters 33-59)");
					}
					#line 218 "src/rambo/MapQueries.hx"
					result = ( e == b );
				}
				else {
					#line 217 "src/rambo/MapQueries.hx"
					result = false;
				}
				#line 212 "src/rambo/MapQueries.hx"
				return result;
			}
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1225420932:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isPrimaryMap", 1225420932)) );
				}
				
				
				case 344866959:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isPrimaryOwnedMap", 344866959)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1225420932:
				{
					return this.isPrimaryMap();
				}
				
				
				case 344866959:
				{
					return this.isPrimaryOwnedMap();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace evtedor {
	public class SubscriptionTools : global::haxe.lang.HxObject {
		
		public SubscriptionTools(global::haxe.lang.EmptyObject empty) {
		}
		
		public SubscriptionTools() {
			unchecked {
				#line 3 "src/rambo/SubscriptionTools.hx"
				global::evtedor.SubscriptionTools.__hx_ctor_rambo_SubscriptionTools(this);
			}
		}
		
		protected static void __hx_ctor_rambo_SubscriptionTools(global::evtedor.SubscriptionTools __hx_this) {
		}
		
		
		/// <summary>
		/// Reads the definition at subscriptions/&lt;subscriptionId&gt; and throws when it is
		/// absent. It then indexes that definition's tiers array by tierLevel, truncated to int.
		/// </summary>
		public static object getTierDef(object link, global::evtedor.core.DefStorage defs) {
			unchecked {
				#line 5 "src/rambo/SubscriptionTools.hx"
				object def = defs._get(new global::haxe.root.Array<object>(new object[]{"subscriptions", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(link, "subscriptionId", 2006253656, true))}));
				#line 8 "src/rambo/SubscriptionTools.hx"
				if ((def == default(object))) {
					#line 8 "src/rambo/SubscriptionTools.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/SubscriptionTools.hx:8: characters 16-67)");
				}
				#line 8 "src/rambo/SubscriptionTools.hx"
				return ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(def, "tiers", 271563025, true)) )[((int) (global::haxe.lang.Runtime.getField_f(link, "tierLevel", 223077634, true)) )];
			}
		}
		
	}
}

namespace evtedor {
	/// <summary>
	/// A MapStorage whose root and writes are redirected into the map subtree of a
	/// GenericDataStorage.
	/// </summary>
	public class TestMapStorage : global::evtedor.MapStorage {
		
		public TestMapStorage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		public TestMapStorage(global::evtedor.core.GenericDataStorage storage, global::evtedor.core.DefStorage defs) : base(global::haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				#line 12 "src/rambo/TestMapStorage.hx"
				global::evtedor.TestMapStorage.__hx_ctor_rambo_TestMapStorage(this, storage, defs);
			}
		}
		
		protected static void __hx_ctor_rambo_TestMapStorage(global::evtedor.TestMapStorage __hx_this, global::evtedor.core.GenericDataStorage storage, global::evtedor.core.DefStorage defs) {
			unchecked {
				#line 13 "src/rambo/TestMapStorage.hx"
				// The base MapStorage is initialised with defs before the storage field is
				// assigned.
				global::evtedor.MapStorage.__hx_ctor_rambo_MapStorage(__hx_this, defs);
				#line 14 "src/rambo/TestMapStorage.hx"
				__hx_this.storage = storage;
			}
		}
		
		public global::evtedor.core.GenericDataStorage storage;
		
		public override object getRoot() {
			unchecked {
				#line 17 "src/rambo/TestMapStorage.hx"
				return global::haxe.lang.Runtime.getField(this.storage.data, "map", 5442204, true);
			}
		}
		
		
		/// <summary>
		/// unshift edits the caller's array in place, so after the call path starts with "map".
		/// Reusing the same array for a second call would add the prefix twice.
		/// </summary>
		public override void _set(global::haxe.root.Array path, object value) {
			unchecked {
				#line 21 "src/rambo/TestMapStorage.hx"
				path.unshift("map");
				#line 22 "src/rambo/TestMapStorage.hx"
				this.storage._set(path, value);
			}
		}
		
		
		public override void _delete(global::haxe.root.Array path) {
			unchecked {
				#line 26 "src/rambo/TestMapStorage.hx"
				path.unshift("map");
				#line 27 "src/rambo/TestMapStorage.hx"
				this.storage._delete(path);
			}
		}
		
		
		/// <summary>
		/// Returns the same fixed limit for every marketType; the argument is ignored.
		/// </summary>
		public override int getMarketTypeLimit(string marketType) {
			unchecked {
				#line 30 "src/rambo/TestMapStorage.hx"
				return 666;
			}
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.GenericDataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1165683919:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getMarketTypeLimit", 1165683919)) );
				}
				
				
				case 1498403274:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_delete", 1498403274)) );
				}
				
				
				case 1059250339:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "_set", 1059250339)) );
				}
				
				
				case 506568152:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getRoot", 506568152)) );
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}

namespace evtedor.utils {
	/// <summary>
	/// Selects the value whose numeric key is the largest one not above a given number.
	/// </summary>
	public class RangeChooser : global::haxe.lang.HxObject {
		
		public RangeChooser(global::haxe.lang.EmptyObject empty) {
		}
		
		public RangeChooser() {
			unchecked {
				#line 3 "src/rambo/utils/RangeChooser.hx"
				global::evtedor.utils.RangeChooser.__hx_ctor_rambo_utils_RangeChooser(this);
			}
		}
		
		protected static void __hx_ctor_rambo_utils_RangeChooser(global::evtedor.utils.RangeChooser __hx_this) {
		}
		
		
		/// <summary>
		/// Example: with keys "1", "10" and "5", and current 7, the sorted order is 1, 5, 10. The
		/// scan stops at 10 and returns the value under "5".
		/// </summary>
		public static object pick(object map, int current) {
			unchecked {
				#line 5 "src/rambo/utils/RangeChooser.hx"
				global::haxe.root.Array<string> keys = global::haxe.root.Reflect.fields(map);
				#line 5 "src/rambo/utils/RangeChooser.hx"
				global::haxe.root.Array<string> f = keys;
				#line 5 "src/rambo/utils/RangeChooser.hx"
				global::haxe.lang.Function h = null;
				#line 5 "src/rambo/utils/RangeChooser.hx"
				if (( global::evtedor.utils.RangeChooser_pick_5__Fun.__hx_current != default(global::evtedor.utils.RangeChooser_pick_5__Fun) )) {
					#line 5 "src/rambo/utils/RangeChooser.hx"
					h = global::evtedor.utils.RangeChooser_pick_5__Fun.__hx_current;
				}
				else {
					#line 5 "src/rambo/utils/RangeChooser.hx"
					h = ((global::haxe.lang.Function) (new global::evtedor.utils.RangeChooser_pick_5__Fun()) );
					#line 5 "src/rambo/utils/RangeChooser.hx"
					global::evtedor.utils.RangeChooser_pick_5__Fun.__hx_current = ((global::evtedor.utils.RangeChooser_pick_5__Fun) (h) );
				}
				#line 5 "src/rambo/utils/RangeChooser.hx"
				// f and keys are the same array, so this sort also reorders the keys that the loop
				// below walks.
				f.sort(h);
				#line 5 "src/rambo/utils/RangeChooser.hx"
				object res = default(object);
				#line 6 "src/rambo/utils/RangeChooser.hx"
				{
					#line 6 "src/rambo/utils/RangeChooser.hx"
					int _g = 0;
					#line 6 "src/rambo/utils/RangeChooser.hx"
					int _g1 = keys.length;
					#line 6 "src/rambo/utils/RangeChooser.hx"
					while (( _g < _g1 )) {
						#line 6 "src/rambo/utils/RangeChooser.hx"
						int i = _g++;
						#line 7 "src/rambo/utils/RangeChooser.hx"
						// Keys are visited in ascending numeric order. The loop stops at the first
						// key above current, so res holds the value of the last key at or below
						// it.
						if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(((string) (keys[i]) ))) > current )) {
							#line 12 "src/rambo/utils/RangeChooser.hx"
							break;
						}
						#line 8 "src/rambo/utils/RangeChooser.hx"
						res = global::haxe.root.Reflect.field(map, ((string) (keys[i]) ));
					}
				}
				#line 10 "src/rambo/utils/RangeChooser.hx"
				// Throws when no key is at or below current, when the map is empty, or when the
				// selected value itself is null.
				if (global::haxe.lang.Runtime.eq(res, default(object))) {
					#line 10 "src/rambo/utils/RangeChooser.hx"
					throw global::haxe.lang.HaxeException.wrap("Переданное значение меньше, чем минимальное, заданное в мапе");
				}
				#line 5 "src/rambo/utils/RangeChooser.hx"
				return res;
			}
		}
		
	}
}

namespace evtedor.utils {
	/// <summary>
	/// A two-argument comparator that orders string keys by their parsed integer values.
	/// </summary>
	public class RangeChooser_pick_5__Fun : global::haxe.lang.Function {
		
		public RangeChooser_pick_5__Fun() : base(2, 1) {
		}
		
		
		/// <summary>
		/// Each argument arrives either as an object or, when that object is the undefined marker,
		/// in the float slot. Both forms are converted to strings before parsing.
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			#line 5 "src/rambo/utils/RangeChooser.hx"
			string x = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float2) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn2)) );
			#line 5 "src/rambo/utils/RangeChooser.hx"
			string b = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			#line 31 "src/rambo/utils/RangeChooser.hx"
			object y = global::haxe.root.Std.parseInt(b);
			#line 31 "src/rambo/utils/RangeChooser.hx"
			object x1 = global::haxe.root.Std.parseInt(x);
			#line 36 "src/rambo/utils/RangeChooser.hx"
			// Returns 0 for equal values, 1 when the first argument is larger, and -1 otherwise,
			// giving ascending order.
			if (global::haxe.lang.Runtime.eq(y, x1)) {
				#line 36 "src/rambo/utils/RangeChooser.hx"
				return 0;
			}
			#line 40 "src/rambo/utils/RangeChooser.hx"
			if (( global::haxe.lang.Runtime.compare(y, x1) > 0 )) {
				#line 40 "src/rambo/utils/RangeChooser.hx"
				return 1;
			}
			else {
				#line 40 "src/rambo/utils/RangeChooser.hx"
				return -1;
			}
		}
		
		/// <summary>
		/// Created on the first pick call, then reused by every later call.
		/// </summary>
		public static global::evtedor.utils.RangeChooser_pick_5__Fun __hx_current;
		
	}
}
