/*
 * Collects into the shared skills map every skill definition that one hero needs. These are the
 * base skill named by its hero definition, a rare skill when it differs from the base one, and the
 * skill of each entry in its skillSlots. Each id is converted through
 * BattleConverter.convertHeroSkillDef from the matching field of skillDefs, but only when the map
 * lacks that id. Heroes that share skills therefore cost one conversion per id. The map is filled
 * in place and the callback returns null.
 */
using haxe.lang;
using evtedor;
using evtedor.battle.skills;

namespace evtedor {
	public class BattleConverter_convertHeroSkillDefs_1209__Fun : Function {
		
		public BattleConverter_convertHeroSkillDefs_1209__Fun(global::haxe.ds.StringMap skills, object skillDefs, object heroDefs) : base(3, 0) {
			this.skills = skills;
			this.skillDefs = skillDefs;
			this.heroDefs = heroDefs;
		}
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			object state = __fn_dyn3 == Runtime.undefined ? ((object) (__fn_float3)) : __fn_dyn3;
			object v = __fn_dyn2 == Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			string key = __fn_dyn1 == Runtime.undefined ? ( (( global::haxe.lang.Runtime.toString(((double) (__fn_float1))) ))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			// The hero definition is found in heroDefs by the second argument's defId, and its
			// skillId names the base skill.
			object hDef = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(v, "defId", (((int) (1461859584))), true)));
			string k = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hDef, "skillId", (((int) (857480140))), true));
			bool value = this.skills.exists(k);
			if (!value) {
				string baseSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hDef, "skillId", (((int) (857480140))), true));
				SkillDef value1 = evtedor.BattleConverter.convertHeroSkillDef(global::haxe.root.Reflect.field(this.skillDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hDef, "skillId", (((int) (857480140))), true))));
				this.skills.set(baseSkillId, value1);
			}
			string rareSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(v, "rareSkillId", (((int) (1075329738))), true));
			// A null rare skill id is skipped, and so is one equal to the base skill id. For
			// example, with skillId "a" and rareSkillId "a", nothing further happens here.
			if ((rareSkillId != null) && !( ( rareSkillId == global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hDef, "skillId", (((int) (857480140))), true)) ) )) {
				bool value2 = this.skills.exists(rareSkillId);
				if (!value2) {
					SkillDef value3 = evtedor.BattleConverter.convertHeroSkillDef(global::haxe.root.Reflect.field(this.skillDefs, rareSkillId));
					this.skills.set(rareSkillId, value3);
				}
			}
			global::haxe.root.Array skillSlots = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(v, "skillSlots", (((int) (1302228324))), true)) );
			// A null skillSlots array adds no slot skills. Otherwise slots are visited in array
			// order, and each slot's skillId gets the same exists-then-convert treatment.
			if (skillSlots != null) {
				int _g = 0;
				while (( _g < skillSlots.length )) {
					object skillSlot = skillSlots.__get(_g);
					_g++;
					bool value4 = this.skills.exists(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillSlot, "skillId", (((int) (857480140))), true)));
					if (!value4) {
						string ssId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillSlot, "skillId", (((int) (857480140))), true));
						SkillDef value5 = evtedor.BattleConverter.convertHeroSkillDef(global::haxe.root.Reflect.field(this.skillDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillSlot, "skillId", (((int) (857480140))), true))));
						this.skills.set(ssId, value5);
					}
				}
			}
			return default(object);
		}
		
		public global::haxe.ds.StringMap skills;
		
		public object skillDefs;
		
		public object heroDefs;
	}
}
