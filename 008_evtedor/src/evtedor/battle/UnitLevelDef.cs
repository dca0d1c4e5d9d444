/*
 * Holds one level's unit stats: health, damage, heal, hitHeal, a death explosion's range, damage
 * and friendly-fire flag, and an optional SpawnedUnitsDef. The values are set directly or through
 * dynamic field writes after construction, then init rescales them in place. The by-hash switches
 * give the Haxe runtime read, write and call access to all of them, including init.
 */
#pragma warning disable 109, 162

namespace evtedor.battle {
	public class UnitLevelDef : global::haxe.lang.HxObject {
		
		public UnitLevelDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public UnitLevelDef() {
			global::evtedor.battle.UnitLevelDef.__hx_ctor_evtedor_battle_UnitLevelDef(this);
		}
		
		
		/// <summary>
		/// Defaults are no spawned units, no friendly fire, zero for the stats, and health -1.
		/// After init that health becomes -100.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_UnitLevelDef(global::evtedor.battle.UnitLevelDef __hx_this) {
			__hx_this.spawnedUnitsDef = default(global::evtedor.battle.SpawnedUnitsDef);
			__hx_this.deathExplosionFriendyFire = false;
			__hx_this.deathExplosionDamage = 0;
			__hx_this.deathExplosionRange = 0;
			__hx_this.hitHeal = 0;
			__hx_this.heal = 0;
			__hx_this.damage = 0;
			__hx_this.health = -1;
		}
		
		
		/// <summary>
		/// Multiplies health, damage, heal and deathExplosionDamage by 100 and rescales the range;
		/// hitHeal and the other fields are left as they are. There is no guard, so each call
		/// scales again: health 5 becomes 500, then 50000 on a second call.
		/// </summary>
		public virtual void init() {
			this.health *= 100;
			this.damage *= 100;
			this.heal *= 100;
			// Multiplies by 8 before dividing by 100 with integer division, which truncates. Range
			// 30 gives 240/100 = 2, range 25 gives exactly 2, and range 12 gives 96/100 = 0.
			this.deathExplosionRange = ( this.deathExplosionRange * 8 / 100 );
			this.deathExplosionDamage *= 100;
		}
		
		
		/// <summary>
		/// Numeric writes truncate doubles. The flag and spawnedUnitsDef have only the boxed path
		/// below.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 635889936:
				{
					this.deathExplosionDamage = ((int) (value) );
					return value;
				}
				
				
				case 4783164:
				{
					this.deathExplosionRange = ((int) (value) );
					return value;
				}
				
				
				case 1519436059:
				{
					this.hitHeal = ((int) (value) );
					return value;
				}
				
				
				case 1158359336:
				{
					this.heal = ((int) (value) );
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = ((int) (value) );
					return value;
				}
				
				
				case 2097555612:
				{
					this.health = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 674085136:
				{
					// Direct cast, so only a SpawnedUnitsDef or null is accepted; any other type
					// throws InvalidCastException.
					this.spawnedUnitsDef = ((global::evtedor.battle.SpawnedUnitsDef) (value) );
					return value;
				}
				
				
				case 1000423792:
				{
					this.deathExplosionFriendyFire = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 635889936:
				{
					this.deathExplosionDamage = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 4783164:
				{
					this.deathExplosionRange = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1519436059:
				{
					this.hitHeal = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1158359336:
				{
					this.heal = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 501518447:
				{
					this.damage = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 2097555612:
				{
					this.health = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// init comes back as a new closure bound to this on each read, and fields come back boxed.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 674085136:
				{
					return this.spawnedUnitsDef;
				}
				
				
				case 1000423792:
				{
					return this.deathExplosionFriendyFire;
				}
				
				
				case 635889936:
				{
					return this.deathExplosionDamage;
				}
				
				
				case 4783164:
				{
					return this.deathExplosionRange;
				}
				
				
				case 1519436059:
				{
					return this.hitHeal;
				}
				
				
				case 1158359336:
				{
					return this.heal;
				}
				
				
				case 501518447:
				{
					return this.damage;
				}
				
				
				case 2097555612:
				{
					return this.health;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 635889936:
				{
					return ((double) (this.deathExplosionDamage) );
				}
				
				
				case 4783164:
				{
					return ((double) (this.deathExplosionRange) );
				}
				
				
				case 1519436059:
				{
					return ((double) (this.hitHeal) );
				}
				
				
				case 1158359336:
				{
					return ((double) (this.heal) );
				}
				
				
				case 501518447:
				{
					return ((double) (this.damage) );
				}
				
				
				case 2097555612:
				{
					return ((double) (this.health) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls init with any dynargs ignored and yields null. A dynamic call therefore also
		/// scales again each time.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 1169898256:
				{
					this.init();
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("spawnedUnitsDef");
			baseArr.push("deathExplosionFriendyFire");
			baseArr.push("deathExplosionDamage");
			baseArr.push("deathExplosionRange");
			baseArr.push("hitHeal");
			baseArr.push("heal");
			baseArr.push("damage");
			baseArr.push("health");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Null unless assigned after construction.
		/// </summary>
		public global::evtedor.battle.SpawnedUnitsDef spawnedUnitsDef;
		
		public int deathExplosionRange;
		
		public int deathExplosionDamage;
		
		public bool deathExplosionFriendyFire;
		
		public int heal;
		
		public int health;
		
		public int damage;
		
		public int hitHeal;
		
	}
}
