/*
 * Keeps the random seed for one hero's skill-slot rolls in the shared DataStorage, not in the
 * object itself. getSeed and setSeed override the evtedor.core.Random members and both work on the
 * path self.heroes[heroId].skillSlotRandomSeed. Reads walk that path one step at a time, and
 * writes hand the full path to storage._set. The other overrides route dynamic reads, writes and
 * method lookups by field hash to heroId, storage, getSeed and setSeed, and pass any other hash to
 * the base class.
 */
using System;


namespace evtedor.modules.heroes._RareHeroModule
{
	#pragma warning disable
	public class RareSkillsRandom : global::evtedor.core.Random
	{
		/// <summary>
		/// This constructor passes EMPTY to the base and leaves storage and heroId unset, so
		/// getSeed would fail on the null storage until both fields are assigned through dynamic
		/// access.
		/// </summary>
		public    RareSkillsRandom(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY){
		}
		
		
		/// <summary>
		/// Delegates to the static helper, which only records storage and heroId, so constructing
		/// the object neither reads nor writes a seed.
		/// </summary>
		public    RareSkillsRandom(global::evtedor.core.DataStorage storage, int heroId){
			global::evtedor.modules.heroes._RareHeroModule.RareSkillsRandom.__hx_ctor_evtedor_modules_heroes__RareHeroModule_RareSkillsRandom(this, storage, heroId);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_heroes__RareHeroModule_RareSkillsRandom(global::evtedor.modules.heroes._RareHeroModule.RareSkillsRandom __hx_this, global::evtedor.core.DataStorage storage, int heroId){
			__hx_this.storage = storage;
			__hx_this.heroId = heroId;
		}
		
		
		/// <summary>
		/// Holds the data tree where the seed lives: reads go through storage.data and writes go
		/// through storage._set.
		/// </summary>
		public  global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Selects the hero entry after conversion with Std.string, so heroId 7 addresses
		/// self.heroes["7"].
		/// </summary>
		public  int heroId;
		
		public override   double getSeed(){
			// Reads each step only when the previous one is non-null, so a missing self, heroes
			// map or hero entry yields a null seed here rather than an exception.
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ((self != null) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : ((object) (null) ));
			object hero = ((heroes != null) ? global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(this.heroId)) : ((object) (null) ));
			object seed = ((hero != null) ? ((object) (global::haxe.lang.Runtime.getField_f(hero, "skillSlotRandomSeed", 841318947, true)) ) : ((object) (null) ));
			// A missing seed throws instead of falling back to a default, so the seed must already
			// be stored (setSeed writes it) before getSeed is called for this hero.
			if (( seed != null )) {
				return global::haxe.lang.Runtime.toDouble(seed);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/heroes/RareHeroModule.hx:162: characters 40-99)");
			}
		}
		
		
		public override   void setSeed(double seed){
			// Boxes the double so it can go into the dynamic data tree.
			object value = ((object) (seed) );
			// Builds the same key sequence that getSeed walks, with Std.string turning heroId into
			// the hero key, so a write followed by a read hits the same entry.
			global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(this.heroId), "skillSlotRandomSeed"});
			this.storage._set(path, value);
		}
		
		
		/// <summary>
		/// Handles numeric dynamic writes, of which only heroId is handled here; the int cast
		/// truncates, so a value of 3.9 stores 3.
		/// </summary>
		public override   double __hx_setField_f(string @field, int hash, double value, bool handleProperties){
			switch (hash) {
				case 138734197:
				{
					this.heroId = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dispatches dynamic writes on the field hash: heroId goes through Runtime.toInt, storage
		/// is cast directly (a value of the wrong type raises InvalidCastException), and other
		/// hashes go to the base.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 138734197:
				{
					this.heroId = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns field values for dynamic reads, while the getSeed and setSeed hashes each return
		/// a new Closure bound to this instance on every lookup.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 138734197:
				{
					return this.heroId;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 299157043:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("setSeed"), 299157043)) );
				}
				
				
				case 517158183:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getSeed"), 517158183)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns heroId as a double for numeric reads and defers every other hash to the base.
		/// </summary>
		public override   double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties){
			switch (hash) {
				case 138734197:
				{
					return ((double) (this.heroId) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Appends this class's two field names, then lets the base class add its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("heroId");
			baseArr.push("storage");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
