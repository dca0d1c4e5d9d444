/*
 * Builds the stat rows an info dialog shows for a unit, an ability or a mine at one level, either
 * as current values or as the change the next level brings. Create picks a concrete entry from the
 * def's type, and then from the def's data or the ability id. Each entry's GetDetails reads the
 * current and next level defs, formats the values and can add bonus breakdowns from perks and from
 * the skills of living heroes. Hero skill fractions are gathered once in constructors and kept in
 * fields, so an entry reflects player data as of its creation. SetUpgrade, called from
 * constructors, stores the research price and the callback that StartUpgrade later invokes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Rambo;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using Rambo.Utils;
using Elravan.Locale;
using Elravan.Common;
using Rambo.Perks;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using haxe.ds;
using evtedor.battle;
using evtedor.battle.skills;
using UnitDef = lanvetor.rambo.defData.UnitDef;
using ActionDef = lanvetor.rambo.defData.ActionDef;

namespace Rambo.Gui.Data
{
    public abstract partial class InfoDialogEntry
    {
        /// <summary>
        /// Returns the rows in display order. With showIncrease, rows carry the next-level change
        /// and most rows that would not change are left out. With showBonus, rows may carry perk
        /// and hero bonus breakdowns.
        /// </summary>
        public abstract List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showHeroBonus);
        
        /// <summary>
        /// Set by SetUpgrade to the command that starts this kind of upgrade. It stays null when
        /// the level has no upgrade def, which makes StartUpgrade a no-op.
        /// </summary>
        protected Action<string, bool, bool, Action> StartUpgradeFunc;
        /// <summary>
        /// Gives access to defs, player data, time and price queries. Subclasses read it in
        /// GetDetails, and InfoDialogTimeEntry assigns it again in its constructor.
        /// </summary>
        protected ISharedLogic _logic;

        /// <summary>
        /// Supplies the player's own perk provider, which is read each time health or damage rows
        /// are built.
        /// </summary>
        private PerkManager _perkManager;
        
        /// <summary>
        /// Stores only the identity fields. The upgrade price, duration and restriction keep their
        /// defaults until a subclass constructor calls SetUpgrade.
        /// </summary>
        public InfoDialogEntry (string defId, string name, int level, string desc, string prefabId, ISharedLogic logic, PerkManager perkManager)
        {
            _logic = logic;
            _perkManager = perkManager;

            DefId = defId;
            Level = level;
            Name = name;
            Desc = desc;
            PrefabId = prefabId;
        }

        public string DefId { get; private set; }
        public string Name { get; private set; }
        public string Desc { get; private set; }
        public string PrefabId { get; private set; }
        public int Level { get; private set; }
        public int UpgradeDuration { get; private set; }
        public Dictionary<string, int> OldUpgradeCost { get; private set; }
        public Dictionary<string, int> UpgradeCost { get; private set; }
        /// <summary>
        /// SetUpgrade gives InstantUpgradeCost and OldInstantUpgradeCost the same value.
        /// </summary>
        public int InstantUpgradeCost { get; private set; }
        public int OldInstantUpgradeCost { get; private set; }
        public int Discount { get; private set; }
        public lanvetor.rambo.defData.RestrictionsDef UpgradeRestriction { get; private set; }

        /// <summary>
        /// Passes this entry's def id and the two flags to the stored callback with a null
        /// completion action; with no callback stored, nothing happens.
        /// </summary>
        public void StartUpgrade (bool instantly, bool spendReal)
        {
            if (StartUpgradeFunc != null)
                StartUpgradeFunc (DefId, instantly, spendReal, null);
        }

        /// <summary>
        /// Takes the research's price, duration and restriction from the level's upgrade def; a top
        /// level has none and cannot be started.
        /// </summary>
        protected void SetUpgrade (UpgradeDef upgrade, Action<string, bool, bool, Action> startUpgradeFunc)
        {
            if (upgrade == null)
                return;

            StartUpgradeFunc = startUpgradeFunc;
            UpgradeCost = upgrade.cost;
            // The cast drops any fraction of the duration, but the speed-up price below still gets
            // the full value.
            UpgradeDuration = (int) upgrade.duration;
            UpgradeRestriction = upgrade.restriction;
            // Priced as the rules price an instant research: the resources' exchange cost plus the
            // whole duration's.
            InstantUpgradeCost = OldInstantUpgradeCost = _logic.Queries.GetResourcesCost (upgrade.cost, "upgrades")["real"]
                + _logic.Queries.GetSpeedUpCost (upgrade.duration, upgrade.duration, "upgrades")["real"];
        }

        /// <summary>
        /// Tries UnitDef first, then ActionDef, then MineDef; any other object, including null,
        /// yields null. Units go through InfoDialogUnitEntry.Create, which may choose a nurse or
        /// armored car entry, and actions are split by defId. Mines get the mine entry directly.
        /// squadId only matters for units.
        /// </summary>
        public static InfoDialogEntry Create (object def, string defId , int level, int squadId, ISharedLogic logic, PerkManager perkManager)
        {
            var unitDef = def as UnitDef;
            if (unitDef != null)
                return InfoDialogUnitEntry.Create (unitDef, defId, level, squadId, logic, perkManager);

            var abilityDef = def as ActionDef;
            if (abilityDef != null)
                return InfoDialogActionEntry.Create (abilityDef, defId, level, logic, perkManager);
            
            var mineDef = def as MineDef;
            if (mineDef != null)
                return new InfoDialogMineEntry (mineDef, defId, level, logic, perkManager);
            
            return null;
        }

        /// <summary>
        /// An upgrade delta, when given, wins: it is formatted alone, so perk and hero data are
        /// ignored in increase mode. Otherwise a bonus breakdown is built when there is a positive
        /// bonusIncrease, any non-null perk list (even an empty one), or hero bonuses with a
        /// positive total multiplier. When none of these apply, the result is null and the row has
        /// no increase part.
        /// </summary>
        protected InfoDetailsIncreaseData GetIncreaseData (int? upgradeIncrease, float? bonusIncrease, Func<float, string> formatter, List<Pair<string, float>> perkBonuses, HeroSkillBonusCollection heroBonuses)
        {
            // The formatted string becomes InfoDetailsIncreaseData through an implicit conversion,
            // the same one the nurse row uses for its "damage/heal" text.
            if (upgradeIncrease != null)
                return formatter (upgradeIncrease.Value);

            bool hasBonusIncrease = bonusIncrease != null && bonusIncrease > 0;
            bool hasBonuses = heroBonuses != null && heroBonuses.GetTotalBonusMultiplier () > 0;
            if (hasBonusIncrease || perkBonuses != null || hasBonuses)
            {
                float value = 0;
                
                // A precomputed bonusIncrease replaces the sums below instead of adding to them.
                // For example, perks of 5 and 3 with a hero total of 2 give 10 when bonusIncrease
                // is null or 0, but a bonusIncrease of 12 gives 12.
                if (hasBonusIncrease)
                    value += bonusIncrease.Value;
                else
                {
                    if (perkBonuses != null)
                        foreach (var pair in perkBonuses)
                            value += pair.Value;

                    if (hasBonuses)
                        value += heroBonuses.GetTotalBonusValue ();
                }
                // Keeps the perk and hero collections and the formatter along with the headline
                // value, so the hint can list each source separately.
                return new SkillIncreaseData (formatter (value), perkBonuses, heroBonuses, formatter);
            }

            return null;
        }
        
        /// <summary>
        /// Only unit entries override this to return true.
        /// </summary>
        public virtual bool Rotatable
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// A nurse entry plus two rows: how many groups a unit spawns and how many units one group
        /// holds. It is chosen when a healer unit def has spawnUnits.
        /// </summary>
        public class InfoDialogArmoredCarEntry : InfoDialogNurseEntry
        {
            public InfoDialogArmoredCarEntry (UnitDef def, string defId, int level, int squadId, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, squadId, logic, perkManager) {}
            
            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                InfoDetailsIncreaseData squadIncrease = null, unitIncrease = null;

                // Starts from the nurse rows, so the two spawn rows always come last.
                var details = base.GetDetails(showIncrease, showBonus);
                
                var levelInfoProvider = new UnitDefInfoProvider(DefId, Level, _logic);
                // At the top level the next provider uses the same level, so both deltas are zero.
                // Unlike most rows, the spawn rows are still added in increase mode when the delta
                // is zero.
                var nextLevelInfoProvider = new UnitDefInfoProvider(DefId, Level < _def.levels.Length - 1 ? Level + 1 : Level, _logic);

                var spawningUnitsCount = 0;
                // Totals the counts over every unit kind in one spawn; for example, two of one
                // kind and three of another give 5.
                levelInfoProvider.SpawningUnits.units.Values.ForEach(count => spawningUnitsCount += count);
                
                if (showIncrease)
                {
                    // Both deltas go in as plain text through ToString, with no bonus breakdown.
                    squadIncrease = new UpgradeIncreaseData((nextLevelInfoProvider.SpawningUnits.spawnCount - levelInfoProvider.SpawningUnits.spawnCount).ToString());
                    
                    var nextLevelSpawningUnitsCount = 0;
                    nextLevelInfoProvider.SpawningUnits.units.Values.ForEach(c => nextLevelSpawningUnitsCount += c);
                    unitIncrease = new UpgradeIncreaseData((nextLevelSpawningUnitsCount - spawningUnitsCount).ToString());
                }
                
                var squadCountEntry = new ItemDetailsEntry (
                    "armoredcar.groupCount".Localize(),
                    "ability_effect_icon_armoredCar.groupCount",
                    levelInfoProvider.SpawningUnits.spawnCount.ToString(),
                    "armoredcar.groupCountTooltip".Localize(),
                    squadIncrease);
                
                details.Add(squadCountEntry);

                var unitCountEntry = new ItemDetailsEntry (
                    "armoredcar.groupUnitsCount".Localize(),
                    "ability_effect_icon_armoredCar.groupIcon",
                    spawningUnitsCount.ToString(),
                    "armoredcar.groupUnitsCountTooltip".Localize(),
                    unitIncrease);
                
                details.Add(unitCountEntry);
                
                return details;
            }
        }

        private partial class InfoDialogActionEntry : InfoDialogEntry
        {
            /// <summary>
            /// The action def, whose levels subclasses index by Level. Plain action entries show
            /// only the base rows from GetDetails below.
            /// </summary>
            protected readonly ActionDef _def;

            /// <summary>
            /// Uses the upgrade def of this level together with the action-upgrade command; the
            /// index throws if level is outside def.levels.
            /// </summary>
            public InfoDialogActionEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager)
                : base (defId, def.name, level, def.desc, def.prefabId, logic, perkManager)
            {
                _def = def;
                SetUpgrade (def.levels[level].upgrade, logic.Commands.StartActionUpgrade);
            }

            /// <summary>
            /// Maps ability ids to entry types: napalm and artillery share the damage entry, and
            /// freeze and smoke share the duration entry. Any id not listed gets a plain entry that
            /// only has the experience row.
            /// </summary>
            public static InfoDialogEntry Create (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager)
            {
                switch (defId)
                {
                    case "medkit":
                        return new InfoDialogMedkitEntry (def, defId, level, logic, perkManager);
                    case "napalm":
                    case "artillery":
                        return new InfoDialogRocketsEntry (def, defId, level, logic, perkManager);
                    case "flare":
                        return new InfoDialogFlareEntry (def, defId, level, logic, perkManager);
                    case "freeze":
                    case "smoke":
                        return new InfoDialogTimeEntry (def, defId, level, logic, perkManager);
                    case "enrage":
                        return new InfoDialogEnrageEntry (def, defId, level, logic, perkManager);
                    case "paratroops":
                        return new InfoDialogParatroopsEntry(def, defId, level, logic, perkManager);
                }
                return new InfoDialogActionEntry (def, defId, level, logic, perkManager);
            }

            /// <summary>
            /// The base action rows, which subclasses append after their own. There is only an
            /// experience row, shown in increase mode and valued from the current level's upgrade
            /// exp.
            /// </summary>
            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> entries = new List<ItemDetailsEntry> ();

                var levelDef = _def.levels[Level];

                if (showIncrease)
                    entries.Add(new ItemDetailsEntry(
                        "experience".Localize(), "experience", null, "tooltip_experience".Localize(), levelDef.upgrade.exp.ToString()));
                
                return entries;
            }
            
            
            /// <summary>
            /// Adds up the power of every effect of one hero skill that multiplies the given stat
            /// of this ability. An effect whose abil is null applies to every ability. With a
            /// fusion count the power comes from the fused-skill query; otherwise it comes from the
            /// slot query at the slot's level.
            /// </summary>
            private double CalcSkillPower (ISharedLogic logic, string stat, string skillId, int fusion = -1, int level = -1)
            {
                double power = 0;

                HeroSkillEffectDef[] effects = _logic.Defs.heroSkills[skillId].effects;
                int effectIndex = 0;
                foreach (var effect in effects)
                {
                    var action = effect.abilMultBoost;
                    if (action != null &&
                        (action.abil == null || action.abil == DefId)) // Pay attention to ability id
                    {
                        if (action.stat == stat)
                        {
                            if (fusion != -1)
                                power += logic.Queries.CalculateSkillPower (skillId, fusion, effectIndex);
                            else
                                power += logic.Queries.CalculateSlotSkillPower (skillId, level, effectIndex);
                        }
                    }
                    // The index advances for every effect, matching or not, so the queries receive
                    // the effect's position in the array.
                    effectIndex++;
                }
                return power;
            }

            /// <summary>
            /// For each squad led by a living hero, sums that hero's main, rare and slot skill
            /// power on the stat. Unlike unit entries, this scans every squad because the ability
            /// is not tied to one. It returns an empty list when there is no logic or player data.
            /// Heroes with zero power are skipped, and the list can hold two heroes with the same
            /// name.
            /// </summary>
            protected List<KeyValuePair<string, float>> GetSkillStatIncreases (ISharedLogic logic, string stat)
            {
                List<KeyValuePair<string, float>> increases = new List<KeyValuePair<string, float>> ();

                if (logic != null && logic.Data.self != null)
                {
                    foreach (var squad in logic.Data.self.squads.Values)
                    {
                        if (squad.heroId == null)
                            continue;
                        
                        var hero = logic.Data.self.heroes [squad.heroId.Value];

                        // A hero whose death end time is still in the future counts as dead and
                        // adds nothing; a null or past time counts as alive.
                        if (hero.deathEndTime != null && hero.deathEndTime > logic.TimeProvider.GetTime())
                            continue;
						
                        var heroDef = logic.Defs.heroes [hero.defId];
						
                        // The fusion counter makes the main and rare skills use fused power. Slot
                        // skills pass -1 so that their own level is used instead.
                        var power = CalcSkillPower(logic, stat, heroDef.skillId, hero.fusionCounter);
                        if (hero.rareSkillId != null)
                            power += CalcSkillPower(logic, stat, hero.rareSkillId, hero.fusionCounter);

                        if (hero.skillSlots != null)
                            foreach (var slot in hero.skillSlots)
                                power += CalcSkillPower(logic, stat, slot.skillId, -1, slot.level);
						
                        if (power > 0)
                            increases.Add (new KeyValuePair<string, float> (heroDef.name, (float)power));
                    }
                }
                return increases;
            }
        }

        /// <summary>
        /// Shows the move and shot speed-up percents first, then the duration row and experience
        /// row from the time entry.
        /// </summary>
        private class InfoDialogEnrageEntry : InfoDialogTimeEntry
        {
            public InfoDialogEnrageEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, logic, perkManager) { }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var infos = new List<ItemDetailsEntry> ();

                // An unset speed-up reads as 0 and still shows, as "+0%". These two rows carry no
                // increase data and also appear in increase mode.
                infos.Add(new ItemDetailsEntry ("move_speedup".Localize(), "speed", "+" + _def.moveSpeedup.GetValueOrDefault() + "%", "tooltip_move_speedup".Localize(), null));
                infos.Add(new ItemDetailsEntry ("shot_speedup".Localize(), "damage", "+" + _def.shotSpeedup.GetValueOrDefault() + "%", "tooltip_shot_speedup".Localize(), null));
                infos.AddRange (base.GetDetails (showIncrease, showBonus));
                
                return infos;
            }
        }

        /// <summary>
        /// A duration entry with a cooldown row in front. Hero skills on the "cooldown" stat
        /// shorten the cooldown.
        /// </summary>
        private class InfoDialogFlareEntry : InfoDialogTimeEntry
        {
            private readonly List<KeyValuePair<string, float>> _skillCooldownDecreases;

            public InfoDialogFlareEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, logic, perkManager)
            {
                // Collected once at construction from every living squad hero, not from one squad.
                _skillCooldownDecreases = GetSkillStatIncreases (logic, "cooldown");
            }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var details = new List<ItemDetailsEntry> ();

                var levelDef = _def.levels[Level];
                // At the top level the next def is the current one, so the change is 0 and the row
                // is hidden in increase mode.
                var nextLevelDef = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : levelDef;

                if (levelDef.cooldown != null)
                {
                    int cooldown = levelDef.cooldown.Value;
                    // A decrease is kept positive here as current minus next; for example, 12000
                    // ms falling to 10000 ms gives 2000. In increase mode the next level must also
                    // define a cooldown.
                    int? increase = showIncrease ? (int?) (cooldown - nextLevelDef.cooldown.Value) : null;

                    if (!showIncrease || increase.Value > 0)
                    {
                        float? skillIncrease = null;
                        // Values in this collection are formatted with FormatIncrease, so they
                        // read as time taken off.
                        HeroSkillBonusCollection skillsData = new HeroSkillDescreaseBonusCollection (cooldown, FormatIncrease);

                        if (showBonus)
                        {
                            var stats = new AbilStats(Level, new IntMap());
                            var statBoost = new AbilBoostCooldown();

                            // Each hero fraction goes to the boost as a whole percent, so 0.15
                            // becomes 15, and accumulates into stats.boost.cooldown.
                            _skillCooldownDecreases.ForEach(s => statBoost.mod(stats, Mathf.RoundToInt(s.Value * 100)));

                            // The accumulated percent is applied to the cooldown; for example, a
                            // boost of 15 on 10000 ms gives 1500 ms, shown as a minus time.
                            skillIncrease = cooldown * (stats.boost.cooldown / 100f);
                            skillsData.Add(_skillCooldownDecreases.Select(c => new Elravan.Common.Pair<string, float> (c.Key, c.Value)).ToList ());
                        }

                        InfoDetailsIncreaseData increaseData;
                        // No perk list is passed, so only hero bonuses can produce a breakdown. In
                        // increase mode the level delta wins.
                        increaseData = GetIncreaseData (increase, skillIncrease, FormatIncrease, null, skillsData);
                        
                        details.Add (new ItemDetailsEntry(
                            "cooldown".Localize(),
                            "cooldown",
                            Converter.MsToFormatedString (cooldown, false, true, false),
                            "tooltip_cooldown".Localize(),
                            increaseData));
                    }
                }
                details.AddRange (base.GetDetails (showIncrease, showBonus));

                return details;
            }

            /// <summary>
            /// Puts a minus sign before the formatted milliseconds; the cast drops any fraction of
            /// a millisecond.
            /// </summary>
            private string FormatIncrease(float inc)
            {
                return "-" + Converter.MsToFormatedString((int)inc, false, true, false);
            }
        }

        /// <summary>
        /// Shows healing per second from the level's damage field, then the duration rows. Hero
        /// skills on the "damage" stat raise the healing.
        /// </summary>
        private class InfoDialogMedkitEntry : InfoDialogTimeEntry
        {
            private readonly List<KeyValuePair<string, float>> _skillHealingIncreases;

            public InfoDialogMedkitEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, logic, perkManager)
            {
                // The heal boost reads the "damage" stat because the medkit level keeps its
                // healing in damage.
                _skillHealingIncreases = GetSkillStatIncreases (logic, "damage");
            }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var details = new List<ItemDetailsEntry> ();

                var levelDef = _def.levels[Level];
                var nextLevelDef = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : levelDef;

                int healing = levelDef.damage;
                // In increase mode the row is hidden unless the next level heals more.
                int? increase = showIncrease ? (int?) (nextLevelDef.damage - healing) : null;
                if (!showIncrease || increase.Value > 0)
                {
                    float? skillIncrease = null;
                    HeroSkillBonusCollection skillsData = new HeroSkillBonusCollection (healing, Formatter.SmartRound);

                    if (showBonus)
                    {
                        var stats = new AbilStats(Level, new IntMap());
                        AbilBoost statBoost = new AbilBoostDamage ();

                        // Fractions become whole percents for the boost; for example, 0.2 becomes
                        // 20, and 20 percent of 500 healing gives 100 extra.
                        _skillHealingIncreases.ForEach(s => statBoost.mod(stats, Mathf.RoundToInt(s.Value * 100)));

                        skillIncrease = healing * (stats.boost.damage / 100f);
                        skillsData.Add(_skillHealingIncreases.Select(h => new Pair<string, float>(h.Key, h.Value)).ToList());
                    }

                    InfoDetailsIncreaseData increaseData;
                    increaseData = GetIncreaseData(increase, skillIncrease, Formatter.SmartRound, null, skillsData);

                    details.Add (new ItemDetailsEntry (
                        "heal_per_second".Localize(),
                        "health",
                        Formatter.SplitNumber (healing),
                        "tooltip_healing".Localize(),
                        increaseData));
                }
                details.AddRange (base.GetDetails (showIncrease, showBonus));

                return details;
            }
        }
        
        private partial class InfoDialogMineEntry: InfoDialogEntry
        {
            /// <summary>
            /// The mine def. Mine entries show a damage row and, in increase mode, an experience
            /// row, with no bonus breakdowns.
            /// </summary>
            private MineDef _def;

            public InfoDialogMineEntry (MineDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager)
                : base (defId, def.name, level, def.desc, def.preloadPrefabId, logic, perkManager)
            {
                _def = def;
                // Mines use the mine-upgrade command, and their preload prefab id becomes
                // PrefabId.
                SetUpgrade (def.levels[level].upgrade, logic.Commands.StartMineUpgrade);
            }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var details = new List<ItemDetailsEntry> ();

                // Levels are read as MineLevelDef; a level of another type becomes null and the
                // damage read below throws.
                var levelDef = _def.levels[Level] as MineLevelDef;

                var nextLevelDef = (Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : levelDef) as MineLevelDef;

                var damageValue = levelDef.damage;
                var increaseValue = nextLevelDef.damage - damageValue;

                // In increase mode the row shows only when damage grows, and its increase is the
                // formatted difference as plain text.
                if (!showIncrease || increaseValue > 0)
                {
                    details.Add(new ItemDetailsEntry(
                        "damage".Localize(),
                        "damage",
                        Formatter.SplitNumber(damageValue),
                        "tooltip_damage".Localize(),
                        showIncrease ? Formatter.SplitNumber(increaseValue) : null));
                }
                
                if (showIncrease)
                    details.Add (new ItemDetailsEntry (
                        "experience".Localize(), "experience", null, "tooltip_experience".Localize(), levelDef.upgrade.exp.ToString ()));

                return details;
            }
        }

        /// <summary>
        /// Entry for units that heal. It builds its own rows instead of calling the unit base:
        /// health, a combined damage/heal row, training rows, static stats and experience. Hero
        /// skills on "heal" for the viewed squad add to the healing.
        /// </summary>
        public class InfoDialogNurseEntry : InfoDialogUnitEntry
        {
            private readonly Dictionary<string, float> _skillHealingIncreases;
            
            public InfoDialogNurseEntry (UnitDef def, string defId, int level, int squadId, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, squadId, logic, perkManager)
            {
                // Read from the same squad as the damage and health boosts that the base
                // constructor has already collected.
                _skillHealingIncreases = GetSkillStatIncrease (logic, "heal", squadId);
            }

            /// <summary>
            /// Hides the unit Create for healer defs. Defs that spawn units get the armored car
            /// entry; all others get a nurse entry.
            /// </summary>
            public static new InfoDialogEntry Create (UnitDef def, string defId, int level, int squadId, ISharedLogic logic, PerkManager perkManager)
            {
                if (def.spawnUnits != null)
                    return new InfoDialogArmoredCarEntry(def, defId, level, squadId, logic, perkManager);
                
                return new InfoDialogNurseEntry(def, defId, level, squadId, logic, perkManager);
            }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();

                var infoProvider = new UnitDefInfoProvider(DefId, Level, _logic);
                var nextLevelInfoProvider = new UnitDefInfoProvider(DefId, Level < _def.levels.Length - 1 ? Level + 1 : Level, _logic);

                // Uses the same health row as plain units, including its perk and hero bonuses.
                var healthDetails = GetHealthDetails(infoProvider, nextLevelInfoProvider, showIncrease, showBonus);

                if (healthDetails != null)
                    details.Add(healthDetails);

                int damage = infoProvider.DPS;
                int damageIncrease = nextLevelInfoProvider.DPS - damage;

                int healing = infoProvider.HPS;
                int healingIncrease = nextLevelInfoProvider.HPS - healing;
                
                var plsProvider = _perkManager.GetSelfPerkProvider();

                // Visibility depends only on the DPS change, so in increase mode a level that
                // raises healing but not damage hides the row.
                if (!showIncrease || damageIncrease > 0)
                {
                    float damagePerkIncreasePercent = 0;
                    // The ref argument receives the total perk percent, and each perk's own share
                    // is scaled by the current DPS into an absolute amount.
                    List<Pair<string,float>> damagePerks =
                        PerkSource.GetPerksWithParam(DefId, ref damagePerkIncreasePercent,
                                                     plsProvider.getAttackerUnitDamagePerk).Select
                            (kvp => new Pair<string, float>(kvp.Key, kvp.Value * damage)).ToList();
                    // Hero fractions plus the perk percent, applied to damage; for example, 100
                    // DPS with a hero at 0.1 and perks at 0.05 gives 15.
                    float totalDamageIncrease = damage * (_skillDamageIncreases.Sum(d => d.Value) + damagePerkIncreasePercent);
                        
                    float healthPerkIncreasePercent = 0;
                    List<Pair<string, float>> healingPerks =
                        PerkSource.GetPerksWithParam(DefId, ref healthPerkIncreasePercent,
                                                     plsProvider.getAttackerUnitHealPerk).Select
                            (kvp => new Pair<string, float>(kvp.Key, kvp.Value * healing)).ToList();
                    // The heal total is built the same way, from the heal fractions and heal perks
                    // applied to current healing.
                    float totalHealingIncrease = healing * (_skillHealingIncreases.Sum(h => h.Value) + healthPerkIncreasePercent);
                    
                    InfoDetailsIncreaseData increaseData = null;
                    
                    // Increase mode shows the two level deltas as "damage/heal", for example
                    // "5/3", with no breakdown.
                    if (showIncrease)
                    {
                        increaseData = Formatter.SmartRound(damageIncrease) + "/" + Formatter.SmartRound(healingIncrease);
                    }
                    else if (showBonus)
                    {
                        // The breakdown appears only when damage or healing actually gains
                        // something.
                        if (totalDamageIncrease > 0 || totalHealingIncrease > 0)
                        {
                            // Keyed by hero name, holding the damage and heal fractions; a hero
                            // found in both dictionaries gets one entry with both values.
                            var increaseKeyValues = new Dictionary<string, Pair<float, float>>();
                            
                            foreach (var pair in _skillDamageIncreases)
                            {
                                var value = pair.Value;
                                if (!increaseKeyValues.ContainsKey(pair.Key))
                                {
                                    increaseKeyValues.Add(pair.Key, new Pair<float, float>(value, 0));
                                }
                                else
                                {
                                    increaseKeyValues[pair.Key].Key += value;
                                }
                            }
                            
                            foreach (var pair in _skillHealingIncreases)
                            {
                                var value = pair.Value;
                                if (!increaseKeyValues.ContainsKey(pair.Key))
                                {
                                    increaseKeyValues.Add(pair.Key, new Pair<float, float>(0, value));
                                }
                                else
                                {
                                    increaseKeyValues[pair.Key].Value += value;
                                }
                            }
                            
                            // Each hero's fractions become absolute "damage/heal" text; for
                            // example, 0.1 and 0.2 on 100 damage and 50 healing give "10/10".
                            var heroBonuses = increaseKeyValues.Select(incPairs => new Pair<string, string>(incPairs.Key, Formatter.SmartRound(damage * incPairs.Value.Key) + "/" + Formatter.SmartRound(healing * incPairs.Value.Value))).ToList();

                            // Upgrade bonus for text.
                            foreach (var incPair in increaseKeyValues)
                            {
                                // Hero fractions are added to the perk percents after the totals
                                // above were computed. The totals stay unchanged, but the tooltip
                                // bonus below then covers perks and heroes together.
                                damagePerkIncreasePercent += incPair.Value.Key;
                                healthPerkIncreasePercent += incPair.Value.Value;
                            }
                            
                            // The headline joins both totals, and the perk and hero lists are
                            // passed as finished strings that the nurse hint prints as they are.
                            increaseData = new NurseSkillIncreaseData(Formatter.SmartRound(totalDamageIncrease) + "/" + Formatter.SmartRound(totalHealingIncrease),
                                                                      MergeDamageHealPerks(damagePerks, healingPerks), // Perk bonus. // Not summed, strings.
                                                                      heroBonuses); // Hero bonus. // Not summed, strings.
                        }
                    }
                    
                    // Yields "+" and the per-hit value times the bonus fraction, or an empty
                    // string when the value is missing or the bonus is at most 0.001; for example,
                    // 20 with 0.15 gives "+3".
                    Func<float?, float, string> bonusFunction = (value, bonus) => value != null && bonus > 0.001f ? "+" + Formatter.FloatToString(value.Value * bonus) : string.Empty;
                    
                    // Joins the two localized labels with a slash and wraps the result with
                    // AsLocalized for the entry title.
                    var description = (string)("damage").Localize() + "/" + (string)("heal_per_second").Localize();
                    
                    details.Add (new ItemDetailsEntry (description.AsLocalized(),
                                                       "damage",
                                                       Formatter.SplitNumber (damage) + "/" + Formatter.SplitNumber (healing),
                                                       "tooltip_damage_per_second_nurse".Localize(
                                                           infoProvider.Damage,
                                                           infoProvider.Heal,
                                                           Formatter.FloatToString (_def.attackTime / 1000f),
                                                           bonusFunction(infoProvider.Damage, damagePerkIncreasePercent),
                                                           bonusFunction(infoProvider.Heal, healthPerkIncreasePercent)),
                                                       increaseData));
                }

                // The remaining rows follow InfoDialogUnitEntry.GetDetails; only the DPS row is
                // replaced by the combined row above.
                int trainDuration = infoProvider.TrainDuration;
                int durationIncrease = nextLevelInfoProvider.TrainDuration - trainDuration;
                if (!showIncrease || durationIncrease > 0)
                    details.Add (new ItemDetailsEntry (
                        "train_duration".Localize(),
                        "time",
                        Converter.MsToFormatedString (trainDuration, false),
                        "tooltip_train_duration".Localize(),
                        showIncrease ? Formatter.SplitNumber (durationIncrease) : null));

                var price = infoProvider.BuyCost.GetResource ("bucks");
                var increase = nextLevelInfoProvider.BuyCost.GetResource ("bucks");
                // Here increase holds the next level's price, not a difference. The row shows the
                // current price and, in increase mode, the difference.
                if (!showIncrease || increase > price)
                    details.Add (new ItemDetailsEntry (
                        "train_price".Localize(),
                        "bucks",
                        Formatter.SplitNumber (price),
                        "tooltip_train_cost".Localize(),
                        showIncrease ? Formatter.SplitNumber (increase - price) : null));

                if (!showIncrease)
                {
                    details.Add (new ItemDetailsEntry (
                        "required_space".Localize(),
                        "capacity",
                        _def.requiredSpace.ToString (),
                        "tooltip_unit_capacity".Localize()));

                    details.Add (new ItemDetailsEntry (
                        "movement_speed".Localize(),
                        "speed",
                        Converter.SpeedToString ((int)_def.moveSpeed).Localize(),
                        "tooltip_speed".Localize()));

                    details.Add (new ItemDetailsEntry (
                        "attack_range".Localize(),
                        "range",
                        Converter.AttackRangeToString ((int)_def.attackRange).Localize(),
                        "tooltip_attack_range".Localize()));
                }
                
                if (showIncrease)
                    details.Add (new ItemDetailsEntry (
                        "experience".Localize(),
                        "experience",
                        null,
                        "tooltip_experience".Localize(),
                        infoProvider.UpgradeExp.ToString ()));
                
                AddAbilityEffectEntries (infoProvider, details);
                
                return details;
            }

            /// <summary>
            /// Builds "damage/heal" text per perk name. If one list is null, only positive perks
            /// from the other are kept, with 0 on the missing side. With both lists, heal names
            /// come first and then damage-only names; a missing side reads "0" and zero values are
            /// kept. Duplicate names within one list make ToDictionary throw.
            /// </summary>
            private List<Pair<string, string>> MergeDamageHealPerks(List<Pair<string, float>> damagePerks, List<Pair<string, float>> healPerks) 
            {
                if (damagePerks == null && healPerks == null) 
                {
                    return new List<Pair<string, string>>();
                }
                else if (damagePerks == null) 
                {
                    return healPerks
                        .Where(kvp => kvp.Value > 0)
                            .Select(kvp => new Pair<string, string>(kvp.Key, "0/" + kvp.Value))
                                .ToList();
                }
                else if (healPerks == null) 
                {
                    return damagePerks
                        .Where(kvp => kvp.Value > 0)
                            .Select(kvp => new Pair<string, string>(kvp.Key, string.Empty + kvp.Value + "/0"))
                                .ToList();
                }

                var healPerkDict = healPerks.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                var damagePerkDict = damagePerks.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                var mergedKeys = healPerkDict.Keys.ToList();

                mergedKeys.AddRange(damagePerkDict.Keys.Where(key => !mergedKeys.Contains(key)));

                var mergedDefaultPerks = new List<Pair<string, string>>();

                foreach (var key in mergedKeys) 
                {
                    var d = damagePerkDict.ContainsKey(key) ? damagePerkDict[key].ToString() : "0";
                    var h = healPerkDict.ContainsKey(key) ? healPerkDict[key].ToString() : "0";
                    mergedDefaultPerks.Add(new Pair<string, string>(key, d + "/" + h));
                }

                return mergedDefaultPerks;
            }

            /// <summary>
            /// Bonus data whose hint lists the perk bonuses from prepared strings, followed by the
            /// hero hint from the base class.
            /// </summary>
            private class NurseSkillIncreaseData : SkillIncreaseData
            {
                private List<Pair<string, string>> _perkStringBonuses;
                
                /// <summary>
                /// The base receives no perk list, so perks reach the hint only through
                /// _perkStringBonuses.
                /// </summary>
                public NurseSkillIncreaseData(string value, List<Pair<string, string>> perkBonuses, List<Pair<string, string>> heroBonuses)
                    : base(value, null, heroBonuses)
                {
                    _perkStringBonuses = perkBonuses;
                }

                public NurseSkillIncreaseData(string value, List<Pair<string, string>> perkBonuses, HeroSkillBonusCollection heroBonuses, Func<float, string> formatter)
                    : base(value, null, heroBonuses, formatter)
                {
                    _perkStringBonuses = perkBonuses;
                }

                public override LocalizedString Hint
                {
                    get
                    {
                        var builder = new System.Text.StringBuilder();
                        
                        // Perks only.
                        if (_perkStringBonuses != null && _perkStringBonuses.Count > 0)
                        {
                            foreach (var bonus in _perkStringBonuses)
                            {
                                // Each perk's localization key is its lower-cased name plus
                                // "_bonus_tooltip", filled with the "damage/heal" text.
                                builder.AppendLine((bonus.Key.ToLower() + "_bonus_tooltip").Localize(bonus.Value));
                            }
                        }

                        var hintForHeroes = base.Hint;
                        if (!string.IsNullOrEmpty(hintForHeroes))
                        {
                            // An empty line separates the perk lines from the hero part.
                            builder.AppendLine().Append((string)hintForHeroes);
                        }

                        var hint = builder.ToString().Trim();
                        // Returns null rather than an empty hint when neither perks nor heroes add
                        // anything.
                        return string.IsNullOrEmpty(hint) ? null : hint.AsLocalized();
                    }
                }
            }
        }

        /// <summary>
        /// Ability that drops troops. It shows a count row with hero count bonuses, then the
        /// dropped unit's health and DPS when its def is found, then experience.
        /// </summary>
        private class InfoDialogParatroopsEntry : InfoDialogActionEntry
        {
            private readonly UnitDef _unitDef;
            /// <summary>
            /// Holds whole extra-unit counts per hero name, filled by the constructor.
            /// </summary>
            private readonly List<KeyValuePair<string, int>> _skillCountIncreases = new List<KeyValuePair<string, int>>();

            public InfoDialogParatroopsEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, logic, perkManager)
            {
                // An empty or unknown unit id leaves _unitDef null, which skips the unit rows.
                if (!string.IsNullOrEmpty(def.unit) && logic.Defs.units.ContainsKey(def.unit))
                {
                    _unitDef = logic.Defs.units[def.unit];
                }
                
                // Scans every squad's living hero like GetSkillStatIncreases, but sums whole
                // additive counts instead of multiplier fractions.
                if (logic != null && logic.Data.self != null)
                {
                    foreach (var squad in logic.Data.self.squads.Values)
                    {
                        if (squad.heroId == null)
                            continue;
                        
                        var hero = logic.Data.self.heroes [squad.heroId.Value];
                        
                        if (hero.deathEndTime != null && hero.deathEndTime > logic.TimeProvider.GetTime())
                            continue;
                
                        var heroDef = logic.Defs.heroes [hero.defId];
                        
                        var modifier = CalcSkillPower(logic, heroDef.skillId, hero.fusionCounter);
                        if (hero.rareSkillId != null)
                            modifier += CalcSkillPower(logic, hero.rareSkillId, hero.fusionCounter);

                        if (hero.skillSlots != null)
                            foreach (var slot in hero.skillSlots)
                                modifier += CalcSkillPower(logic, slot.skillId, -1, slot.level);
                
                        if (modifier > 0)
                            _skillCountIncreases.Add (new KeyValuePair<string, int> (heroDef.name, modifier));
                    }
                }
            }

            /// <summary>
            /// Counts only abilAddBoost effects on the "paratroops" stat that target this ability
            /// or all abilities. Each effect's power is cut to int before summing, so powers of 1.7
            /// and 1.6 add up to 2.
            /// </summary>
            private int CalcSkillPower (ISharedLogic logic, string skillId, int fusion = -1, int level = -1)
            {
                int power = 0;

                var effects = _logic.Defs.heroSkills[skillId].effects;
                var effectIndex = 0;
                foreach (var effect in effects)
                {
                    var action = effect.abilAddBoost;
                    if (action != null &&
                        (action.abil == null || action.abil == DefId)) // Pay attention to ability id
                    {
                        if (action.stat == "paratroops")
                        {
                            if (fusion != -1)
                                power += (int)logic.Queries.CalculateSkillPower (skillId, fusion, effectIndex);
                            else
                                power += (int)logic.Queries.CalculateSlotSkillPower (skillId, level, effectIndex);
                        }
                    }
                    effectIndex++;
                }
                return power;
            }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var details = new List<ItemDetailsEntry>();

                var levelDef = _def.levels[Level];
                var nextLevelDef = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : levelDef;

                // The level must define count, and in increase mode so must the next level.
                int count = levelDef.count.Value;
                int? increase = showIncrease ? (int?) (nextLevelDef.count.Value - count) : null;
                if (!showIncrease || increase.Value > 0)
                {
                    float? skillIncrease = null;
                    HeroSkillBonusCollection skillsData = new HeroSkillDiscreteBonusCollection(1, inc => Formatter.SplitNumber((int)inc));

                    if (showBonus)
                    {
                        var stats = new AbilStats(Level, new IntMap());
                        AbilBoost statBoost = new AbilBoostCount();
                        // Counts go to the boost as they are, not as percents, because this boost
                        // adds units.
                        _skillCountIncreases.ForEach(s => statBoost.mod(stats, s.Value));
                        
                        // The accumulated count is rounded to whole units for display.
                        skillIncrease = Mathf.RoundToInt(stats.boost.count);
                        skillsData.Add(_skillCountIncreases.Select(c => new Pair<string, float> (c.Key, c.Value)).ToList ());
                    }

                    InfoDetailsIncreaseData increaseData;
                    increaseData = GetIncreaseData(increase, skillIncrease, inc => Formatter.SplitNumber((int)inc), null, skillsData); 
                    
                    details.Add (new ItemDetailsEntry (
                        "paratroops_count".Localize(),
                        "paratroops",
                        count.ToString(),
                        "tooltip_paratroops_count".Localize(),
                        increaseData));
                }
                
                if (_unitDef != null)
                {
                    // The unit def is indexed by the ability's level, so each ability level shows
                    // the unit level with the same index.
                    var unitLevelDef = _unitDef.levels[Level];
                    var nextUnitLevelDef = Level < _def.levels.Length - 1 ? _unitDef.levels[Level + 1] : unitLevelDef;

                    var health = unitLevelDef.health;
                    var healthIncrease = nextUnitLevelDef.health - health;
                    if (!showIncrease || healthIncrease > 0)
                    {
                        details.Add(new ItemDetailsEntry(
                            "health".Localize(),
                            "health",
                            unitLevelDef.health.ToString(),
                            "tooltip_unit_health".Localize(),
                            showIncrease ? Formatter.SplitNumber(healthIncrease) : null));
                    }
                    
                    // DPS for this level and the next; at the top ability level both are the same,
                    // so the row is hidden in increase mode.
                    var dps = DefTools.CalculateDPS(_unitDef, Level);
                    var nextDps = Level < _def.levels.Length - 1 ? DefTools.CalculateDPS(_unitDef, Level + 1) : dps;
                    var dpsIncrease = nextDps - dps;
                    // The tooltip gets the DPS, the attack time in seconds and an empty bonus
                    // part.
                    if (!showIncrease || dpsIncrease > 0)
                        details.Add (new ItemDetailsEntry (
                            "damage_per_second".Localize(),
                            "damage",
                            dps.ToString(),
                            "tooltip_damage_per_second".Localize(dps.ToString(), Formatter.FloatToString(_unitDef.attackTime / 1000f), string.Empty),
                            showIncrease ? Formatter.SplitNumber (dpsIncrease) : null));
                }

                details.AddRange (base.GetDetails (showIncrease, showBonus));
                return details;
            }
        }

        /// <summary>
        /// Damage abilities such as napalm and artillery: total damage per use, with hero damage
        /// boosts, then experience.
        /// </summary>
        private class InfoDialogRocketsEntry : InfoDialogActionEntry
        {
            private List<KeyValuePair<string, float>> _skillDamageIncreases;

            public InfoDialogRocketsEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, logic, perkManager)
            {
                _skillDamageIncreases = GetSkillStatIncreases (logic, "damage");
            }

            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var details = new List<ItemDetailsEntry> ();

                var levelDef = _def.levels[Level];
                var nextLevelDef = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : levelDef;

                // Total damage is per-hit damage times count, with a missing count counting as
                // one; for example, 200 and 3 give 600.
                var damage = levelDef.damage * (levelDef.count == null ? 1 : levelDef.count.Value);
                var increase = showIncrease ? (int?) (nextLevelDef.damage * (nextLevelDef.count == null ? 1 : nextLevelDef.count.Value) - damage) : null;
                if (!showIncrease || increase.Value > 0)
                {
                    LocalizedString damageTooltip;
                    // With more than one hit, the tooltip names per-hit damage and hit count;
                    // otherwise it is the plain damage tooltip.
                    if (levelDef.count != null && levelDef.count > 1)
                        damageTooltip = "tooltip_damage_burst".Localize(levelDef.damage, levelDef.count.Value);
                    else
                        damageTooltip = "tooltip_damage".Localize();
                    
                    float? skillIncrease = null;
                    HeroSkillBonusCollection skillsData = new HeroSkillBonusCollection (damage, Formatter.SmartRound);

                    if (showBonus) 
                    {
                        var stats = new AbilStats(Level, new IntMap());
                        AbilBoost statBoost = new AbilBoostDamage ();
                        _skillDamageIncreases.ForEach(s => statBoost.mod(stats, Mathf.RoundToInt(s.Value * 100)));

                        // The boost percent applies to the total; for example, 25 on 600 gives
                        // 150.
                        skillIncrease = damage * (stats.boost.damage / 100f);
                        skillsData.Add(_skillDamageIncreases.Select(d => new Pair<string, float> (d.Key, d.Value)).ToList ());
                    }

                    InfoDetailsIncreaseData increaseData;
                    increaseData = GetIncreaseData(increase, skillIncrease, Formatter.SmartRound, null, skillsData); 
                    
                    details.Add (new ItemDetailsEntry (
                        "damage".Localize(),
                        "damage",
                        Formatter.SplitNumber (damage),
                        damageTooltip,
                        increaseData));
                }
                details.AddRange (base.GetDetails (showIncrease, showBonus));

                return details;
            }
        }

        /// <summary>
        /// Abilities with a duration, used for freeze and smoke and as the base of enrage, flare
        /// and medkit. It adds a duration row with hero boosts, then experience.
        /// </summary>
        private class InfoDialogTimeEntry : InfoDialogActionEntry
        {
            private readonly List<KeyValuePair<string, float>> _skillDurationIncreases;
            
            public InfoDialogTimeEntry (ActionDef def, string defId, int level, ISharedLogic logic, PerkManager perkManager) : base (def, defId, level, logic, perkManager)
            {
                _logic = logic;
                _skillDurationIncreases = GetSkillStatIncreases (logic, "duration");
            }
            
            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var details = new List<ItemDetailsEntry> ();

                var levelDef = _def.levels[Level];
                var nextLevelDef = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : levelDef;

                
                int duration = levelDef.duration;
                int? increase = showIncrease ? (int?) (nextLevelDef.duration - duration) : null;
                if (!showIncrease || increase.Value > 0)
                {
                    float? skillIncrease = null;
                    // Durations are in milliseconds. Bonus and increase amounts are divided by
                    // 1000 and shown as seconds, so 2500 becomes SmartRound(2.5), while the main
                    // value uses the time formatter.
                    HeroSkillBonusCollection skillsData = new HeroSkillBonusCollection (duration, inc => Formatter.SmartRound(inc / 1000f));

                    if (showBonus) 
                    {
                        var stats = new AbilStats(Level, new IntMap());
                        AbilBoost statBoost = new AbilBoostDuration ();
                        _skillDurationIncreases.ForEach(s => statBoost.mod(stats, Mathf.RoundToInt(s.Value * 100)));

                        skillIncrease = duration * (stats.boost.duration / 100f);
                        skillsData.Add(_skillDurationIncreases.Select(d => new Pair<string, float> (d.Key, d.Value)).ToList ());
                    }

                    InfoDetailsIncreaseData increaseData;
                    increaseData = GetIncreaseData(increase, skillIncrease, inc => Formatter.SmartRound(inc / 1000f), null, skillsData); 
                    
                    details.Add (new ItemDetailsEntry (
                        "duration".Localize(),
                        "time",
                        Converter.MsToFormatedString (duration, false, true, false),
                        "tooltip_duration".Localize(),
                        increaseData));
                }
                details.AddRange (base.GetDetails (showIncrease, showBonus));

                return details;
            }
        }

        public partial class InfoDialogUnitEntry : InfoDialogEntry
        {
            /// <summary>
            /// Hero fractions by hero name for damage and health. They come from the viewed squad's
            /// hero, so each dictionary has at most one entry.
            /// </summary>
            protected readonly Dictionary<string, float> _skillDamageIncreases;
            protected readonly Dictionary<string, float> _skillHealthIncreases;
            protected UnitDef _def;

            /// <summary>
            /// Only the hero leading the given squad adds skill bonuses; the base constructor sets
            /// DefId first, which the squad check compares against.
            /// </summary>
            public InfoDialogUnitEntry (UnitDef def, string defId, int level, int squadId, ISharedLogic logic, PerkManager perkManager)
                : base (defId, def.name, level, def.desc, def.prefabId, logic, perkManager)
            {
                _def = def;
                SetUpgrade (def.levels[level].upgrade, logic.Commands.StartUnitUpgrade);
                _skillDamageIncreases = GetSkillStatIncrease (logic, "damage", squadId);
                _skillHealthIncreases = GetSkillStatIncrease (logic, "health", squadId);
            }
            
            public static InfoDialogEntry Create (UnitDef def, string defId, int level, int squadId, ISharedLogic logic, PerkManager perkManager)
            {
                // Only the current level's heal decides the type; a positive heal makes a nurse
                // entry.
                if (def.levels [level].heal != null && def.levels[level].heal > 0)
                    return InfoDialogNurseEntry.Create (def, defId, level, squadId, logic, perkManager);

                return new InfoDialogUnitEntry (def, defId, level, squadId, logic, perkManager);
            }

            /// <summary>
            /// Builds the health row, or returns null when increase mode has nothing to add and no
            /// perk applies.
            /// </summary>
            protected ItemDetailsEntry GetHealthDetails (UnitDefInfoProvider infoProvider,
                                                         UnitDefInfoProvider nextLevelInfoProvider,
                                                         bool showIncrease, bool showBonus)
            {
                int health = infoProvider.Health;
                int? healthIncrease = showIncrease ? (int?) (nextLevelInfoProvider.Health - health) : null;
               
                //Perks
                var plsProvider = _perkManager.GetSelfPerkProvider();
                float perkIncreasePercent = 0;
                List<Pair<string, float>> healthPerks =
                    PerkSource.GetPerksWithParam(DefId, ref perkIncreasePercent, plsProvider.getAttackerUnitHealthPerk);
                List<Pair<string, float>> healthPerksWithHpBonus = healthPerks?.Select(inc => new Elravan.Common.Pair<string, float>(inc.Key, inc.Value * health)).ToList();
                // From here on the perk value is absolute; for example, a 0.1 total on 1000 health
                // becomes 100.
                perkIncreasePercent *= health;
                
                // A perk alone keeps the row in increase mode even without a level change, though
                // the level delta is still what the text shows.
                if (!showIncrease || healthIncrease > 0 || perkIncreasePercent > 0)
                {
                    Func<float?> getHealthIncrease =
                        () => health * _skillHealthIncreases.Sum(h => h.Value) + perkIncreasePercent;

                    float? skillIncrease = null;
                    HeroSkillBonusCollection skillsData = new HeroSkillBonusCollection(health, Formatter.SmartRound);

                    if (showBonus)
                    {
                        skillIncrease = getHealthIncrease();
                        skillsData.Add(_skillHealthIncreases
                            .Select(inc => new Pair<string, float>(inc.Key, inc.Value)).ToList());
                    } else
                    {
                        // If we don't show bonuses - we don't have to show perk bonuses too.
                        healthPerksWithHpBonus = null;
                    }

                    InfoDetailsIncreaseData increaseData;
                    increaseData = GetIncreaseData(healthIncrease, skillIncrease, Formatter.SmartRound,
                                                   healthPerksWithHpBonus, skillsData);

                    return new ItemDetailsEntry(
                                                "health".Localize(),
                                                "health",
                                                Formatter.SplitNumber(health),
                                                "tooltip_unit_health".Localize(),
                                                increaseData);
                }

                return null;
            }
            
            public override List<ItemDetailsEntry> GetDetails (bool showIncrease, bool showBonus)
            {
                var entries = new List<ItemDetailsEntry> ();

                var plsProvider = _perkManager.GetSelfPerkProvider();

                var infoProvider = new UnitDefInfoProvider(DefId, Level, _logic);
                var nextLevelInfoProvider = new UnitDefInfoProvider(DefId, Level < _def.levels.Length - 1 ? Level + 1 : Level, _logic);
                
                var healthDetails =  GetHealthDetails(infoProvider, nextLevelInfoProvider, showIncrease, showBonus);
                
                if (healthDetails != null)
                    entries.Add(healthDetails);

                var dps = infoProvider.DPS;
                // Null outside increase mode, so GetIncreaseData falls through to the bonus
                // branch.
                int? dpsIncrease = showIncrease ? (int?) (nextLevelInfoProvider.DPS - dps) : null;
                
                // Perks
                var perkIncreasePercent = 0f;
                List<Pair<string, float>> damagePerks =
                    PerkSource.GetPerksWithParam(DefId, ref perkIncreasePercent,
                                                 plsProvider.getAttackerUnitDamagePerk);
                
                // As with health, a positive perk percent keeps the row in increase mode.
                if (!showIncrease || dpsIncrease > 0 || perkIncreasePercent > 0)
                {
                    HeroSkillBonusCollection skillsData = new HeroSkillBonusCollection (dps, Formatter.SmartRound);
                    
                    if (showBonus)
                    {
                        skillsData.Add(_skillDamageIncreases.Select(inc => new Pair<string, float> (inc.Key, inc.Value)).ToList());
                    }
                    else
                    {
                        // With bonuses hidden, the total and the tooltip bonus below use no perk
                        // percent.
                        perkIncreasePercent = 0;
                    }
                    
                    List<Pair<string,float>> damagePerksWithDps = null;
                    // Each perk's share becomes absolute DPS only when bonuses are shown;
                    // otherwise no perk list is passed.
                    if (showBonus && damagePerks != null)
                    {
                        damagePerksWithDps = damagePerks.Select(inc => new Elravan.Common.Pair<string,float>(inc.Key, inc.Value * dps)).ToList();
                    }
                    
                    float? increase = null;
                    // The collection's hero multiplier plus the perk percent; for example, 50 DPS
                    // at 0.2 and 0.1 gives 15. Without showBonus the collection holds no heroes.
                    float totalIncrease = skillsData.GetTotalBonusMultiplier() + perkIncreasePercent;
                    if (totalIncrease > 0)
                    {
                        increase = dps * totalIncrease;
                    }
                    InfoDetailsIncreaseData increaseData;
                    increaseData = GetIncreaseData(dpsIncrease, increase, Formatter.SmartRound, damagePerksWithDps, skillsData);

                    // The tooltip bonus uses per-hit damage, with a missing value counting as 0;
                    // for example, 40 at a 0.3 total gives "+12".
                    var bonusFunction = totalIncrease > 0.001f ? 
                                            "+" + Formatter.FloatToString((infoProvider.Damage ?? 0) * totalIncrease) 
                                            : string.Empty;
                    
                    LocalizedString damageTooltip;
                    // Burst units show damage, hits per burst and reload time in seconds;
                    // burstReload must be set whenever burst is.
                    if (_def.burst != null)
                        damageTooltip = "tooltip_damage_per_second_burst".Localize(
                            infoProvider.Damage,
                            _def.burst.Value,
                            Formatter.FloatToString(_def.burstReload.Value / 1000f),
                            bonusFunction);
                    else
                        damageTooltip = "tooltip_damage_per_second".Localize(
                            infoProvider.Damage,
                            Formatter.FloatToString(_def.attackTime / 1000f),
                            bonusFunction);
                    
                    entries.Add(new ItemDetailsEntry(
                        "damage_per_second".Localize(),
                        "damage",
                        Formatter.SplitNumber(dps),
                        damageTooltip,
                        increaseData));
                    
                    // The self-heal row only exists inside the DPS block, so it is hidden whenever
                    // the DPS row is.
                    if (infoProvider.HitHeal != null) // self-heal from damage
                    {
                        string hitHealIncrease = null;

                        float healPercent = infoProvider.HitHeal.Value / 100f; // stat is % of damage

                        if (increaseData != null)
                        {
                            float damageIncreaseValue = 0;
                            // The increase text is parsed back into a number. If parsing fails,
                            // the value stays 0 and the heal increase reads "0".
                            float.TryParse(increaseData.Value, out damageIncreaseValue);

                            // Uses the next level's heal percent and rounds up; for example, an
                            // increase of 10 at 25 percent gives 3. The next level must also
                            // define HitHeal.
                            hitHealIncrease = Math.Ceiling(damageIncreaseValue * nextLevelInfoProvider.HitHeal.Value / 100f).ToString();
                        }

                        // For example, 120 DPS at 25 percent heals 30 per second; the cast drops
                        // any fraction.
                        var healingValue = (long)(dps * healPercent);

                        LocalizedString healingTooltip = "tooltip_selfheal_per_second".Localize();

                        entries.Add(new ItemDetailsEntry(
                            "selfheal_title".Localize(),
                            "health",
                            Formatter.SplitNumber(healingValue),
                            healingTooltip,
                            hitHealIncrease));
                    }
                }
                
                if (infoProvider.ExplodeDamage != null)
                {
                    // The explosion row needs a value at both levels; a zero increase hides it
                    // only in increase mode.
                    if (nextLevelInfoProvider.ExplodeDamage != null)
                    {
                        int damage = infoProvider.ExplodeDamage.Value;
                        int next = nextLevelInfoProvider.ExplodeDamage.Value;
                        int increase = next - damage;

                        if (!showIncrease || increase > 0)
                        {
                            var damageTooltip = "tooltip_explode_damage".Localize();
                            
                            entries.Add(new ItemDetailsEntry(
                                "explode_damage".Localize(),
                                "damage",
                                Formatter.SplitNumber(damage),
                                damageTooltip,
                                showIncrease ? Formatter.SplitNumber(increase) : null));
                        }
                    }
                }

                var trainDuration = infoProvider.TrainDuration;
                int? durationIncrease = showIncrease ? (int?) (nextLevelInfoProvider.TrainDuration - trainDuration) : null;
                if (!showIncrease || durationIncrease > 0)
                    entries.Add (new ItemDetailsEntry (
                        "train_duration".Localize(),
                        "time",
                        Converter.MsToFormatedString (trainDuration, false),
                        "tooltip_train_duration".Localize(),
                        showIncrease ? Formatter.SplitNumber (durationIncrease.Value) : null));

                // Only the bucks part of the buy cost is compared and shown.
                var price = infoProvider.BuyCost.GetResource ("bucks");
                var nextPrice = nextLevelInfoProvider.BuyCost.GetResource ("bucks");
                if (!showIncrease || nextPrice > price)
                    entries.Add (new ItemDetailsEntry (
                        "train_price".Localize(),
                        "bucks",
                        Formatter.SplitNumber (price),
                        "tooltip_train_cost".Localize(),
                        showIncrease ? Formatter.SplitNumber (nextPrice - price) : null));

                // These stats have no level delta here, so they appear only outside increase mode.
                if (!showIncrease)
                {
                    entries.Add (new ItemDetailsEntry (
                        "required_space".Localize(),
                        "capacity",
                        _def.requiredSpace.ToString (),
                        "tooltip_unit_capacity".Localize()));

                    entries.Add (new ItemDetailsEntry (
                        "movement_speed".Localize(),
                        "speed",
                        Converter.SpeedToString ((int)_def.moveSpeed).Localize(),
                        "tooltip_speed".Localize()));

                    entries.Add (new ItemDetailsEntry (
                        "attack_range".Localize(),
                        "range",
                        Converter.AttackRangeToString ((int)_def.attackRange).Localize(),
                        "tooltip_attack_range".Localize()));
                }

                if (showIncrease)
                    entries.Add (new ItemDetailsEntry (
                        "experience".Localize(),
                        "experience",
                        null,
                        "tooltip_experience".Localize(),
                        infoProvider.UpgradeExp.ToString ()));
                
                AddAbilityEffectEntries(infoProvider, entries);
                
                return entries;
            }

            /// <summary>
            /// Appends one row per ability effect of this level, and none when the provider lists
            /// no effects.
            /// </summary>
            protected void AddAbilityEffectEntries(UnitDefInfoProvider levelInfoProvider, List<ItemDetailsEntry> entries)
            {
                if (levelInfoProvider.AbilityEffects != null)
                {
                    foreach (var effectId in levelInfoProvider.AbilityEffects)
                    {
                        entries.Add(CreateAbilityEffectDetailsEntry(effectId, _logic, levelInfoProvider.IsMutatedAbilities));
                    }
                }
            }

            /// <summary>
            /// Title and value come from the first effect description, which must exist. The hint
            /// uses the effect def's hint key, or the title when that key is empty.
            /// </summary>
            public static ItemDetailsEntry CreateAbilityEffectDetailsEntry(string effectId, ISharedLogic logic, bool mutatorMode)
            {
                var def = logic.Defs.heroAbilityEffects[effectId];
                var effects = HeroAbilitiesHelper.GetHeroAbilityEffectDescriptions(logic, effectId, mutatorMode);
                
                var hintStr = logic.Defs.heroAbilityEffects[effectId].hint;
                var hint = string.IsNullOrEmpty(hintStr) ? effects[0].Key : hintStr.Localize();
                return new ItemDetailsEntry(
                    effects[0].Key, 
                    AbilityEffectIcons.GetIconIdForEffect(def.effect), 
                    effects[0].Value, 
                    hint,
                    null);
            }

            public override bool Rotatable
            {
                get
                {
                    return true;
                }
            }
            
            /// <summary>
            /// Works like the action version but reads unitBoost effects that target this unit id,
            /// or all units when unitId is null.
            /// </summary>
            private double CalcSkillPower (ISharedLogic logic, string stat, string skillId, int fusion = -1, int level = -1)
            {
                double power = 0;

                HeroSkillEffectDef[] effects = _logic.Defs.heroSkills[skillId].effects;
                int effectIndex = 0;
                foreach (var effect in effects)
                {
                    var action = effect.unitBoost;
                    if (action != null &&
                        (action.unitId == null || action.unitId == DefId)) // Pay attention to unit id.
                    {
                        if (action.stat == stat)
                        {
                            if (fusion != -1)
                                power += logic.Queries.CalculateSkillPower (skillId, fusion, effectIndex);
                            else
                                power += logic.Queries.CalculateSlotSkillPower (skillId, level, effectIndex);
                        }
                    }
                    effectIndex++;
                }
                return power;
            }

            /// <summary>
            /// Only the given squad counts, and only when it holds this unit type and has a living
            /// hero. The result then has at most one entry keyed by hero name, and none when the
            /// power is zero or the squad id is unknown.
            /// </summary>
            protected Dictionary<string, float> GetSkillStatIncrease (ISharedLogic logic, string stat, int squadId)
            {
                Dictionary<string, float> ret = new Dictionary<string, float>();

                if (logic != null && logic.Data.self != null &&
                    logic.Data.self.squads.ContainsKey (squadId))
                {
                    var squad = logic.Data.self.squads [squadId];
                    if (squad.heroId != null &&
                        squad.units.defId == DefId) //  Attention on unit
                    {
                        var hero = logic.Data.self.heroes [squad.heroId.Value];
                        if (hero.deathEndTime == null || hero.deathEndTime <= logic.TimeProvider.GetTime())
                        {
                            lanvetor.rambo.defData.HeroDef heroDef = logic.Defs.heroes[hero.defId];
                            var modifier = CalcSkillPower (logic, stat, heroDef.skillId, hero.fusionCounter);
                            if (hero.rareSkillId != null)
                                modifier += CalcSkillPower(logic, stat, hero.rareSkillId, hero.fusionCounter);
                            if (hero.skillSlots != null)
                                foreach (var slot in hero.skillSlots)
                                    modifier += CalcSkillPower (logic, stat, slot.skillId, -1, slot.level);
                            if (modifier > 0)
                                ret.Add(heroDef.name, (float)modifier);
                        }
                    }
                }

                return ret;
            }
        }
    }
}
