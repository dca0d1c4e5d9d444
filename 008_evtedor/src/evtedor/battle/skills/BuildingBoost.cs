/*
 * Applies a building boost by passing the target's stats.boost and the power to the virtual mod.
 * Here mod does nothing, so subclasses supply the change, and applyToObj ignores the duration and
 * the sub-effect radius. Dynamic access by name hash also works: it returns closures for mod and
 * applyToObj and falls back to the base class for any other hash.
 */
using haxe.lang;
using evtedor.battle.entities;

namespace evtedor.battle.skills {
	public class BuildingBoost : BuildingApplicableSkillEffectDef {
		#region Constructor
		/// <summary>
		/// Unlike the parameterless constructor, this one skips the initialisation routine.
		/// </summary>
		public BuildingBoost(EmptyObject empty) : base(EmptyObject.EMPTY) {
		}
		
		public BuildingBoost() : base(EmptyObject.EMPTY) {
			unchecked {
				BuildingBoost.__hx_ctor_rambo_battle_skills_BuildingBoost(this);
			}
		}
		#endregion

		protected static void __hx_ctor_rambo_battle_skills_BuildingBoost(BuildingBoost __hx_this) {
			BuildingApplicableSkillEffectDef.__hx_ctor_rambo_battle_skills_BuildingApplicableSkillEffectDef(__hx_this);
		}
		
		public virtual void mod(MapObjectStatsBoost boost, int power) {
		}


		public override void applyToObj(MapObject obj, int power, double duration, int subEffectRadius) {
			this.mod(((MapObject) (obj) ).stats.boost, ((int) (power) ));
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return new Closure(this, "mod", 5445314);
				}
				
				case 1063763182:
				{
					return new Closure(this, "applyToObj", 1063763182);
				}
			}

			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1063763182:
				{
					// applyToObj goes through Runtime.slowCallField instead of being called
					// directly.
					return Runtime.slowCallField(this, field, dynargs);
				}
				
				case 5445314:
				{
					this.mod(((MapObjectStatsBoost) (dynargs[0]) ), ((int) (Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}

			// Only the direct call to mod reaches this line, so a dynamic call to mod returns
			// null.
			return null;
		}


	}
}
