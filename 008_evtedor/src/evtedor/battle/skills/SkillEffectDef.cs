namespace evtedor.battle.skills {
	/// <summary>
	/// One effect of a hero skill, perk or battle modifier. Before the battle starts State hands
	/// it the power, duration and range the skill has: applyAttacker for the attacking squads
	/// (squadId -1 for all), applyDefender around a defending hero, applyDefenderGlobal for the
	/// whole base, applySelf for the defending hero itself. This base does nothing.
	/// </summary>
	public class SkillEffectDef : global::haxe.lang.HxObject {
		public SkillEffectDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SkillEffectDef() {
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_skills_SkillEffectDef(global::evtedor.battle.skills.SkillEffectDef __hx_this) {
		}
		
		
		/// <summary>
		/// Called once by Defs.init with the id of the skill the effect belongs to.
		/// </summary>
		public virtual void init(string skillId, global::evtedor.battle.Defs defs) {
		}
		
		
		public virtual void applyAttacker(int squadId, int power, global::evtedor.battle.AttackerMods mods, double duration, int subEffectRadius) {
		}
		
		
		public virtual void applyDefender(int posX, int posY, int radius, int power, double duration, int subEffectRadius) {
		}
		
		
		public virtual void applyDefenderGlobal(int power, double duration, int subEffectRadius) {
		}
		
		
		public virtual void applySelf(global::evtedor.battle.entities.Unit hero, int power) {
		}
		
		
		/// <summary>
		/// The stats of the squads a squad id stands for: that one squad, or all for -1.
		/// </summary>
		public static global::haxe.root.Array getSquads(int squadId, global::evtedor.battle.AttackerMods mods) {
			global::haxe.root.Array squads = new global::haxe.root.Array(new object[]{});
			if (( squadId >= 0 )) {
				squads.push(mods.squads[squadId]);
			}
			else {
				int i = 0;
				while (( i < mods.squads.Length )) {
					squads.push(mods.squads[i++]);
				}
				
			}
			
			return squads;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1169898256:
						return new global::haxe.lang.Closure(this, "init", 1169898256);
					case 1091712451:
						return new global::haxe.lang.Closure(this, "applyAttacker", 1091712451);
					case 952296625:
						return new global::haxe.lang.Closure(this, "applyDefender", 952296625);
					case 1889772788:
						return new global::haxe.lang.Closure(this, "applyDefenderGlobal", 1889772788);
					case 908037146:
						return new global::haxe.lang.Closure(this, "applySelf", 908037146);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1169898256:
						this.init(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.battle.Defs) (dynargs[1])));
						break;
					case 1091712451:
						this.applyAttacker(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.AttackerMods) (dynargs[2])), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
						break;
					case 952296625:
						this.applyDefender(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]), global::haxe.lang.Runtime.toInt(dynargs[5]));
						break;
					case 1889772788:
						this.applyDefenderGlobal(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					case 908037146:
						this.applySelf(((global::evtedor.battle.entities.Unit) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
}
