/*
 * Holds eight integer boosts that other code reads and writes either directly or by field name
 * through the accessors below. A new instance has every boost at 0. Each accessor matches the hash
 * passed with the field name against the eight fields and hands any other name to the base object
 * unchanged, so the class adds no behaviour beyond storage and named lookup.
 */
namespace evtedor.battle {
	/// <summary>
	/// Boosts of a map object's stats from hero skills, perks and modifiers, in percent, except
	/// destructionResistance and energyGainPenalty, which are whole values.
	/// </summary>
	public class MapObjectStatsBoost : global::haxe.lang.HxObject {
		/// <summary>
		/// Skips the shared initialiser, so every boost stays at its default of 0.
		/// </summary>
		public MapObjectStatsBoost(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// The initialiser it calls sets nothing, so this constructor also leaves all boosts at 0.
		/// </summary>
		public MapObjectStatsBoost() {
			global::evtedor.battle.MapObjectStatsBoost.__hx_ctor_rambo_battle_MapObjectStatsBoost(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_MapObjectStatsBoost(global::evtedor.battle.MapObjectStatsBoost __hx_this) {
		}
		
		
		public int health;
		
		public int damage;
		
		public int shotDelay;
		
		public int period;
		
		public int burstReload;
		
		public int duration;
		
		public int destructionResistance;
		
		public int energyGainPenalty;
		
		/// <summary>
		/// Stores a number into the field whose name hash matches. The cast truncates toward zero,
		/// so 12.7 stores 12 and -3.9 stores -3, yet the caller gets back the unconverted 12.7.
		/// Names not listed fall through to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						this.health = ((int) (@value) );
						return @value;
					case 501518447:
						this.damage = ((int) (@value) );
						return @value;
					case 1383671849:
						this.shotDelay = ((int) (@value) );
						return @value;
					case 991650049:
						this.period = ((int) (@value) );
						return @value;
					case 1753576729:
						this.burstReload = ((int) (@value) );
						return @value;
					case 344854356:
						this.duration = ((int) (@value) );
						return @value;
					case 684547915:
						this.destructionResistance = ((int) (@value) );
						return @value;
					case 119712226:
						this.energyGainPenalty = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Boxed counterpart of the float setter. Runtime.toInt converts whatever object arrives
		/// before it is stored, and the original object, not the converted int, is returned.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						this.health = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 501518447:
						this.damage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1383671849:
						this.shotDelay = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 991650049:
						this.period = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1753576729:
						this.burstReload = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 344854356:
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 684547915:
						this.destructionResistance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 119712226:
						this.energyGainPenalty = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Returns the matching field as a boxed int. An unknown name goes to the base lookup with
		/// all flags passed on unchanged.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						return this.health;
					case 501518447:
						return this.damage;
					case 1383671849:
						return this.shotDelay;
					case 991650049:
						return this.period;
					case 1753576729:
						return this.burstReload;
					case 344854356:
						return this.duration;
					case 684547915:
						return this.destructionResistance;
					case 119712226:
						return this.energyGainPenalty;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Widens each int to double without loss, so a value written as 12.7 through the float
		/// setter reads back as 12.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						return (double) this.health;
					case 501518447:
						return (double) this.damage;
					case 1383671849:
						return (double) this.shotDelay;
					case 991650049:
						return (double) this.period;
					case 1753576729:
						return (double) this.burstReload;
					case 344854356:
						return (double) this.duration;
					case 684547915:
						return (double) this.destructionResistance;
					case 119712226:
						return (double) this.energyGainPenalty;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Adds this class's eight names, last-declared first, before the base adds its own, so
		/// code that lists fields sees them in this order.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("energyGainPenalty");
				baseArr.push("destructionResistance");
				baseArr.push("duration");
				baseArr.push("burstReload");
				baseArr.push("period");
				baseArr.push("shotDelay");
				baseArr.push("damage");
				baseArr.push("health");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
