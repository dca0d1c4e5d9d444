/*
 * Tracks a player's hero-boost consumable counts, which are kept in the shared data store under
 * self.heroBoostConsumables as a map from id to count, and checks each id against item definitions
 * under heroBoostConsumables. Callers pass batches as dynamic maps from id to amount; the add,
 * remove and spend methods walk the keys in order and update one id at a time. Each update writes
 * the new count, and every change is logged to a resource-change stat that the player module
 * creates. Adding also pushes a gain event onto the command event list. Spending can cover a
 * shortfall by charging the player's "real" resource, and the clan sweep deletes entries whose
 * definition type marks them as clan items.
 */
namespace evtedor.modules {
	public class ConsumablesModule : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves every dependency field null, so instance methods that touch storage or defs fail
		/// until the fields are set, for example through __hx_setField.
		/// </summary>
		public ConsumablesModule(global::haxe.lang.EmptyObject empty) {
		}
		
		public ConsumablesModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.CommandEvents commandEvents, global::evtedor.core.TransactionManager statReporter) {
			global::evtedor.modules.ConsumablesModule.__hx_ctor_evtedor_modules_ConsumablesModule(this, storage, defs, player, commandEvents, statReporter);
		}
		
		/// <summary>
		/// Stores the five collaborators as given, with no null checks; statReporter is kept but is
		/// not read by any method here.
		/// </summary>
		protected static void __hx_ctor_evtedor_modules_ConsumablesModule(global::evtedor.modules.ConsumablesModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.CommandEvents commandEvents, global::evtedor.core.TransactionManager statReporter) {
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.player = player;
			__hx_this.commandEvents = commandEvents;
			__hx_this.statReporter = statReporter;
		}
		
		
		/// <summary>
		/// Each key goes through addOneConsumable, so each id gets its own definition check and its
		/// own stat. If a later id throws, the ids before it stay added. An empty map changes
		/// nothing.
		/// </summary>
		public virtual void addConsumables(object consumables, global::evtedor.ResourceChangeReason reason) {
			int index = 0;
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
			while (( index < keys.length )) {
				int i = index++;
				string other = global::haxe.lang.Runtime.toString(keys.__get(i));
				this.addOneConsumable(other, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(consumables, other)), reason);
			}
		}
		
		
		/// <summary>
		/// A missing definition throws before anything is stored. Only the type "clanmaterial" is
		/// rejected here; the other two types that isClanConsumable treats as clan items still
		/// pass. The stat is built from the reason with a default level provider.
		/// </summary>
		public virtual void addOneConsumable(string id, int count, global::evtedor.ResourceChangeReason reason) {
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id}));
			
			if (( def == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:21: characters 27-68)");
			}
			
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true)) == "clanmaterial" )) {
				throw global::haxe.lang.HaxeException.wrap("Попытка добавления кланового материала игроку.");
			}
			
			// A new stat is created on each call, so a batch from addConsumables logs one stat per
			// id rather than one shared stat.
			this.addOneConsumablesWithStat(id, count, this.player.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider)));
		}
		
		
		/// <summary>
		/// Performs no definition or type checks, so callers that supply their own stat skip the
		/// clan-material guard in addOneConsumable.
		/// </summary>
		public virtual void addOneConsumablesWithStat(string id, int count, object stat) {
			// Any missing level of the self, heroBoostConsumables or id path reads as a count of
			// 0. For example, if the player holds 3 and count is 2, the stored value becomes 5. A
			// negative count lowers the stored value, and the key is kept even when the result
			// reaches zero or below.
			object current = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object self = ( (current == null) ? default(object) : current );
			object owned = ( (self == null) ? default(object) : global::haxe.lang.Runtime.getField(self, "heroBoostConsumables", 758636583, true) );
			object have = ( (owned == null) ? default(object) : global::haxe.root.Reflect.field(owned, id) );
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}), ( ( ( have == null ) ? 0 : global::haxe.lang.Runtime.toInt(have) ) + count ));
			global::evtedor.CommandEvents stream = this.commandEvents;
			// The event carries the definition's type, not the id. This lookup runs after the
			// store write, so a definition without a type throws with the new count already saved
			// and no event pushed.
			string u = global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id, "type"})));
			
			if (( u == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:32: characters 52-98)");
			}
			
			stream.events.push(global::evtedor.Event.GainHeroBoostConsumables(u, count));
			global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(stat, id, "consumable", count);
		}
		
		
		/// <summary>
		/// Stops at the first id whose required amount is more than the amount held, with missing
		/// entries counted as 0. For example, needing 5 while holding 3 gives 5 - 3 = 2 &gt; 0, so
		/// the method returns false. An empty map returns true.
		/// </summary>
		public virtual bool hasConsumables(object consumables) {
			int index = 0;
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
			while (( index < keys.length )) {
				int i = index++;
				string id = global::haxe.lang.Runtime.toString(keys.__get(i));
				object needed = global::haxe.root.Reflect.field(consumables, id);
				object current = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object self = ( (current == null) ? default(object) : current );
				object owned = ( (self == null) ? default(object) : global::haxe.lang.Runtime.getField(self, "heroBoostConsumables", 758636583, true) );
				object currentCount = ( (owned == null) ? default(object) : global::haxe.root.Reflect.field(owned, id) );
				if ((( global::haxe.lang.Runtime.toInt(needed) - ( ( (currentCount == null) ? 0 : global::haxe.lang.Runtime.toInt(currentCount) ) ) ) > 0)) {
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// A single stat, built from the reason, collects the spendItem entries for every id in the
		/// call. Ids are written one by one, so if a later id throws, the earlier ids stay
		/// deducted.
		/// </summary>
		public virtual void spendConsumables(object consumables, global::evtedor.ResourceChangeReason reason, bool spendReal) {
			object stat = this.player.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider));
			int index = 0;
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
			while (( index < keys.length )) {
				int i = index++;
				string id = global::haxe.lang.Runtime.toString(keys.__get(i));
				object needed = global::haxe.root.Reflect.field(consumables, id);
				object current = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object self = ( (current == null) ? default(object) : current );
				object owned = ( (self == null) ? default(object) : global::haxe.lang.Runtime.getField(self, "heroBoostConsumables", 758636583, true) );
				object currentCount = ( (owned == null) ? default(object) : global::haxe.root.Reflect.field(owned, id) );
				int have = ( (currentCount == null) ? 0 : global::haxe.lang.Runtime.toInt(currentCount) );
				// A negative result is the shortfall. Worked example: holding 2 and needing 5
				// gives count -3.
				int count = ( have - global::haxe.lang.Runtime.toInt(needed) );
				if ((count < 0)) {
					// With spendReal set, the missing units are bought. With realCost 10, the
					// shortfall of 3 costs 30 real. The held count is then treated as fully used,
					// so it becomes 0.
					if (spendReal) {
						int toBuy = -count;
						count = 0;
						object realCost = this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id, "realCost"}));
						
						if (( realCost == null )) {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:72: characters 36-86)");
						}
						
						int price = ( global::haxe.lang.Runtime.toInt(realCost) * toBuy );
						int actual = this.player.removeResource("real", price);
						// removeResource reports how much was actually taken. Anything less than
						// the full price throws with a message naming the id.
						if ((actual < price)) {
							throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Недостаточно реала для докупки расходника ", id));
						}
						
						// The purchase gets its own stat, with reason PurchaseByGold(id). It
						// records the real spent and the units bought, separately from the stat
						// that records the spend.
						object stat1 = this.player.createResourceChangeStat(global::evtedor.ResourceChangeReason.PurchaseByGold(id), default(global::evtedor.modules.player.CurrentLevelProvider));
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendResource(stat1, "real", actual);
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(stat1, id, "consumable", toBuy);
					}
					else {
						// Without spendReal, a shortfall throws with a message that includes the
						// held and required counts.
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Нехватает расходника ", id), " ("), global::haxe.lang.Runtime.toString(have)), " < "), global::haxe.lang.Runtime.toString(needed)), ")"));
					}
					
				}
				
				// An entry at zero is deleted instead of being stored as 0, so later reads see it
				// as missing and still count it as 0.
				if ((count <= 0)) {
					this.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
				}
				else {
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}), count);
				}
				
				// Records the full required amount, including any units bought with real. In the
				// example above, 5 is recorded as spent, and the purchase stat shows 3 received.
				global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendItem(stat, id, "consumable", global::haxe.lang.Runtime.toInt(needed));
			}
		}
		
		
		/// <summary>
		/// One stat, built from the reason, is shared by every id in the call. Unlike
		/// spendConsumables, a shortfall always throws and there is no purchase path.
		/// </summary>
		public virtual void removeConsumables(object consumables, global::evtedor.ResourceChangeReason reason) {
			object stat = this.player.createResourceChangeStat(reason, default(global::evtedor.modules.player.CurrentLevelProvider));
			int index = 0;
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
			while (( index < keys.length )) {
				int i = index++;
				string id = global::haxe.lang.Runtime.toString(keys.__get(i));
				this.removeOneConsumable(id, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(consumables, id)), stat);
			}
		}
		
		
		/// <summary>
		/// The stat comes from the caller, and this method never reads the definitions, so any id
		/// can be removed.
		/// </summary>
		public virtual void removeOneConsumable(string id, int amount, object stat) {
			object current = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object self = ( (current == null) ? default(object) : current );
			object owned = ( (self == null) ? default(object) : global::haxe.lang.Runtime.getField(self, "heroBoostConsumables", 758636583, true) );
			object have = ( (owned == null) ? default(object) : global::haxe.root.Reflect.field(owned, id) );
			int count = ( (have == null) ? 0 : global::haxe.lang.Runtime.toInt(have) );
			// Throws before any write when the held count, with a missing entry counted as 0, is
			// less than amount.
			if ((count < amount)) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Нехватает расходника ", id), " ("), global::haxe.lang.Runtime.toString(count)), " < "), global::haxe.lang.Runtime.toString(amount)), ")"));
			}
			
			int count1 = ( count - amount );
			// Removing exactly what is held deletes the key. For example, holding 4 and removing 4
			// leaves 0, so the entry goes. Otherwise the remainder is stored.
			if ((count1 <= 0)) {
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
			}
			else {
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}), count1);
			}
			
			global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendItem(stat, id, "consumable", amount);
		}
		
		
		/// <summary>
		/// Throws when the id has no definition, so callers must only pass ids that have one.
		/// </summary>
		public virtual bool isClanConsumable(string id) {
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id}));
			
			if (( def == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:115: characters 17-58)");
			}
			
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "type", 1292432058, true));
			// Three definition types count as clan items; every other type, including a missing
			// one, returns false.
			switch (type) {
				case "clanHhConsumable":{
					return true;
				}
				
				
				case "clanHhMaterial":{
					return true;
				}
				
				
				case "clanmaterial":{
					return true;
				}
				
				
				default:{
					return false;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Makes no stat and pushes no event, and a player with no consumable map is left
		/// unchanged. An owned id with no definition makes isClanConsumable throw, which stops the
		/// sweep partway through.
		/// </summary>
		public virtual void removeAllClanConsumables() {
			global::evtedor.modules.ConsumablesModule owner = this;
			object current = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object self = ( (current == null) ? default(object) : current );
			object c = ( (self == null) ? default(object) : global::haxe.lang.Runtime.getField(self, "heroBoostConsumables", 758636583, true) );
			if (( c != null )) {
				int index = 0;
				// The keys are read once before the loop, and the loop then deletes entries by
				// path through storage.
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(c);
				while (( index < keys.length )) {
					int i = index++;
					string id = global::haxe.lang.Runtime.toString(keys.__get(i));
					if ((! (owner.isClanConsumable(id)) )) {
						continue;
					}
					
					owner.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Holds the player's data; the consumable counts live under self.heroBoostConsumables.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Holds read-only definitions under heroBoostConsumables by id; this class reads an
		/// entry's type and realCost from it.
		/// </summary>
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Creates the resource-change stats and removes the "real" resource that pays for
		/// shortfalls.
		/// </summary>
		public global::evtedor.modules.PlayerModule player;
		
		/// <summary>
		/// Its events list collects the gain events pushed by addOneConsumablesWithStat.
		/// </summary>
		public global::evtedor.CommandEvents commandEvents;
		
		public global::evtedor.core.TransactionManager statReporter;
		
		private static global::System.Collections.Generic.Dictionary<string, int> ft = new global::System.Collections.Generic.Dictionary<string, int>();
		
		/// <summary>
		/// Selects the field to set by the runtime hash of its name. Each of the five cases casts
		/// value to that field's type, and any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 380091925:
					{
						this.statReporter = ((global::evtedor.core.TransactionManager) (value) );
						return value;
					}
					
					
					case 1147190980:
					{
						this.commandEvents = ((global::evtedor.CommandEvents) (value) );
						return value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.PlayerModule) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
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
		}
		
		
		/// <summary>
		/// Field hashes return the stored dependency. Method hashes return a closure bound to this
		/// instance, which the runtime later calls through __hx_invokeField with the same hash.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 380091925:
					{
						return this.statReporter;
					}
					
					
					case 1147190980:
					{
						return this.commandEvents;
					}
					
					
					case 934865761:
					{
						return this.player;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					case 1998764925:
					{
						return new global::haxe.lang.Closure(this, "removeAllClanConsumables", 1998764925);
					}
					
					
					case 541601187:
					{
						return new global::haxe.lang.Closure(this, "isClanConsumable", 541601187);
					}
					
					
					case 277501893:
					{
						return new global::haxe.lang.Closure(this, "removeOneConsumable", 277501893);
					}
					
					
					case 1999602828:
					{
						return new global::haxe.lang.Closure(this, "removeConsumables", 1999602828);
					}
					
					
					case 1068008370:
					{
						return new global::haxe.lang.Closure(this, "spendConsumables", 1068008370);
					}
					
					
					case 778644790:
					{
						return new global::haxe.lang.Closure(this, "hasConsumables", 778644790);
					}
					
					
					case 778916805:
					{
						return new global::haxe.lang.Closure(this, "addOneConsumablesWithStat", 778916805);
					}
					
					
					case 746118088:
					{
						return new global::haxe.lang.Closure(this, "addOneConsumable", 746118088);
					}
					
					
					case 1387655631:
					{
						return new global::haxe.lang.Closure(this, "addConsumables", 1387655631);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Converts each entry of dynargs by position to the method's parameter type. Methods that
		/// return void break out of the switch, so the call yields null. The two query methods
		/// return their bool result directly.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1998764925:
					{
						this.removeAllClanConsumables();
						break;
					}
					
					
					case 541601187:
					{
						return this.isClanConsumable(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 277501893:
					{
						this.removeOneConsumable(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2]);
						break;
					}
					
					
					case 1999602828:
					{
						this.removeConsumables(dynargs[0], ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
						break;
					}
					
					
					case 1068008370:
					{
						this.spendConsumables(dynargs[0], ((global::evtedor.ResourceChangeReason) (dynargs[1]) ), global::haxe.lang.Runtime.toBool(dynargs[2]));
						break;
					}
					
					
					case 778644790:
					{
						return this.hasConsumables(dynargs[0]);
					}
					
					
					case 778916805:
					{
						this.addOneConsumablesWithStat(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2]);
						break;
					}
					
					
					case 746118088:
					{
						this.addOneConsumable(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.ResourceChangeReason) (dynargs[2]) ));
						break;
					}
					
					
					case 1387655631:
					{
						this.addConsumables(dynargs[0], ((global::evtedor.ResourceChangeReason) (dynargs[1]) ));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Lists only the five dependency fields, not the methods, then adds the base class's
		/// fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("statReporter");
			baseArr.push("commandEvents");
			baseArr.push("player");
			baseArr.push("defs");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}
