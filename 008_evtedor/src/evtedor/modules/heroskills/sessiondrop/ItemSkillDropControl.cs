/*
 * Tracks which of a hero's offered skill-slot skills have already been dropped during a session.
 * The list lives in DataStorage at self.heroes[forHero].droppedSlotSkills as skill objects
 * identified by skillId together with level. markSkillAsDropped appends one entry, or deletes the
 * whole list when the stored list already holds available.length - 1 entries.
 * availableWithoutDropped first clears a list that has reached that size, then filters available
 * against it. getDroppedSkills is the single read path, and each check re-reads storage instead of
 * caching.
 */
using System;


namespace evtedor.modules.heroskills.sessiondrop
{
	#pragma warning disable
	public class ItemSkillDropControl : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves storage and available null, so every method except the dynamic accessors would
		/// fail.
		/// </summary>
		public    ItemSkillDropControl(global::haxe.lang.EmptyObject empty){
		}
		
		
		public    ItemSkillDropControl(global::evtedor.core.DataStorage storage, global::haxe.root.Array<object> available, int forHero){
			global::evtedor.modules.heroskills.sessiondrop.ItemSkillDropControl.__hx_ctor_evtedor_modules_heroskills_sessiondrop_ItemSkillDropControl(this, storage, available, forHero);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_heroskills_sessiondrop_ItemSkillDropControl(global::evtedor.modules.heroskills.sessiondrop.ItemSkillDropControl __hx_this, global::evtedor.core.DataStorage storage, global::haxe.root.Array<object> available, int forHero){
			__hx_this.storage = storage;
			__hx_this.available = available;
			__hx_this.forHero = forHero;
		}
		
		
		/// <summary>
		/// Lists the offered skills, each needing skillId and level. Its length sets the reset
		/// point of length - 1, so with 4 offered skills the list is cleared once 3 are recorded.
		/// </summary>
		public  global::haxe.root.Array<object> available;
		
		/// <summary>
		/// Keys the hero under self.heroes after Std.string conversion, for both reads and deletes.
		/// </summary>
		public  int forHero;
		
		public  global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Records one dropped skill, identified by its skillId and level, and throws if that pair
		/// is already recorded.
		/// </summary>
		public virtual   void markSkillAsDropped(object skill){
			// Extends and writes back the array returned by copyObjectDynamic, rather than pushing
			// onto the array that getDroppedSkills returned.
			global::haxe.root.Array<object> copy = ((global::haxe.root.Array<object>) (global::evtedor.core.CopyObject.copyObjectDynamic(this.getDroppedSkills())) );
			// Guards against duplicates per skillId and level: the same skillId at another level
			// counts as a different entry and is accepted.
			if (this.isSkillDropped(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "skillId", 857480140, true)), ((int) (global::haxe.lang.Runtime.getField_f(skill, "level", 1919096196, true)) ))) {
				string skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "skillId", 857480140, true));
				global::System.Exception error = global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Этот скилл уже помечен как выброшенный: ", skillId));
				throw error;
			}
			copy.push(((object) (skill) ));
			// Checks the stored list, not the copy holding the new entry. With 4 offered and 3
			// already stored, this call deletes the list instead of saving a fourth entry, and the
			// next cycle starts empty.
			if (this.allSkillsDropped()) {
				int heroId = this.forHero;
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "droppedSlotSkills"});
				// Removes the whole droppedSlotSkills entry, so getDroppedSkills afterwards
				// returns an empty array.
				this.storage._delete(path);
			}
			else {
				int heroId1 = this.forHero;
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId1), "droppedSlotSkills"});
				object value = ((object) (copy) );
				// Replaces the stored list with the extended copy.
				this.storage._set(path, value);
			}
		}
		
		
		/// <summary>
		/// Uses equality with available.length - 1, whereas droppedSkillsOverflowCheck uses &gt;=.
		/// With an empty available list the target is -1, which this never reports.
		/// </summary>
		public virtual   bool allSkillsDropped(){
			return this.getDroppedSkills().length == ( this.available.length - 1 );
		}
		
		
		/// <summary>
		/// Scans the list linearly and matches on both the skillId string and the level truncated
		/// to int. Storage is read again on each call.
		/// </summary>
		public virtual   bool isSkillDropped(string skillId, int level){
			global::haxe.root.Array<object> droppedSkills = this.getDroppedSkills();
			{
				int i = 0;
				global::haxe.root.Array<object> list = droppedSkills;
				while (( i < list.length )) {
					object skill = list[i];
					 ++ i;
					if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "skillId", 857480140, true)) == skillId ) && ( ((int) (global::haxe.lang.Runtime.getField_f(skill, "level", 1919096196, true)) ) == level ) )) {
						return true;
					}
				}
			}
			return false;
		}
		
		
		public virtual   global::haxe.root.Array<object> availableWithoutDropped(){
			// Clears an overfull list before filtering. With 4 offered and 3 stored, the list is
			// deleted, nothing counts as dropped, and all 4 skills come back.
			this.droppedSkillsOverflowCheck();
			global::haxe.root.Array<object> availableWithoutDropped = new global::haxe.root.Array<object>(new object[]{});
			{
				int i = 0;
				global::haxe.root.Array<object> list = this.available;
				while (( i < list.length )) {
					object skill = list[i];
					 ++ i;
					// Reads storage again through isSkillDropped for each offered skill, keeping
					// only skills whose skillId and level pair is not recorded, in the order of
					// available.
					if ( ! (this.isSkillDropped(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "skillId", 857480140, true)), ((int) (global::haxe.lang.Runtime.getField_f(skill, "level", 1919096196, true)) )))) {
						availableWithoutDropped.push(((object) (skill) ));
					}
				}
			}
			return availableWithoutDropped;
		}
		
		
		/// <summary>
		/// Walks self.heroes[forHero].droppedSlotSkills, reading each step only when the previous
		/// one is non-null.
		/// </summary>
		public virtual   global::haxe.root.Array<object> getDroppedSkills(){
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ((self != null) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : ((object) (null) ));
			object hero = ((heroes != null) ? global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(this.forHero)) : ((object) (null) ));
			// Casts a stored value to Array<object>, so a non-array value raises
			// InvalidCastException.
			global::haxe.root.Array<object> dropped = ((hero != null) ? ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(hero, "droppedSlotSkills", 1997362816, true)) ) : null);
			if (( dropped != null )) {
				return dropped;
			}
			else {
				// Returns a fresh array when nothing is stored; it is not saved, so pushing onto
				// it changes nothing in storage.
				return new global::haxe.root.Array<object>(new object[]{});
			}
		}
		
		
		/// <summary>
		/// Uses &gt;=, so the check also catches lists longer than the reset point. With available
		/// empty, the reset point is -1 and the delete runs even when nothing is stored.
		/// </summary>
		public virtual   void droppedSkillsOverflowCheck(){
			if (this.getDroppedSkills().length >= ( this.available.length - 1 )) {
				int heroId = this.forHero;
				global::haxe.root.Array<object> path = new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "droppedSlotSkills"});
				this.storage._delete(path);
			}
		}
		
		
		/// <summary>
		/// Numeric writes truncate forHero to int; other hashes go to the base.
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
		/// Returns the field values, or a fresh Closure over the named method for each method hash.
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
				
				
				case 90537700:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("droppedSkillsOverflowCheck"), 90537700)) );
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
		/// Converts the two isSkillDropped arguments with toString and toInt. The void methods
		/// break out of the switch and the call returns null.
		/// </summary>
		public override   object __hx_invokeField(string @field, int hash, object[] dynargs){
			switch (hash) {
				case 90537700:
				{
					this.droppedSkillsOverflowCheck();
					break;
				}
				
				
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
					return this.isSkillDropped(global::haxe.lang.Runtime.toString(dynargs[0]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
				}
				
				
				case 189928573:
				{
					return this.allSkillsDropped();
				}
				
				
				case 992401994:
				{
					this.markSkillAsDropped(dynargs[0]);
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
