/*
 * Collects stacked percentage and flat boosts for one stat, keyed by an integer apply order, and
 * folds them into a base value. addPercentBoost and addFlatBoost both go through addOrder, which
 * registers a new order in both maps and in the sorted orders list, so the three stay in step.
 * applyBoost then walks orders and reads both maps for each entry. The remaining overrides let the
 * Haxe runtime read, write and call these members by field hash.
 */
namespace evtedor.battle {
	/// <summary>
	/// Boosts of one unit stat from skills and perks. Boosts with the same applyOrder add up;
	/// groups apply one after another from the lowest order, percentages first, then flat
	/// amounts. For example, 100 with +20% at order 0 and +50% at order 1 gives 180.
	/// </summary>
	public class UnitStatBoost : global::haxe.lang.HxObject {
		/// <summary>
		/// Builds an instance without running the initializer, so orders, percents and flats stay
		/// null until assigned.
		/// </summary>
		public UnitStatBoost(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public UnitStatBoost() {
			global::evtedor.battle.UnitStatBoost.__hx_ctor_rambo_battle_UnitStatBoost(this);
		}
		
		
		/// <summary>
		/// Starts with no orders, so applyBoost returns its input unchanged until a boost is added.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_UnitStatBoost(global::evtedor.battle.UnitStatBoost __hx_this) {
			__hx_this.orders = new global::haxe.root.Array(new object[]{});
			__hx_this.percents = new global::haxe.ds.IntMap();
			__hx_this.flats = new global::haxe.ds.IntMap();
		}
		
		
		/// <summary>
		/// The apply orders in use, lowest first.
		/// </summary>
		public global::haxe.root.Array orders;
		
		public global::haxe.ds.IntMap percents;
		
		public global::haxe.ds.IntMap flats;
		
		public virtual void addPercentBoost(int percent, int applyOrder) {
			this.addOrder(applyOrder);
			// Percentages at the same order add rather than multiply: +20 and +30 at order 1 store
			// 50, which scales by 150/100. addOrder above guarantees an entry exists, starting at
			// 0.
			this.percents.@set(applyOrder, ( global::haxe.lang.Runtime.toInt(this.percents.@get(applyOrder)) + percent ));
		}
		
		
		public virtual void addFlatBoost(int amount, int applyOrder) {
			this.addOrder(applyOrder);
			this.flats.@set(applyOrder, ( global::haxe.lang.Runtime.toInt(this.flats.@get(applyOrder)) + amount ));
		}
		
		
		public virtual void addOrder(int applyOrder) {
			// percents and flats always get entries together, so checking one map is enough; a
			// repeated order returns here and never appears twice in orders.
			if (this.percents.exists(applyOrder)) {
				return;
			}
			
			this.percents.@set(applyOrder, 0);
			this.flats.@set(applyOrder, 0);
			// Insertion keeps orders ascending: with [0, 2], adding 1 stops i at index 1 and gives
			// [0, 1, 2].
			int i = 0;
			while (( ( i < this.orders.length ) && ( global::haxe.lang.Runtime.toInt(this.orders.__get(i)) < applyOrder ) )) {
				i++;
			}
			
			this.orders.insert(i, applyOrder);
		}
		
		
		/// <summary>
		/// The boosted value, truncated toward zero after each group.
		/// </summary>
		public virtual int applyBoost(int baseValue) {
			// Working in long keeps value times (100 + percent) from overflowing int within a
			// group.
			long @value = ((long) (baseValue) );
			int i = 0;
			while (( i < this.orders.length )) {
				int order = global::haxe.lang.Runtime.toInt(this.orders.__get(i++));
				// Division truncates toward zero: 7 with +50% gives 1050 / 100 = 10, and -7 gives
				// -10; a group with +10% and +5 turns 100 into 115.
				@value = ( ( ( @value * ( 100 + global::haxe.lang.Runtime.toInt(this.percents.@get(order)) ) ) / 100 ) + global::haxe.lang.Runtime.toInt(this.flats.@get(order)) );
			}
			
			return ((int) (@value) );
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1202818085:
						this.orders = ((global::haxe.root.Array) (@value));
						return @value;
					case 1182450190:
						this.percents = ((global::haxe.ds.IntMap) (@value));
						return @value;
					case 42743450:
						this.flats = ((global::haxe.ds.IntMap) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Methods come back as closures bound to this instance; fields come back as stored.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1895837151:
						return new global::haxe.lang.Closure(this, "addPercentBoost", 1895837151);
					case 435785289:
						return new global::haxe.lang.Closure(this, "addFlatBoost", 435785289);
					case 780015277:
						return new global::haxe.lang.Closure(this, "addOrder", 780015277);
					case 1648992981:
						return new global::haxe.lang.Closure(this, "applyBoost", 1648992981);
					case 1202818085:
						return this.orders;
					case 1182450190:
						return this.percents;
					case 42743450:
						return this.flats;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1895837151:
						this.addPercentBoost(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					case 435785289:
						this.addFlatBoost(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					case 780015277:
						this.addOrder(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 1648992981:
						return this.applyBoost(global::haxe.lang.Runtime.toInt(dynargs[0]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("flats");
				baseArr.push("percents");
				baseArr.push("orders");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
