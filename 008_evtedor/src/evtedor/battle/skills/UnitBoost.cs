/*
 * Applies a skill's stat boost to the attacking side: applyAttacker picks the squads, then the
 * targets within each squad, and hands each target to mod. The base body of mod does nothing, so
 * the stat change itself lives only in an override of mod. The fields unitId, global, hero and
 * applyOrder steer the choice. The __hx_ field methods read and write those fields by name: each
 * routes a hash to the matching field or method and passes any other hash on to SkillEffectDef.
 */
namespace evtedor.battle.skills {
	/// <summary>
	/// A skill that boosts a stat of the attacking units: of its hero's squad, or of every squad
	/// when global. With hero set it boosts the heroes instead; with unitId set only units, and
	/// spawned units, of that def. mod chooses the stat.
	/// </summary>
	public class UnitBoost : global::evtedor.battle.skills.SkillEffectDef {
		/// <summary>
		/// Leaves unitId, global, hero and applyOrder at their C# defaults, because the initializer
		/// below is not run.
		/// </summary>
		public UnitBoost(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoost() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.UnitBoost.__hx_ctor_evtedor_battle_skills_UnitBoost(this);
		}
		
		
		/// <summary>
		/// Sets this class's defaults first (no unit filter, own squad only, units rather than
		/// heroes, applyOrder 0), then runs the SkillEffectDef initializer on the same instance.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_skills_UnitBoost(global::evtedor.battle.skills.UnitBoost __hx_this) {
			__hx_this.unitId = null;
			__hx_this.@global = false;
			__hx_this.hero = false;
			__hx_this.applyOrder = 0;
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public string unitId;
		
		public bool @global;
		
		public bool hero;
		
		public int applyOrder;
		
		public override void applyAttacker(int squadId, int power, global::evtedor.battle.AttackerMods mods, double duration, int subEffectRadius) {
			// A global boost passes -1 to getSquads instead of the caller's squadId.
			global::haxe.root.Array squads = global::evtedor.battle.skills.SkillEffectDef.getSquads(( (this.@global) ? (-1) : (squadId) ), mods);
			int i = 0;
			while (( i < squads.length )) {
				global::evtedor.battle.SquadStats squad = ((global::evtedor.battle.SquadStats) (squads.__get(i++)) );
				// In hero mode, the unit and spawned-unit checks are skipped for every squad, and
				// a squad without a hero gets nothing.
				if (this.hero) {
					if (( squad.hero != null )) {
						this.mod(squad.hero, power, this.applyOrder);
					}
					
					continue;
				}
				
				// With unitId null, every squad's own unit is boosted; with unitId set, only a
				// unit whose defId equals it.
				if (( ( squad.unit != null ) && ( ( this.unitId == null ) || ( squad.unit.defId == this.unitId ) ) )) {
					this.mod(squad.unit, power, this.applyOrder);
				}
				
				// Spawned units are looked up by unitId, so with no unitId none are boosted. With
				// unitId "x", a squad whose unit has defId "x" and whose spawnedUnits holds "x"
				// gets mod twice, once per target.
				if (( ( this.unitId != null ) && ( squad.spawnedUnits != null ) && squad.spawnedUnits.exists(this.unitId) )) {
					this.mod(((global::evtedor.battle.UnitStats) (squad.spawnedUnits.@get(this.unitId)) ), power, this.applyOrder);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Receives each chosen target together with the skill's power and applyOrder; this base
		/// version changes nothing.
		/// </summary>
		public virtual void mod(global::evtedor.battle.UnitStats stats, int power, int applyOrder) {
		}
		
		
		/// <summary>
		/// Numeric setter: only applyOrder is handled here, and the double is cast to int, so 2.9
		/// is stored as 2.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1618111552:
						this.applyOrder = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1670689663:
						this.unitId = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 1158363130:
						this.hero = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					case 1618111552:
						this.applyOrder = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		/// <summary>
		/// Methods come back as Closure objects bound to this instance, so a later dynamic call
		/// still reaches any override of mod.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1091712451:
						return new global::haxe.lang.Closure(this, "applyAttacker", 1091712451);
					case 5445314:
						return new global::haxe.lang.Closure(this, "mod", 5445314);
					case 1670689663:
						return this.unitId;
					case 1158363130:
						return this.hero;
					case 1618111552:
						return this.applyOrder;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1618111552:
						return (double) this.applyOrder;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Unpacks dynargs by position into typed arguments; both methods are void, so a call
		/// handled here returns null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1091712451:
						this.applyAttacker(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.AttackerMods) (dynargs[2])), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
						break;
					case 5445314:
						this.mod(((global::evtedor.battle.UnitStats) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		/// <summary>
		/// Lists this class's field names first, then lets the base class add its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("applyOrder");
				baseArr.push("hero");
				baseArr.push("unitId");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
