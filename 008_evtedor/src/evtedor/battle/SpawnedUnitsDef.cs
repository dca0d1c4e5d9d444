/*
 * Describes a spawning setup: two arrays of spawned-unit entries, spawnedUnitsDef and
 * ondeathSpawnedUnitsDef, plus three ints: spawnDelta, spawnCount and deathsCount. All five values
 * come from the constructor and are stored without checks. The rest of the class is the by-hash
 * dynamic read and write dispatch. The three ints have both numeric and boxed paths, while the
 * arrays have only boxed ones.
 */
#pragma warning disable 109, 162

namespace evtedor.battle {
	public class SpawnedUnitsDef : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves both arrays null and the three ints at 0.
		/// </summary>
		public SpawnedUnitsDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SpawnedUnitsDef(global::haxe.root.Array spawnedUnitsDef, global::haxe.root.Array ondeathSpawnedUnitsDef, int spawnDelta, int spawnCount, int deathsCount) {
			global::evtedor.battle.SpawnedUnitsDef.__hx_ctor_evtedor_battle_SpawnedUnitsDef(this, spawnedUnitsDef, ondeathSpawnedUnitsDef, spawnDelta, spawnCount, deathsCount);
		}
		
		
		/// <summary>
		/// Arrays are kept by reference, not copied, and may be null. The ints are stored as given,
		/// including zero or negative values.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_SpawnedUnitsDef(global::evtedor.battle.SpawnedUnitsDef __hx_this, global::haxe.root.Array spawnedUnitsDef, global::haxe.root.Array ondeathSpawnedUnitsDef, int spawnDelta, int spawnCount, int deathsCount) {
			__hx_this.spawnedUnitsDef = spawnedUnitsDef;
			__hx_this.ondeathSpawnedUnitsDef = ondeathSpawnedUnitsDef;
			__hx_this.spawnDelta = spawnDelta;
			__hx_this.spawnCount = spawnCount;
			__hx_this.deathsCount = deathsCount;
		}
		
		
		/// <summary>
		/// Truncates doubles for the three ints, so 1.9 becomes 1. The arrays go to the base class
		/// on this path.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1240146320:
				{
					this.deathsCount = ((int) (value) );
					return value;
				}
				
				
				case 75210900:
				{
					this.spawnCount = ((int) (value) );
					return value;
				}
				
				
				case 289358781:
				{
					this.spawnDelta = ((int) (value) );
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
				case 1240146320:
				{
					this.deathsCount = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 75210900:
				{
					this.spawnCount = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 289358781:
				{
					this.spawnDelta = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				// Both array fields use a direct cast, so a value of another type throws
				// InvalidCastException.
				case 901035739:
				{
					this.ondeathSpawnedUnitsDef = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 674085136:
				{
					this.spawnedUnitsDef = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Int fields come back boxed, and arrays are returned as the same reference held here.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1240146320:
				{
					return this.deathsCount;
				}
				
				
				case 75210900:
				{
					return this.spawnCount;
				}
				
				
				case 289358781:
				{
					return this.spawnDelta;
				}
				
				
				case 901035739:
				{
					return this.ondeathSpawnedUnitsDef;
				}
				
				
				case 674085136:
				{
					return this.spawnedUnitsDef;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1240146320:
				{
					return ((double) (this.deathsCount) );
				}
				
				
				case 75210900:
				{
					return ((double) (this.spawnCount) );
				}
				
				
				case 289358781:
				{
					return ((double) (this.spawnDelta) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Names are pushed in the reverse order of the constructor parameters, ahead of the base
		/// class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("deathsCount");
			baseArr.push("spawnCount");
			baseArr.push("spawnDelta");
			baseArr.push("ondeathSpawnedUnitsDef");
			baseArr.push("spawnedUnitsDef");
			base.__hx_getFields(baseArr);
		}
		
		
		public global::haxe.root.Array spawnedUnitsDef;
		
		public global::haxe.root.Array ondeathSpawnedUnitsDef;
		
		public int spawnDelta;
		
		public int spawnCount;
		
		public int deathsCount;
		
	}
}
