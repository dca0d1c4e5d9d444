/*
 * Area skill that hands objects near a point to a callback, together with a damage source id. It
 * defines no applyDefender of its own. RangeActionArmorSkill and RangeUnitArmorSkill resolve the
 * damage source from an action or unit definition and then call apply. defId is the filter tested
 * by isApplicableBuildingDefId.
 */
using System;
namespace evtedor.battle.skills{
	public class DamageSourceArmorSkill : global::evtedor.battle.skills.SkillEffectDef, global::haxe.lang.IHxObject, global::evtedor.battle.skills.RangeSkill {
		/// <summary>
		/// Skips the base initialisation chain; defId starts null either way.
		/// </summary>
		public    DamageSourceArmorSkill(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    DamageSourceArmorSkill() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.DamageSourceArmorSkill.__hx_ctor_rambo_battle_skills_DamageSourceArmorSkill(this);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_DamageSourceArmorSkill(global::evtedor.battle.skills.DamageSourceArmorSkill self){
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(self);
		}
		
		
		/// <summary>
		/// Building definition id to match; null, the starting value, lets every id pass.
		/// </summary>
		public    string defId;
		
		public   bool isApplicableBuildingDefId(string defId){
			if (( this.defId != default(string) )) {
				return ( this.defId == defId );
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Uses the same search area as BuildingApplicableSkillEffectDef: objects within (radius +
		/// 8) squared are queried, so radius 4 gives 144. The callback receives the exact square,
		/// 16, plus the power, the centre and damageSource.
		/// </summary>
		public virtual   void apply(int posX, int posY, int radius, int power, int damageSource){
			global::evtedor.battle.skills.DamageSourceArmorSkill self = this;
			int square = ( ( radius + 8 ) * ( radius + 8 ) );
			int square2 = ( radius * radius );
			global::evtedor.battle.State.instance.objects.query(posX, posY, square, new global::evtedor.battle.skills.DamageSourceArmorSkill_apply_233__Fun(square2, square, power, posY, posX, damageSource, self), null);
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 1461859584:
				{
					this.defId = global::haxe.lang.Runtime.toString(value);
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
				case 607880558:
				{
					return new global::haxe.lang.Closure(this, "apply", 607880558);
				}
				
				
				case 1461859584:
				{
					return this.defId;
				}
				
				
				case 2085660227:
				{
					return new global::haxe.lang.Closure(this, "isApplicableBuildingDefId", 2085660227);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// apply converts all five dynamic arguments to int and returns null;
		/// isApplicableBuildingDefId returns its bool.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs){
			switch (hash){
				case 607880558:
				{
					this.apply(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ));
					break;
				}
				
				
				case 2085660227:
				{
					return this.isApplicableBuildingDefId(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("defId");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
