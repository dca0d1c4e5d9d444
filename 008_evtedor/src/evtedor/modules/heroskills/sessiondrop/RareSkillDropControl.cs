/*
 * Tracks which rare skills a hero has already dropped. The list lives in DataStorage at
 * self.heroes[forHero].droppedRareSkills as bare skillId strings, so levels play no part.
 * markSkillAsDropped adds one id, or deletes the list when the stored list already holds
 * available.length - 1 ids. availableWithoutDropped only filters, so the list is cleared only
 * through markSkillAsDropped. getDroppedSkills is the shared read path and yields an empty array
 * when nothing is stored.
 */
using System;


namespace evtedor.modules.heroskills.sessiondrop
{
	#pragma warning disable
	public class RareSkillDropControl : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves storage and available null, so the working methods would fail until both are
		/// assigned.
		/// </summary>
		public    RareSkillDropControl(global::haxe.lang.EmptyObject empty){
		}
		
		
		public    RareSkillDropControl(global::evtedor.core.DataStorage storage, global::haxe.root.Array<object> available, int forHero){
			global::evtedor.modules.heroskills.sessiondrop.RareSkillDropControl.__hx_ctor_evtedor_modules_heroskills_sessiondrop_RareSkillDropControl(this, storage, available, forHero);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_heroskills_sessiondrop_RareSkillDropControl(global::evtedor.modules.heroskills.sessiondrop.RareSkillDropControl __hx_this, global::evtedor.core.DataStorage storage, global::haxe.root.Array<object> available, int forHero){
			__hx_this.storage = storage;
			__hx_this.available = available;
			__hx_this.forHero = forHero;
		}
		
		
		/// <summary>
		/// Lists the offered rare skills, each needing a skillId. With 3 entries, the stored list
		/// is cleared when a mark arrives while 2 ids are already recorded.
		/// </summary>
		public  global::haxe.root.Array<object> available;
		
		public  int forHero;
		
		public  global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Records one skillId and throws if that id is already in the stored list.
		/// </summary>
		public virtual   void markSkillAsDropped(string skillId){
			// Extends and writes back the array returned by copyObjectDynamic instead of pushing
			// onto the array that getDroppedSkills returned.
			global::haxe.root.Array<object> copy = ((global::haxe.root.Array<object>) (global::evtedor.core.CopyObject.copyObjectDynamic(this.getDroppedSkills())) );
			if (this.isSkillDropped(skillId)) {
				global::System.Exception error = global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Этот скилл уже помечен как выброшенный: ", skillId));
				throw error;
			}
			// Stores the id string itself, which is the form isSkillDropped searches for.
			copy.push(((object) (skillId) ));
			// Tests the stored list before the new id is added. With 3 offered and 2 already
			// stored, the list is deleted and the new id is not kept.
			if (this.allSkillsDropped()) {
				int heroId = this.forHero;
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "droppedRareSkills"});
				this.storage._delete(path);
			}
			else {
				int heroId1 = this.forHero;
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId1), "droppedRareSkills"});
				object value = copy;
				// Saves the extended copy under droppedRareSkills.
				this.storage._set(path, value);
			}
		}
		
		
		/// <summary>
		/// Reports full only at exactly available.length - 1 stored ids, and never when available
		/// is empty.
		/// </summary>
		public virtual   bool allSkillsDropped(){
			return this.getDroppedSkills().length == ( this.available.length - 1 );
		}
		
		
		/// <summary>
		/// Counts an id as dropped when indexOf finds it anywhere in the stored list, starting from
		/// the default index.
		/// </summary>
		public virtual   bool isSkillDropped(string skillId){
			return !(this.getDroppedSkills().indexOf(skillId, default(object)) == -1);
		}
		
		
		/// <summary>
		/// Matches offered entries by skillId alone, so all entries sharing a dropped id are
		/// removed together.
		/// </summary>
		public virtual   global::haxe.root.Array<object> availableWithoutDropped(){
			this.getDroppedSkills();
			global::haxe.root.Array<object> availableWithoutDropped = new global::haxe.root.Array<object>(new object[]{});
			{
				int i = 0;
				global::haxe.root.Array<object> list = this.available;
				while (( i < list.length )) {
					object skill = list[i];
					 ++ i;
					if ( ! (this.isSkillDropped(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "skillId", 857480140, true))))) {
						availableWithoutDropped.push(((object) (skill) ));
					}
				}
			}
			return availableWithoutDropped;
		}
		
		
		/// <summary>
		/// Walks self.heroes[forHero].droppedRareSkills, reading each step only when the previous
		/// one is non-null, and returns a new unsaved empty array when the walk finds nothing.
		/// </summary>
		public virtual   global::haxe.root.Array<object> getDroppedSkills(){
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ((self != null) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : ((object) (null) ));
			object hero = ((heroes != null) ? global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(this.forHero)) : ((object) (null) ));
			// A stored value that is not an array raises InvalidCastException at this cast.
			global::haxe.root.Array<object> dropped = ((hero != null) ? ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "droppedRareSkills", 1647885476, true)) ) : null);
			if (( dropped != null )) {
				return dropped;
			}
			else {
				return new global::haxe.root.Array<object>(new object[]{});
			}
		}
		
		
		/// <summary>
		/// Numeric writes truncate forHero to int.
		/// </summary>
		public override   double __hx_setField_f(string @field, int hash, double value, bool handleProperties){
			switch (hash) {
				case 1186784163:
				{
					this.forHero = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object writes convert forHero through Runtime.toInt and cast available and storage
		/// directly.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 1186784163:
				{
					this.forHero = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 2005096905:
				{
					this.available = ((global::haxe.root.Array<object>) (value) );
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
		/// Returns the field values, or a fresh Closure for each method hash.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 1186784163:
				{
					return this.forHero;
				}
				
				
				case 2005096905:
				{
					return this.available;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 464882540:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("getDroppedSkills"), 464882540)) );
				}
				
				
				case 1552322113:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("availableWithoutDropped"), 1552322113)) );
				}
				
				
				case 779934073:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("isSkillDropped"), 779934073)) );
				}
				
				
				case 189928573:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("allSkillsDropped"), 189928573)) );
				}
				
				
				case 992401994:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("markSkillAsDropped"), 992401994)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override   double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties){
			switch (hash) {
				case 1186784163:
				{
					return ((double) (this.forHero) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Converts the argument for isSkillDropped and markSkillAsDropped with Runtime.toString;
		/// markSkillAsDropped breaks out of the switch and the call returns null.
		/// </summary>
		public override   object __hx_invokeField(string @field, int hash, object[] dynargs){
			switch (hash) {
				case 464882540:
				{
					return this.getDroppedSkills();
				}
				
				
				case 1552322113:
				{
					return this.availableWithoutDropped();
				}
				
				
				case 779934073:
				{
					return this.isSkillDropped(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 189928573:
				{
					return this.allSkillsDropped();
				}
				
				
				case 992401994:
				{
					this.markSkillAsDropped(global::haxe.lang.Runtime.toString(dynargs[0]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("forHero");
			baseArr.push("available");
			baseArr.push("storage");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
