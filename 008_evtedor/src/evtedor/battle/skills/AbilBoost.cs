/*
 * Raises the stats of battle actions by a skill's power, either for one named action or for every
 * action the battle state lists. Both the attacker and defender entry points drop every argument
 * but power and call apply. apply picks the set of actions and calls modAction for each. modAction
 * fetches that action's stats and calls mod, which does nothing here and is where subclasses
 * change one stat. The rest of the class exposes abil and these methods by field hash for the Haxe
 * runtime's dynamic access.
 */
using System;
namespace evtedor.battle.skills{
	public class AbilBoost : global::evtedor.battle.skills.SkillEffectDef {
		/// <summary>
		/// Takes the empty marker and runs no initialisation, so abil stays at its default. The
		/// other constructor runs the full chain.
		/// </summary>
		public    AbilBoost(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    AbilBoost() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(this);
		}
		
		
		/// <summary>
		/// Clears abil before running the base initialisation, so a fresh effect targets every
		/// action until abil is set.
		/// </summary>
		protected static   void __hx_ctor_rambo_battle_skills_AbilBoost(global::evtedor.battle.skills.AbilBoost self){
			self.abil = default(string);
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(self);
		}
		
		
		/// <summary>
		/// Name of the single action to boost; null means apply boosts every action name from the
		/// battle state.
		/// </summary>
		public    string abil;
		
		public override   void applyAttacker(int squadId, int power, global::evtedor.battle.AttackerMods mods, double duration, int subEffectRadius){
			this.apply(power);
		}
		
		
		public override   void applyDefender(int posX, int posY, int radius, int power, double duration, int subEffectRadius){
			this.apply(power);
		}
		
		
		public virtual   void apply(int power){
			// With abil null, the iterator from getActionNames is walked with hasNext and next,
			// and each name gets the same power.
			if (( this.abil == default(string) )) {
				object actionNames = global::evtedor.battle.State.instance.getActionNames();
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(actionNames, "hasNext", 407283053, default(object[])))) {
					this.modAction(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(actionNames, "next", 1224901875, default(object[]))), power);
				}
				
			}
			else {
				this.modAction(this.abil, power);
			}
			
		}
		
		
		/// <summary>
		/// Actions with no stats in the battle state are skipped without error.
		/// </summary>
		public virtual   void modAction(string actionName, int power){
			global::evtedor.battle.AbilStats stats = global::evtedor.battle.State.instance.getActionStats(actionName);
			if (( stats != default(global::evtedor.battle.AbilStats) )) {
				this.mod(stats, power);
			}
			
		}
		
		
		/// <summary>
		/// No-op hook; each subclass overrides it to change one field of stats.boost.
		/// </summary>
		public virtual   void mod(global::evtedor.battle.AbilStats stats, int power){
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 1080584964:
				{
					this.abil = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
				case 5445314:
				{
					return new global::haxe.lang.Closure(this, "mod", 5445314);
				}
				
				
				case 652624920:
				{
					return new global::haxe.lang.Closure(this, "modAction", 652624920);
				}
				
				
				case 607880558:
				{
					return new global::haxe.lang.Closure(this, "apply", 607880558);
				}
				
				
				case 1091712451:
				{
					return new global::haxe.lang.Closure(this, "applyAttacker", 1091712451);
				}
				
				
				case 952296625:
				{
					return new global::haxe.lang.Closure(this, "applyDefender", 952296625);
				}
				
				
				case 1080584964:
				{
					return this.abil;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// applyDefender and applyAttacker fall back to the runtime's slow call by name. The void
		/// methods return null after running.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs){
			switch (hash){
				case 952296625:
				case 1091712451:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 5445314:
				{
					this.mod(((global::evtedor.battle.AbilStats) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 652624920:
				{
					this.modAction(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					break;
				}
				
				
				case 607880558:
				{
					this.apply(global::haxe.lang.Runtime.toInt(dynargs[0]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("abil");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
