/*
 * Armor skill whose damage source comes from an action definition, looked up by actionId in the
 * battle state's defs. When the action exists, applyDefender passes position, radius and power to
 * DamageSourceArmorSkill.apply along with that action's damageSource. duration and subEffectRadius
 * are not used.
 */
using System;
namespace evtedor.battle.skills{
	public class RangeActionArmorSkill : global::evtedor.battle.skills.DamageSourceArmorSkill {
		public    RangeActionArmorSkill(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Runs the base initialisation first, then stores both ids, so the given defId is not
		/// reset afterwards.
		/// </summary>
		public    RangeActionArmorSkill(string actionId, string defId) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.RangeActionArmorSkill.__hx_ctor_rambo_battle_skills_RangeActionArmorSkill(this, actionId, defId);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_RangeActionArmorSkill(global::evtedor.battle.skills.RangeActionArmorSkill self, string actionId, string defId){
			global::evtedor.battle.skills.DamageSourceArmorSkill.__hx_ctor_rambo_battle_skills_DamageSourceArmorSkill(self);
			self.actionId = actionId;
			self.defId = defId;
		}
		
		
		/// <summary>
		/// Key into State.instance.defs.actions; set at construction or by name through
		/// __hx_setField.
		/// </summary>
		public    string actionId;
		
		public override   void applyDefender(int posX, int posY, int radius, int power, double duration, int subEffectRadius){
			// An unknown actionId yields null from the map, and the skill then does nothing.
			global::evtedor.battle.ActionDef action = ((global::evtedor.battle.ActionDef) (((global::haxe.ds.StringMap) ((object) (global::evtedor.battle.State.instance.defs.actions)) ).get(this.actionId)) );
			if (( action != default(global::evtedor.battle.ActionDef) )) {
				this.apply(posX, posY, radius, power, action.damageSource);
			}
			
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 1628788017:
				{
					this.actionId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Serves applyDefender and actionId here and leaves other names to DamageSourceArmorSkill.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
				case 952296625:
				{
					return new global::haxe.lang.Closure(this, "applyDefender", 952296625);
				}
				
				
				case 1628788017:
				{
					return this.actionId;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("actionId");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
