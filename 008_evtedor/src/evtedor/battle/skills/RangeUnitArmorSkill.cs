/*
 * Armor skill whose damage source comes from a unit definition, looked up by unitId in the battle
 * state's defs. When the unit exists, applyDefender forwards position, radius and power to
 * DamageSourceArmorSkill.apply with that unit's damageSource. duration and subEffectRadius are
 * ignored.
 */
using System;
namespace evtedor.battle.skills{
	public class RangeUnitArmorSkill : global::evtedor.battle.skills.DamageSourceArmorSkill {
		public    RangeUnitArmorSkill(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Runs the base initialisation before storing both ids, so the given defId survives it.
		/// </summary>
		public    RangeUnitArmorSkill(string unitId, string defId) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.RangeUnitArmorSkill.__hx_ctor_rambo_battle_skills_RangeUnitArmorSkill(this, unitId, defId);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_RangeUnitArmorSkill(global::evtedor.battle.skills.RangeUnitArmorSkill self, string unitId, string defId){
			global::evtedor.battle.skills.DamageSourceArmorSkill.__hx_ctor_rambo_battle_skills_DamageSourceArmorSkill(self);
			self.unitId = unitId;
			self.defId = defId;
		}
		
		
		/// <summary>
		/// Key into State.instance.defs.units; set at construction or by name through
		/// __hx_setField.
		/// </summary>
		public    string unitId;
		
		public override   void applyDefender(int posX, int posY, int radius, int power, double duration, int subEffectRadius){
			// An unknown unitId gives null from the map, so nothing is applied.
			global::evtedor.battle.UnitDef unit = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (global::evtedor.battle.State.instance.defs.units)) ).get(this.unitId)) );
			if (( unit != default(global::evtedor.battle.UnitDef) )) {
				this.apply(posX, posY, radius, power, unit.damageSource);
			}
			
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 1670689663:
				{
					this.unitId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Serves applyDefender and unitId here and passes other names to DamageSourceArmorSkill.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
				case 952296625:
				{
					return new global::haxe.lang.Closure(this, "applyDefender", 952296625);
				}
				
				
				case 1670689663:
				{
					return this.unitId;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("unitId");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
