/*
 * Tracks a damage bonus for a building that stacks over time. start resets the stack count and
 * anchors the clock. update adds one stack per full 1000 time units elapsed, up to stats.maxStack.
 * getAddedDamage turns the current stack into extra damage, at stats.percent of a base value per
 * stack. start must run before update, because update measures elapsed time from lastUpdateTime.
 * The remaining overrides expose count, lastUpdateTime, stats and the three methods to haxe.lang
 * runtime reflection by field hash.
 */
namespace evtedor.battle.entities.objects;
using System;
using haxe.lang;
public  class AttackBoostInstance : global::haxe.lang.HxObject {
	public     AttackBoostInstance(global::haxe.lang.EmptyObject empty){
		unchecked {
		}
	}
	#line default
	public     AttackBoostInstance(global::evtedor.battle.BuildingAttackBoostStats stats){
		unchecked {
			evtedor.battle.entities.objects.AttackBoostInstance.__hx_ctor_evtedor_battle_entities_objects_AttackBoostInstance(this, stats);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_objects_AttackBoostInstance(global::evtedor.battle.entities.objects.AttackBoostInstance self, global::evtedor.battle.BuildingAttackBoostStats stats){
		unchecked {
			self.stats = stats;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Supplies percent and maxStack; it is set only by the constructor or the reflective setter.
	/// </summary>
	public     global::evtedor.battle.BuildingAttackBoostStats stats;
	
	/// <summary>
	/// Time up to which stacks have already been counted; it moves only in whole 1000-unit steps
	/// after start.
	/// </summary>
	public     int lastUpdateTime;
	
	/// <summary>
	/// Current stack count, kept between 0 and stats.maxStack by update.
	/// </summary>
	public     int count;
	
	public     virtual   int getAddedDamage(int baseDamage){
		unchecked {
			// With no stacks it returns 0 early, so stats is not read.
			if (( this.count == 0 )) {
				return ((int) (0) );
			}
			// The bonus is percent times stacks over 100, times base, truncated by the int cast.
			// Base 200, percent 5 and count 3 give 200 * 0.15 = 30.
			return ((int) (( baseDamage * ( ( this.stats.percent * this.count ) / ((double) (100) ) ) )) );
		}
		#line default
	}
	#line default
	
	public     virtual   void start(int time){
		unchecked {
			// Restarting drops all stacks and measures later updates from this time.
			this.count = 0;
			this.lastUpdateTime = time;
		}
		#line default
	}
	#line default
	
	public     virtual   void update(int time){
		unchecked {
			// Once the cap is reached it returns without moving lastUpdateTime, so no further
			// stacks are counted.
			if (( this.count >= this.stats.maxStack )) {
				return;
			}
			// Integer division keeps only whole steps. For example, time 3500 with lastUpdateTime
			// 1000 gives 2.
			int countToAdd = ( ( time - this.lastUpdateTime ) / 1000 );
			if (( countToAdd > 0 )) {
				// The anchor advances by whole steps rather than to time, so the leftover 500
				// carries into the next update; in the example lastUpdateTime becomes 3000.
				this.lastUpdateTime += ( countToAdd * 1000 );
				this.count += countToAdd;
				// Clamps when several steps land at once and pass the cap.
				if (( this.count > this.stats.maxStack )) {
					this.count = this.stats.maxStack;
				}
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Numeric setter: count and lastUpdateTime are truncated from double, and other hashes go to
	/// the base class.
	/// </summary>
	public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 1248019663:
				{
					this.count = ((int) (@value) );
					return @value;
				}
				
				
				case 2033732780:
				{
					this.lastUpdateTime = ((int) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The object setter also accepts stats; a value of another type fails the cast.
	/// </summary>
	public override   object __hx_setField(string field, int hash, object @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 1248019663:
				{
					this.count = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 2033732780:
				{
					this.lastUpdateTime = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 67859999:
				{
					this.stats = ((global::evtedor.battle.BuildingAttackBoostStats) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Methods come back as Closure objects bound to this instance, and fields come back boxed.
	/// </summary>
	public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
		unchecked {
			switch (hash) {
				case 117802505:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("update") ), 117802505);
				}
				
				
				case 67859554:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("start") ), 67859554);
				}
				
				
				case 17513561:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("getAddedDamage") ), 17513561);
				}
				
				
				case 1248019663:
				{
					return ((object) (this.count) );
				}
				
				
				case 2033732780:
				{
					return ((object) (this.lastUpdateTime) );
				}
				
				
				case 67859999:
				{
					return ((object) (this.stats) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
		unchecked {
			switch (hash) {
				case 1248019663:
				{
					return ((double) (this.count) );
				}
				
				
				case 2033732780:
				{
					return ((double) (this.lastUpdateTime) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The first dynamic argument is converted with Runtime.toInt. update and start return null,
	/// while getAddedDamage returns its boxed result.
	/// </summary>
	public override   object __hx_invokeField(string field, int hash, object[] dynargs){
		unchecked {
			switch (hash) {
				case 117802505:
				{
					this.update(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
				case 67859554:
				{
					this.start(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
				case 17513561:
				{
					return ((object) (this.getAddedDamage(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ))) );
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			return default(object);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Lists this class's three fields ahead of the base class fields.
	/// </summary>
	public override   void __hx_getFields(global::haxe.root.Array baseArr){
		unchecked {
			baseArr.push("count");
			baseArr.push("lastUpdateTime");
			baseArr.push("stats");
			{
				base.__hx_getFields(baseArr);
			}
		}
		#line default
	}
	#line default
	
} // end class AttackBoostInstance
