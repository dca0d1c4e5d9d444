/*
 * Describes an attack slow that a hit may apply, and hands out one shared effect source id per
 * attacking unit type. getEffectSourceForUnitType creates the static map on first use and takes a
 * new id from the global EffectSourceId counter for each unit def id it has not seen. Later calls
 * for the same id return the stored number, so every slow from that unit type carries one source.
 * The four settings are fixed in the constructor and reached dynamically through the haxe field
 * accessors.
 */
namespace evtedor.battle {
	/// <summary>
	/// A chance in percent that a hit slows its target's attack by percent for duration. A slow
	/// that is not stackable shares one effect source per attacking unit type, so it renews
	/// instead of adding up.
	/// </summary>
	public class DamageAttackSlowStats : global::haxe.lang.HxObject {
		public DamageAttackSlowStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public DamageAttackSlowStats(int chance, int percent, int duration, bool stackable) {
			global::evtedor.battle.DamageAttackSlowStats.__hx_ctor_rambo_battle_DamageAttackSlowStats(this, chance, percent, duration, stackable);
		}
		
		
		protected static void __hx_ctor_rambo_battle_DamageAttackSlowStats(global::evtedor.battle.DamageAttackSlowStats __hx_this, int chance, int percent, int duration, bool stackable) {
			__hx_this.chance = chance;
			__hx_this.percent = percent;
			__hx_this.duration = duration;
			__hx_this.stackable = stackable;
		}
		
		
		/// <summary>
		/// A chance in percent that a hit applies the slow.
		/// </summary>
		public int chance;
		
		/// <summary>
		/// How much the slow cuts the target's attack, in percent.
		/// </summary>
		public int percent;
		
		/// <summary>
		/// How long the slow lasts once applied.
		/// </summary>
		public int duration;
		
		/// <summary>
		/// Whether separate slows add up instead of renewing one another.
		/// </summary>
		public bool stackable;
		
		/// <summary>
		/// Effect source ids by unit def id. State resets it to null at the start of each battle.
		/// </summary>
		public static global::haxe.ds.StringMap effectSources;
		
		public static int getEffectSourceForUnitType(string unitDefId) {
			// Created lazily, so the first call after the map is cleared rebuilds it empty.
			if (( global::evtedor.battle.DamageAttackSlowStats.effectSources == null )) {
				global::evtedor.battle.DamageAttackSlowStats.effectSources = new global::haxe.ds.StringMap();
			}
			
			if (! (global::evtedor.battle.DamageAttackSlowStats.effectSources.exists(unitDefId)) ) {
				// The post-increment stores the counter's current value and then advances it. If
				// nextId is n, the first call for one type stores n and leaves the counter at n+1,
				// and a second new type gets n+1. This method only ever increases nextId, so ids
				// from a cleared map are not handed out again here.
				global::evtedor.battle.DamageAttackSlowStats.effectSources.@set(unitDefId, global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++);
			}
			
			// The stored id comes back through Runtime.toInt, so repeated calls for one type give
			// the same number.
			return global::haxe.lang.Runtime.toInt(global::evtedor.battle.DamageAttackSlowStats.effectSources.@get(unitDefId));
		}
		
		

		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						this.chance = ((int) (@value) );
						return @value;
					case 2027596485:
						this.percent = ((int) (@value) );
						return @value;
					case 344854356:
						this.duration = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						this.chance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 2027596485:
						this.percent = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 344854356:
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					// stackable is set only through the object setter, read with Runtime.toBool. A
					// numeric write to it goes to the base class.
					case 1619859682:
						this.stackable = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						return this.chance;
					case 2027596485:
						return this.percent;
					case 344854356:
						return this.duration;
					// stackable comes back boxed as a bool.
					case 1619859682:
						return this.stackable;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Numeric reads cover only the three int fields; stackable is not among them.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 930254324:
						return (double) this.chance;
					case 2027596485:
						return (double) this.percent;
					case 344854356:
						return (double) this.duration;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// The four names are pushed in reverse order of declaration, ahead of the base
				// class's fields.
				baseArr.push("stackable");
				baseArr.push("duration");
				baseArr.push("percent");
				baseArr.push("chance");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
