/*
 * Carries the attacker's changes into the battle as three plain fields: an array of per-squad
 * stats, a string-keyed map of per-action stats and an integer energy gain boost. Only the boost
 * gets a value at construction; the array and map stay null until something assigns them. The
 * remaining members read and write these fields by name hash for the Haxe runtime.
 */
namespace evtedor.battle {
	/// <summary>
	/// What the attacker's skills and perks change before the battle starts: the stats of each
	/// squad, the stats of each action by name, and the energy gain boost.
	/// </summary>
	public class AttackerMods : global::haxe.lang.HxObject {
		/// <summary>
		/// Leaves every field at its default, which for energyGainBoost is the same 0 the other
		/// constructor sets.
		/// </summary>
		public AttackerMods(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public AttackerMods() {
			global::evtedor.battle.AttackerMods.__hx_ctor_rambo_battle_AttackerMods(this);
		}
		
		
		/// <summary>
		/// squads and abils are not created here, so readers must allow for null until they are
		/// assigned.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_AttackerMods(global::evtedor.battle.AttackerMods __hx_this) {
			__hx_this.energyGainBoost = 0;
		}
		
		
		public global::evtedor.battle.SquadStats[] squads;
		
		public global::haxe.ds.StringMap abils;
		
		public int energyGainBoost;
		
		/// <summary>
		/// energyGainBoost is the only numeric field, so it is the one this setter handles; a
		/// fractional value is truncated.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2003195964:
						this.energyGainBoost = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// squads and abils are cast straight to their types, so a value of another type throws
		/// InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1492251769:
						this.squads = ((global::evtedor.battle.SquadStats[]) (@value));
						return @value;
					case 452278511:
						this.abils = ((global::haxe.ds.StringMap) (@value));
						return @value;
					case 2003195964:
						this.energyGainBoost = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1492251769:
						return this.squads;
					case 452278511:
						return this.abils;
					case 2003195964:
						return this.energyGainBoost;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2003195964:
						return (double) this.energyGainBoost;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Adds this type's three field names, then the base class's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("energyGainBoost");
				baseArr.push("abils");
				baseArr.push("squads");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
