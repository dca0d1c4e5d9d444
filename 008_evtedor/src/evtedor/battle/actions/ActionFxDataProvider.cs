/*
 * Answers the IFxDataProvider questions for one action: delay and period come from its ActionDef,
 * duration and range from its AbilStats. Each getter reads the current field on every call, so
 * changes to def or stats show up in later answers. The reflection overrides let the Haxe runtime
 * read, write and call these members by field hash.
 */
namespace evtedor.battle.actions {
	/// <summary>
	/// The timing and reach of an action's effect as its def and stats give them, range in cells.
	/// </summary>
	public class ActionFxDataProvider : global::haxe.lang.HxObject, global::evtedor.battle.IFxDataProvider {
		/// <summary>
		/// Skips initialization, leaving action, def and stats null, so any getter would throw
		/// until they are set.
		/// </summary>
		public ActionFxDataProvider(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ActionFxDataProvider(global::evtedor.battle.actions.Action action, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
			global::evtedor.battle.actions.ActionFxDataProvider.__hx_ctor_evtedor_battle_actions_ActionFxDataProvider(this, action, def, stats);
		}
		
		
		/// <summary>
		/// def and stats are required by the getters; a null one makes the matching getter throw.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_actions_ActionFxDataProvider(global::evtedor.battle.actions.ActionFxDataProvider __hx_this, global::evtedor.battle.actions.Action action, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
			__hx_this.action = action;
			__hx_this.def = def;
			__hx_this.stats = stats;
		}
		
		
		public global::evtedor.battle.actions.Action action;
		
		public global::evtedor.battle.ActionDef def;
		
		public global::evtedor.battle.AbilStats stats;
		
		public virtual int getDelay() {
			return this.def.delay;
		}
		
		
		public virtual int getDuration() {
			return this.stats.duration;
		}
		
		
		public virtual int getPeriod() {
			return this.def.period;
		}
		
		
		public virtual double getRealRange() {
			// Converts map units to cells at 8 per cell with floating division, so a range of 20
			// gives 2.5 rather than 2.
			return ( ((double) (this.stats.range) ) / 8.0 );
		}
		
		
		/// <summary>
		/// Values are cast to the field's type, so a wrong type throws InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 373701558:
						this.action = ((global::evtedor.battle.actions.Action) (@value));
						return @value;
					case 4995525:
						this.def = ((global::evtedor.battle.ActionDef) (@value));
						return @value;
					case 67859999:
						this.stats = ((global::evtedor.battle.AbilStats) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 922609421:
						return new global::haxe.lang.Closure(this, "getDelay", 922609421);
					case 981586442:
						return new global::haxe.lang.Closure(this, "getDuration", 981586442);
					case 930212407:
						return new global::haxe.lang.Closure(this, "getPeriod", 930212407);
					case 2000187913:
						return new global::haxe.lang.Closure(this, "getRealRange", 2000187913);
					case 373701558:
						return this.action;
					case 4995525:
						return this.def;
					case 67859999:
						return this.stats;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Each getter's int or double result comes back boxed.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 922609421:
						return this.getDelay();
					case 981586442:
						return this.getDuration();
					case 930212407:
						return this.getPeriod();
					case 2000187913:
						return this.getRealRange();
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		/// <summary>
		/// Own field names go in before the base class appends its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("stats");
				baseArr.push("def");
				baseArr.push("action");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
