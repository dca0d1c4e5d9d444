/*
 * Applies one hero ability effect, chosen by the effect's enum index. Unit-level effects are
 * appended to lists on the given UnitStats, created on first use, or added to its integer armor
 * and hit-heal values. Effects at indices 10 to 14 change battle-wide State values, and only for
 * an attacker hero. Any other index reaches the building path only for a hero type with index 1,
 * which is cast to the defender variant. There, applyAbilityEffectBuilding pairs a per-object
 * callback with an enumerator that either walks all map objects or queries those within
 * effectRange of the hero's position.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class HeroAbilitiesApplyer : global::haxe.lang.HxObject {
		
		
		public HeroAbilitiesApplyer(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HeroAbilitiesApplyer() {
			global::evtedor.battle.HeroAbilitiesApplyer.__hx_ctor_rambo_battle_HeroAbilitiesApplyer(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_HeroAbilitiesApplyer(global::evtedor.battle.HeroAbilitiesApplyer __hx_this) {
		}
		
		
		/// <summary>
		/// Effects stack: each call appends another stats entry or adds to a running total, so
		/// applying the same effect twice counts it twice. effectRange is used only by resurrection
		/// and by the building path.
		/// </summary>
		public static void applyAbilityEffectUnit(global::evtedor.battle.UnitStats unitStats, global::evtedor.battle.HeroAbilityEffect effect, int effectRange, global::evtedor.battle._UnitStats.HeroType heroType) {
			{
				switch (effect._hx_index) {
					case 0: {
						{
							// Each list on unitStats stays null until an effect of that kind is
							// first applied. The list cases below repeat the same create-then-push
							// pattern.
							if (( unitStats.crit == default(object) )) {
								unitStats.crit = new global::haxe.root.Array(new object[]{});
							}
							unitStats.crit.push(((global::evtedor.battle.HeroAbilityEffect_Crit) (effect) ).stats);
						}
						break;
					}
					
					
					case 1: {
						{
							if (( unitStats.splash == default(object) )) {
								unitStats.splash = new global::haxe.root.Array(new object[]{});
							}
							unitStats.splash.push(((global::evtedor.battle.HeroAbilityEffect_Splash) (effect) ).stats);
						}
						break;
					}
					
					
					case 2: {
						{
							if (( unitStats.berserk == default(object) )) {
								unitStats.berserk = new global::haxe.root.Array(new object[]{});
							}
							unitStats.berserk.push(((global::evtedor.battle.HeroAbilityEffect_Berserk) (effect) ).stats);
						}
						break;
					}
					
					
					case 3: {
						{
							// Adds the effect's percent to baseArmor as a plain integer; for
							// example, baseArmor 10 plus percent 15 gives 25.
							unitStats.baseArmor = ((int) (((int) ((unitStats.baseArmor + ((global::evtedor.battle.HeroAbilityEffect_Armor) (effect) ).percent))) ) );
						}
						break;
					}
					
					
					case 4: {
						{
							if (( unitStats.reflectDamage == default(object) )) {
								unitStats.reflectDamage = new global::haxe.root.Array(new object[]{});
							}
							unitStats.reflectDamage.push(((global::evtedor.battle.HeroAbilityEffect_ReflectDamage) (effect) ).stats);
						}
						break;
					}
					
					
					case 5: {
						{
							unitStats.hitHeal = ((int) (((int) ((unitStats.hitHeal + ((global::evtedor.battle.HeroAbilityEffect_HitHeal) (effect) ).percent))) ) );
						}
						break;
					}
					
					
					case 6: {
						{
							if (( unitStats.damageStun == default(object) )) {
								unitStats.damageStun = new global::haxe.root.Array(new object[]{});
							}
							unitStats.damageStun.push(((global::evtedor.battle.HeroAbilityEffect_DamageStun) (effect) ).stats);
						}
						break;
					}
					
					
					case 7: {
						{
							if (( unitStats.damageMissChance == default(object) )) {
								unitStats.damageMissChance = new global::haxe.root.Array(new object[]{});
							}
							unitStats.damageMissChance.push(((global::evtedor.battle.HeroAbilityEffect_DamageMissChance) (effect) ).stats);
						}
						break;
					}
					
					
					case 8: {
						{
							if (( unitStats.damageAttackSlow == default(object) )) {
								unitStats.damageAttackSlow = new global::haxe.root.Array(new object[]{});
							}
							unitStats.damageAttackSlow.push(((global::evtedor.battle.HeroAbilityEffect_DamageAttackSlow) (effect) ).stats);
						}
						break;
					}
					
					
					case 9: {
						{
							if (( unitStats.evasion == default(object) )) {
								unitStats.evasion = new global::haxe.root.Array(new object[]{});
							}
							unitStats.evasion.push(((global::evtedor.battle.HeroAbilityEffect_Evasion) (effect) ).stats);
						}
						break;
					}
					
					
					case 10: {
						// Cases 10 to 14 write battle-wide State rather than unitStats, and only
						// for the attacker hero. For any other hero type they do nothing.
						if (( heroType == global::evtedor.battle._UnitStats.HeroType.Attacker )) {
							{
								global::evtedor.battle.State _g = global::evtedor.battle.State.instance;
								{
									if (( _g.artilleryBoost == default(object) )) {
										_g.artilleryBoost = new global::haxe.root.Array(new object[]{});
									}
									_g.artilleryBoost.push(((global::evtedor.battle.HeroAbilityEffect_BoostArtillery) (effect) ).stats);
								}
							}
						}
						break;
					}
					
					
					case 11: {
						if (( heroType == global::evtedor.battle._UnitStats.HeroType.Attacker )) {
							{
								global::evtedor.battle.State.instance.medkitArmor = ((int) (((int) ((global::evtedor.battle.State.instance.medkitArmor + ((global::evtedor.battle.HeroAbilityEffect_BoostMedkit) (effect) ).armor))) ) );
							}
						}
						break;
					}
					
					
					case 12: {
						if (( heroType == global::evtedor.battle._UnitStats.HeroType.Attacker )) {
							{
								global::evtedor.battle.State.instance.freezeArmorReduction = ((int) (((int) ((global::evtedor.battle.State.instance.freezeArmorReduction + ((global::evtedor.battle.HeroAbilityEffect_BoostFreeze) (effect) ).armorReduction))) ) );
							}
						}
						break;
					}
					
					
					case 13: {
						if (( heroType == global::evtedor.battle._UnitStats.HeroType.Attacker )) {
							{
								// The paratroop boost adds to the health bonus and appends its
								// attack-slow entry to a separate State list.
								global::evtedor.battle.State.instance.paratroopsHealthBonusPercent = ((int) (((int) ((global::evtedor.battle.State.instance.paratroopsHealthBonusPercent + ((global::evtedor.battle.HeroAbilityEffect_BoostParatroops) (effect) ).healthBonusPercent))) ) );
								global::evtedor.battle.State _g1 = global::evtedor.battle.State.instance;
								{
									if (( _g1.paratroopsDamageAttackSlow == default(object) )) {
										_g1.paratroopsDamageAttackSlow = new global::haxe.root.Array(new object[]{});
									}
									_g1.paratroopsDamageAttackSlow.push(((global::evtedor.battle.HeroAbilityEffect_BoostParatroops) (effect) ).damageAttackSlow);
								}
							}
						}
						break;
					}
					
					
					case 14: {
						// The duration is read before the hero-type check but used only for an
						// attacker. The first boost creates EnrageBoost with it, and later ones
						// extend the existing duration: 5 then 3 gives 8.
						int _g2 = ((global::evtedor.battle.HeroAbilityEffect_BoostEnrage) (effect) ).duration;
						if (( heroType == global::evtedor.battle._UnitStats.HeroType.Attacker )) {
							if (( global::evtedor.battle.State.instance.enrageBoost == default(object) )) {
								global::evtedor.battle.State.instance.enrageBoost = new global::evtedor.battle.actions.EnrageBoost(((int) (_g2) ));
							} else {
								global::evtedor.battle.State.instance.enrageBoost.duration = ((int) (((int) ((global::evtedor.battle.State.instance.enrageBoost.duration + _g2))) ) );
							}
						}
						break;
					}
					
					
					case 19: {
						{
							if (( unitStats.militia == default(object) )) {
								unitStats.militia = new global::haxe.root.Array(new object[]{});
							}
							unitStats.militia.push(((global::evtedor.battle.HeroAbilityEffect_Militia) (effect) ).stats);
						}
						break;
					}
					
					
					case 20: {
						{
							if (( unitStats.resurrections == default(object) )) {
								unitStats.resurrections = new global::haxe.root.Array(new object[]{});
							}
							// Each application adds a new ResurrectionStats that stores
							// effectRange along with both heal percents.
							unitStats.resurrections.push(new global::evtedor.battle.ResurrectionStats(((global::evtedor.battle.HeroAbilityEffect_Resurrection) (effect) ).selfHealPercent, ((global::evtedor.battle.HeroAbilityEffect_Resurrection) (effect) ).otherHealPercent, effectRange));
						}
						break;
					}
					
					
					// Indices without a case above land here, including the building effects 15 to
					// 18 and 21. They apply only when the hero type index is 1, using the
					// defender's position, and are ignored otherwise.
					default: {
						if (( heroType._hx_index == 1 )) {
							// An index with no case in applyAbilityEffectBuilding throws there.
							global::evtedor.battle.HeroAbilitiesApplyer.applyAbilityEffectBuildingInRange(effect, effectRange, ((global::evtedor.battle._UnitStats.HeroType_Defender) (heroType) ).posX, ((global::evtedor.battle._UnitStats.HeroType_Defender) (heroType) ).posY);
						}
						break;
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Limits the effect to map objects that State.queryObjects returns around posX, posY
		/// within effectRange.
		/// </summary>
		public static void applyAbilityEffectBuildingInRange(global::evtedor.battle.HeroAbilityEffect effect, int effectRange, int posX, int posY) {
			global::evtedor.battle.HeroAbilitiesApplyer.applyAbilityEffectBuilding(effect, new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingInRange_109__Fun(posY, posX, effectRange));
		}
		
		
		/// <summary>
		/// Applies to every map object. The enumerator captures nothing, so one instance is cached
		/// in a static field and reused.
		/// </summary>
		public static void applyAbilityEffectBuildingGlobal(global::evtedor.battle.HeroAbilityEffect effect) {
			global::evtedor.battle.HeroAbilityEffect _g = effect;
			global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun fn;
			if (global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun.__hx_current != default(object)) {
				fn = global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun.__hx_current;
			} else {
				fn = new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun();
				global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuildingGlobal_115__Fun.__hx_current = fn;
			}
			global::evtedor.battle.HeroAbilitiesApplyer.applyAbilityEffectBuilding(_g, fn);
		}
		
		
		/// <summary>
		/// mapObjectEnumrator receives the per-object callback as its argument and decides which
		/// objects it is called on. Each case captures only the effect values its callback needs.
		/// </summary>
		public static void applyAbilityEffectBuilding(global::evtedor.battle.HeroAbilityEffect effect, global::haxe.lang.Function mapObjectEnumrator) {
			switch (effect._hx_index) {
				case 15: {
					global::evtedor.battle.BuildingAttackBoostStats stats = ((global::evtedor.battle.HeroAbilityEffect_BuildingAttackBoost) (effect) ).stats;
					// The leading 0 fills the numeric slot of the one-argument invoke, which
					// neither enumerator reads.
					mapObjectEnumrator.__hx_invoke1_o(((double) (((int) (0) )) ), new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuilding_156__Fun(stats));
					break;
				}
				
				
				case 16: {
					int duration = ((global::evtedor.battle.HeroAbilityEffect_BuildingImmortality) (effect) ).duration;
					mapObjectEnumrator.__hx_invoke1_o(((double) (((int) (0) )) ), new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuilding_124__Fun(((int) (duration) )));
					break;
				}
				
				
				case 17: {
					int percent = ((global::evtedor.battle.HeroAbilityEffect_BuildingHitHeal) (effect) ).percent;
					mapObjectEnumrator.__hx_invoke1_o(((double) (((int) (0) )) ), new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuilding_132__Fun(((int) (percent) )));
					break;
				}
				
				
				case 18: {
					int armor = ((global::evtedor.battle.HeroAbilityEffect_BuildingActionArmor) (effect) ).armor;
					mapObjectEnumrator.__hx_invoke1_o(((double) (((int) (0) )) ), new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuilding_140__Fun(((int) (armor) )));
					break;
				}
				
				
				case 21: {
					int duration1 = ((global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun) (effect) ).duration;
					int chance = ((global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun) (effect) ).chance;
					global::haxe.root.Array mapItems = ((global::evtedor.battle.HeroAbilityEffect_BuildingDamageStun) (effect) ).mapItems;
					mapObjectEnumrator.__hx_invoke1_o(((double) (((int) (0) )) ), new global::evtedor.battle.HeroAbilitiesApplyer_applyAbilityEffectBuilding_148__Fun(((int) (duration1) ), mapItems, ((int) (chance) )));
					break;
				}
				
				
				default: {
					// Any index without a building case throws NotimplementedEffect, including
					// unit effects passed here.
					throw global::haxe.lang.HaxeException.wrap("NotimplementedEffect");
				}
				
			}
		}
		
		
		/// <summary>
		/// Wrapper that always passes 0 as State.queryObjects' third argument.
		/// </summary>
		public static void queryObjects(int posX, int posY, int radius, global::haxe.lang.Function fn) {
			global::evtedor.battle.State.instance.queryObjects(posX, posY, 0, radius, fn);
		}
		
	}
}
