/*
 * Carries one squad's starting setup, keyed by an integer id, and exposes every field to the
 * runtime's dynamic get and set. The constructor sets only id. Everything else stays null or zero
 * until it is written, either directly or through __hx_setField. The three int fields also take
 * double reads and writes, and writes truncate.
 */
namespace evtedor.battle {
	/// <summary>
	/// One attacking squad as the battle starts: count units of def at level, an optional hero,
	/// the levels of the units the squad's units spawn, and the healths saved from an earlier
	/// battle.
	/// </summary>
	public class SquadState : global::haxe.lang.HxObject {
		public SquadState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SquadState(int id) {
			global::evtedor.battle.SquadState.__hx_ctor_rambo_battle_SquadState(this, id);
		}
		
		
		/// <summary>
		/// Because only the id is taken, a state can be created first and filled in field by field.
		/// A reader must therefore allow for a null def, hero, spawnedUnits or savedHealthes, and
		/// for a zero count or level.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_SquadState(global::evtedor.battle.SquadState __hx_this, int id) {
			__hx_this.id = id;
		}
		
		
		public int id;
		
		public string def;
		
		public int count;
		
		public int level;
		
		public global::evtedor.battle.HeroState hero;
		
		public global::haxe.ds.StringMap spawnedUnits;
		
		public global::haxe.root.Array savedHealthes;
		
		/// <summary>
		/// id, count and level truncate toward zero from a double: 4.99 stores 4. The method
		/// returns the double it was given.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						this.id = ((int) (@value) );
						return @value;
					case 1248019663:
						this.count = ((int) (@value) );
						return @value;
					case 1919096196:
						this.level = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Reference fields are cast directly, so a boxed value of the wrong type throws
		/// InvalidCastException, while a null value is stored as null.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						this.id = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 4995525:
						this.def = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1248019663:
						this.count = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1919096196:
						this.level = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1158363130:
						this.hero = ((global::evtedor.battle.HeroState) (@value));
						return @value;
					case 103167925:
						this.spawnedUnits = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 742213041:
						this.savedHealthes = ((global::haxe.root.Array) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						return this.id;
					case 4995525:
						return this.def;
					case 1248019663:
						return this.count;
					case 1919096196:
						return this.level;
					case 1158363130:
						return this.hero;
					case 103167925:
						return this.spawnedUnits;
					case 742213041:
						return this.savedHealthes;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// def, hero, spawnedUnits and savedHealthes are not numeric, so a double read of them goes
		/// to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 23515:
						return (double) this.id;
					case 1248019663:
						return (double) this.count;
					case 1919096196:
						return (double) this.level;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// The seven names are pushed last-declared first, and the base's names follow them.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("savedHealthes");
				baseArr.push("spawnedUnits");
				baseArr.push("hero");
				baseArr.push("level");
				baseArr.push("count");
				baseArr.push("def");
				baseArr.push("id");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
