/*
 * Base for skill effects that act on map objects such as buildings, chosen either across the whole
 * map or around a point. applyDefender routes to applyDefenderGlobal when the global flag is set,
 * which is the default. Otherwise it queries the battle state's object collection with a callback
 * object. The global path filters every object itself and calls applyToObj, which subclasses
 * override. The four filter fields are settable by name through the Haxe runtime's field hooks.
 */
using System;
namespace evtedor.battle.skills{
	public class BuildingApplicableSkillEffectDef : global::evtedor.battle.skills.SkillEffectDef, global::haxe.lang.IHxObject, global::evtedor.battle.skills.RangeSkill {
		/// <summary>
		/// Skips initialisation, leaving global false and the other fields at their defaults,
		/// unlike the parameterless constructor.
		/// </summary>
		public    BuildingApplicableSkillEffectDef(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    BuildingApplicableSkillEffectDef() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.BuildingApplicableSkillEffectDef.__hx_ctor_rambo_battle_skills_BuildingApplicableSkillEffectDef(this);
		}
		
		
		/// <summary>
		/// Defaults: global on, temporary objects excluded, and no defId or type filter.
		/// </summary>
		protected static   void __hx_ctor_rambo_battle_skills_BuildingApplicableSkillEffectDef(global::evtedor.battle.skills.BuildingApplicableSkillEffectDef self){
			self.affectTemporary = false;
			self.type = default(string);
			self.defId = default(string);
			self.@global = true;
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(self);
		}
		
		
		public    string defId;
		
		/// <summary>
		/// When true, position and radius are ignored and every object in the battle is considered.
		/// </summary>
		public    bool @global;
		
		public    string type;
		
		public    bool affectTemporary;
		
		/// <summary>
		/// A null defId filter matches any building id; otherwise the ids must be equal.
		/// </summary>
		public   bool isApplicableBuildingDefId(string defId){
			if (( this.defId != default(string) )) {
				return ( this.defId == defId );
			}
			
			return true;
		}
		
		
		public override   void applyDefender(int posX, int posY, int radius, int power, double duration, int subEffectRadius){
			global::evtedor.battle.skills.BuildingApplicableSkillEffectDef self = this;
			if (this.@global) {
				this.applyDefenderGlobal(power, duration, subEffectRadius);
				return;
			}
			
			// The query uses a squared radius widened by 8, so radius 10 gives 324. The exact
			// square, 100, goes to the callback along with the other arguments.
			int square = ( ( radius + 8 ) * ( radius + 8 ) );
			int square2 = ( radius * radius );
			global::evtedor.battle.State.instance.objects.query(posX, posY, square, new global::evtedor.battle.skills.BuildingApplicableSkillEffectDef_applyDefender_387__Fun(square2, subEffectRadius, square, power, posY, posX, duration, self), null);
		}
		
		
		/// <summary>
		/// Walks the collection's backing array once, applying the effect to each object that
		/// passes every filter.
		/// </summary>
		public override   void applyDefenderGlobal(int power, double duration, int subEffectRadius){
			global::evtedor.battle.ObjectCollection objects = global::evtedor.battle.State.instance.objects;
			int length = objects.objects.Length;
			global::evtedor.battle.entities.MapObject[] all = objects.objects;
			int index = 0;
			while (( index < length )) {
				global::evtedor.battle.entities.MapObject it = all[index++];
				// An object is skipped if it expires and affectTemporary is off, if its battle
				// type is Obstacle, or if a set defId or type filter does not match its
				// definition.
				bool skip = ( ( it.def.isExpiring && !(this.affectTemporary) ) || ( it.def.battleType == "Obstacle" ) || ( ( this.defId != default(string) ) && ( this.defId != it.def.defId ) ) || ( ( this.type != default(string) ) && ( it.def.type != this.type ) ) );
				if (skip) {
					continue;
				}
				
				this.applyToObj(it, power, duration, subEffectRadius);
			}
			
		}
		
		
		/// <summary>
		/// No-op hook for the per-object change; ArmorReducingExplosionSkill and FreezeBulletSkill
		/// override it.
		/// </summary>
		public virtual   void applyToObj(global::evtedor.battle.entities.MapObject obj, int power, double duration, int subEffectRadius){
		}
		
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 665989475:
				{
					this.@global = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 825816508:
				{
					this.affectTemporary = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 1292432058:
				{
					this.type = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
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
				case 665989475:
				{
					return this.@global;
				}
				
				
				case 825816508:
				{
					return this.affectTemporary;
				}
				
				
				case 952296625:
				{
					return new global::haxe.lang.Closure(this, "applyDefender", 952296625);
				}
				
				
				case 1063763182:
				{
					return new global::haxe.lang.Closure(this, "applyToObj", 1063763182);
				}
				
				
				case 1292432058:
				{
					return this.type;
				}
				
				
				case 1461859584:
				{
					return this.defId;
				}
				
				
				case 1889772788:
				{
					return new global::haxe.lang.Closure(this, "applyDefenderGlobal", 1889772788);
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
		/// applyDefender and applyDefenderGlobal go through the runtime's slow call by name;
		/// applyToObj returns null after running.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs){
			switch (hash){
				case 952296625:
				case 1889772788:
				{
					return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
				}
				
				
				case 1063763182:
				{
					this.applyToObj(((global::evtedor.battle.entities.MapObject) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), global::haxe.lang.Runtime.toDouble(dynargs[2]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ));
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
		
		
		/// <summary>
		/// Adds this class's field names before the base adds its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("affectTemporary");
			baseArr.push("type");
			baseArr.push("defId");
			baseArr.push("global");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
