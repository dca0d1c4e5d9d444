/*
 * Keeps statues in step with the map by reacting to item events. Each handler first looks up
 * mapItems, defId, statue in DefStorage and returns early when that value is null. For statue
 * items, reaching the idle state creates a statue, while expiring or the last item of a type
 * leaving the map removes it. The removal time is CommandTimeProvider.time on removal and the old
 * state's endTime on expiry. The remaining members expose the four dependency fields and the
 * handlers to dynamic access by field hash.
 */
using System;
using System.Collections.Generic;
namespace evtedor.modules.statues{
	public class StatueMapListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.IMapChangeListener {
		
		/// <summary>
		/// Leaves all four dependency fields null, so they must be set through __hx_setField before
		/// any handler runs, since every handler reads defs first.
		/// </summary>
		public StatueMapListener(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public StatueMapListener(global::evtedor.modules.CommandTimeProvider commandTimeProvider, global::evtedor.MapStorage mapStorage, global::evtedor.modules.statues.StatuesManager statuesManager, global::evtedor.core.DefStorage defs) {
			global::evtedor.modules.statues.StatueMapListener.__hx_ctor_evtedor_modules_statues_StatueMapListener(this, commandTimeProvider, mapStorage, statuesManager, defs);
		}
		
		
		/// <summary>
		/// Called by the public constructor; it stores the four references without null checks, so
		/// a null argument only shows up later, inside the handlers.
		/// </summary>
		protected static void __hx_ctor_evtedor_modules_statues_StatueMapListener(global::evtedor.modules.statues.StatueMapListener __hx_this, global::evtedor.modules.CommandTimeProvider commandTimeProvider, global::evtedor.MapStorage mapStorage, global::evtedor.modules.statues.StatuesManager statuesManager, global::evtedor.core.DefStorage defs) {
			__hx_this.commandTimeProvider = commandTimeProvider;
			__hx_this.mapStorage = mapStorage;
			__hx_this.statuesManager = statuesManager;
			__hx_this.defs = defs;
		}
		
		
		public global::evtedor.modules.statues.StatuesManager statuesManager;
		
		public global::evtedor.modules.CommandTimeProvider commandTimeProvider;
		
		public global::evtedor.MapStorage mapStorage;
		
		public global::evtedor.core.DefStorage defs;
		
		
		public virtual void itemAdded(object item) {
			{
				// The statue value is only tested for null, never used, so any non-null entry
				// marks the item as a statue. The trace below logs "Ex true" or "Ex false" for
				// every event, statue or not.
				bool isStatue = ! (( haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), "statue"}))) == null ));
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), haxe.lang.Runtime.concat("Ex ", global::haxe.root.Std.@string(((object) (isStatue) ))), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"isStatue", "evtedor.modules.statues.StatueMapListener", "StatuesModule.hx"}, new int[]{1981972957}, new double[]{47d}));
				if ( ! ( isStatue ) ) {
					return ;
				}
			}
			// A statue is created here only if the item is already idle when added; an item added
			// in any other state is handled when itemStateChanged reports it reaching idle.
			if (( haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "idle" )) {
				this.statuesManager.createStatue(haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)));
			}
			
		}
		
		
		public virtual void itemRemoved(object item) {
			{
				bool isStatue = ! (( haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), "statue"}))) == null ));
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), haxe.lang.Runtime.concat("Ex ", global::haxe.root.Std.@string(((object) (isStatue) ))), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"isStatue", "evtedor.modules.statues.StatueMapListener", "StatuesModule.hx"}, new int[]{1981972957}, new double[]{47d}));
				if ( ! ( isStatue ) ) {
					return ;
				}
			}
			// The whole mapItems entry for defId is fetched, not just its statue field, because
			// its type is needed for the count below; a null entry throws a HaxeException instead
			// of returning.
			object d = this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (( d == null )) {
				 throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/statues/StatuesModule.hx:63: characters 26-63)");
			}
			// Removal is skipped while getMapItemsCount reports any item of this type, so the
			// statue goes only once the count for the type is zero.
			if (( this.mapStorage.getMapItemsCount(haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "type", 1292432058, true))) > 0 )) {
				return ;
			}
			// Stamped with the current command time, unlike expiry, which uses the old state's end
			// time.
			this.statuesManager.removeStatue(haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), this.commandTimeProvider.time);
		}
		
		
		public virtual void itemStateChanged(object item, object oldState) {
			{
				bool isStatue = ! (( haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), "statue"}))) == null ));
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), haxe.lang.Runtime.concat("Ex ", global::haxe.root.Std.@string(((object) (isStatue) ))), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"isStatue", "evtedor.modules.statues.StatueMapListener", "StatuesModule.hx"}, new int[]{1981972957}, new double[]{47d}));
				if ( ! ( isStatue ) ) {
					return ;
				}
			}
			// Dispatches on the new state id: "expired" removes the statue, "idle" creates it, and
			// any other state leaves it unchanged.
			switch (haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true))) {
				case "expired":
				{
					// endTime is read from oldState as a float, because the item's new state is
					// the expired one and the time that matters is when the previous state ended.
					this.statuesManager.removeStatue(haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)), global::haxe.lang.Runtime.getField_f(oldState, "endTime", 790726024, true));
					break;
				}
				
				
				case "idle":
				{
					this.statuesManager.createStatue(haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true)));
					break;
				}
				
				
				default:
				{
					break;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Level changes and moves have no effect on statues, so these interface members do
		/// nothing.
		/// </summary>
		public virtual void itemLevelChanged(object a, int _1) {
		}
		
		
		public virtual void itemMoved(object item) {
		}
		
		
		/// <summary>
		/// Dynamic setter: matches the hash against the four dependency fields and casts value to
		/// that field's type, which throws InvalidCastException for a value of the wrong type; any
		/// other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case 1698285567:
				{
					this.mapStorage = ((global::evtedor.MapStorage) (value) );
					return value;
				}
				
				
				case 1537265737:
				{
					this.commandTimeProvider = ((global::evtedor.modules.CommandTimeProvider) (value) );
					return value;
				}
				
				
				case 191474014:
				{
					this.statuesManager = ((global::evtedor.modules.statues.StatuesManager) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic getter: the four fields return their current values, and the five handler names
		/// return a new Closure bound to this instance on each call; any other hash goes to the
		/// base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1698285567:
				{
					return this.mapStorage;
				}
				
				
				case 1537265737:
				{
					return this.commandTimeProvider;
				}
				
				
				case 206647840:
				{
					return new global::haxe.lang.Closure(this, "itemMoved", 206647840);
				}
				
				
				case 698948995:
				{
					return new global::haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case 144021654:
				{
					return new global::haxe.lang.Closure(this, "itemStateChanged", 144021654);
				}
				
				
				case 1359125197:
				{
					return new global::haxe.lang.Closure(this, "itemRemoved", 1359125197);
				}
				
				
				case 472857261:
				{
					return new global::haxe.lang.Closure(this, "itemAdded", 472857261);
				}
				
				
				case 191474014:
				{
					return this.statuesManager;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic invocation: dynargs is unpacked by position, and for itemLevelChanged the second
		/// argument is converted to int. The handlers return void, so a matched call returns null,
		/// while an unknown hash returns the base result.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 206647840:
				{
					this.itemMoved(dynargs[0]);
					break;
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs[0], ((int) (haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case 144021654:
				{
					this.itemStateChanged(dynargs[0], dynargs[1]);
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
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Only the four data fields are reported, not the handler methods, and they are pushed
		/// before the base class appends its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("defs");
			baseArr.push("mapStorage");
			baseArr.push("commandTimeProvider");
			baseArr.push("statuesManager");
			base.__hx_getFields(baseArr);
		}
		
		
		private static global::System.Collections.Generic.Dictionary<string, int> ki;
		
	}
}
