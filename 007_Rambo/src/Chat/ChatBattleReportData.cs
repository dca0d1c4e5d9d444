/*
 * Builds JSON-named snapshots of a battle report for chat: the report lists squads, each with an
 * optional hero carrying skill and ability slots. Every class has one factory that copies from the
 * typed report objects and one that casts fields out of a string-keyed dictionary such as parsed
 * JSON. Both factories end in a private Fill, the single place where fields are assigned.
 * Dictionary factories catch any exception and log it with the serialized input; because the
 * instance exists before the casts run, most bad or missing fields return an instance with default
 * values rather than null.
 */
using JsonFx.Json;

using Elravan.Auth;

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Elravan.Log;
using lanvetor;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Chat
{
    /// <summary>
    /// Private constructors on these classes mean other classes cannot call new on them and go
    /// through the Create factories.
    /// </summary>
    [Serializable]
    public class ChatBattleReportData
    {
        /// <summary>
        /// Nullable: the dictionary path leaves it null when the key is absent.
        /// </summary>
        [JsonName("version")]
        public int? Version;

        [JsonName("battleId")]
        public string BattleId;

        [JsonName("aggressorName")]
        public string AggressorName;

        [JsonName("aggressorLevel")]
        public int AggressorLevel;

        [JsonName("aggressorRating")]
        public int AggressorRating;

        [JsonName("squads")]
        public SquadReportData[] Squads;

        private ChatBattleReportData() { }


        /// <summary>
        /// No error handling here: a null squads collection makes Select throw to the caller.
        /// </summary>
        public static ChatBattleReportData Create(BattleReport battleReport)
        {
            ChatBattleReportData data = new ChatBattleReportData();
            data.Fill(
                version: battleReport.version,
                battleId: battleReport.battleId,
                aggressorName: battleReport.aggressorName,
                aggressorLevel: battleReport.aggressorLevel,
                aggressorRating: battleReport.aggressorRating,
                squads: battleReport.squads.Select(SquadReportData.Create).ToArray());

            return data;
        }



        public static ChatBattleReportData Create(Dictionary<string,object> battleReport)
        {
            ChatBattleReportData data = null;
            try
            {
                // Created before the casts, so if one throws, this empty instance is what gets
                // returned.
                data = new ChatBattleReportData();

                object version;
                // TryGetValue leaves version null when the key is missing, and unboxing null to
                // int? gives null, so only the version key is optional here; any other missing key
                // throws KeyNotFoundException.
                battleReport.TryGetValue("version", out version);

                // Unboxing casts need the exact boxed type, so a number stored as long or double
                // fails the int casts. A squad element that is not a dictionary reaches
                // SquadReportData.Create as null and comes back as a default instance.
                data.Fill(
                    version: (int?)version,
                    battleId: (string)battleReport["battleId"],
                    aggressorName: (string)battleReport["aggressorName"],
                    aggressorLevel: (int)battleReport["aggressorLevel"],
                    aggressorRating: (int)battleReport["aggressorRating"],
                    squads: ((object[])battleReport["squads"]).Select
                    (
                        s => SquadReportData.Create(s as Dictionary<string, object>)
                    ).ToArray());
            }
            catch (Exception e)
            {
                // The input is serialized back to JSON so the log shows what failed to parse.
                Tracer.LogError("ERROR in parsing ChatBattleReportData: " + e.Message + "\n" + JsonWriter.Serialize(battleReport), 
                    TagType.GameLogic);
            }

            return data;
        }


        /// <summary>
        /// Shared by both factories so the two paths assign the same fields.
        /// </summary>
        private void Fill(
            int? version,
            string battleId,
            string aggressorName,
            int aggressorLevel,
            int aggressorRating,
            SquadReportData[] squads)
        {
            Version = version;
            BattleId = battleId;
            AggressorName = aggressorName;
            AggressorLevel = aggressorLevel;
            AggressorRating = aggressorRating;
            Squads = squads;
        }
    }

    [Serializable]
    public class SquadReportData
    {
        [JsonName("squadDef")]
        public string SquadDef;

        [JsonName("squadCount")]
        public int SquadCount;

        [JsonName("squadDead")]
        public int SquadDead;

        [JsonName("replayIcon")]
        public string ReplayIcon;

        [JsonName("hero")]
        public SquadHeroReportData Hero;

        private SquadReportData() { }


        /// <summary>
        /// A null hero yields a null Hero, since SquadHeroReportData.Create passes null through.
        /// </summary>
        public static SquadReportData Create(SquadReport squadReport)
        {
            SquadReportData data = new SquadReportData();
            data.Fill(
                squadDef: squadReport.squadDef,
                squadCount: squadReport.squadCount,
                squadDead: squadReport.squadDead,
                replayIcon: squadReport.replayIcon,
                hero: SquadHeroReportData.Create(squadReport.hero));

            return data;
        }

        /// <summary>
        /// A null dictionary throws on the first lookup after the instance exists, so the method
        /// returns a default instance, not null.
        /// </summary>
        public static SquadReportData Create(Dictionary<string, object> squad)
        {
            SquadReportData data = null;
            try
            {
                data = new SquadReportData();
                // The hero key is required, but a value that is not a dictionary becomes null and
                // so gives a null Hero.
                data.Fill(
                    squadDef: (string)squad["squadDef"],
                    squadCount: (int)squad["squadCount"],
                    squadDead: (int)squad["squadDead"],
                    replayIcon: (string)squad["replayIcon"],
                    hero: SquadHeroReportData.Create(squad["hero"] as Dictionary<string, object>));
            }
            catch (Exception e)
            {
                Tracer.LogError("ERROR in parsing SquadReportData: " + e.Message + "\n" + JsonWriter.Serialize(squad), TagType.GameLogic);
            }

            return data;
        }

        private void Fill(
            string squadDef,
            int squadCount,
            int squadDead,
            string replayIcon,
            SquadHeroReportData hero)
        {
            SquadDef = squadDef;
            SquadCount = squadCount;
            SquadDead = squadDead;
            ReplayIcon = replayIcon;
            Hero = hero;
        }
    }

    [Serializable]
    public class SquadHeroReportData
    {
        [JsonName("defId")]
        public string DefId;

        [JsonName("level")]
        public int Level;

        [JsonName("deadPosX")]
        public int DeadPosX;

        [JsonName("deadPosY")]
        public int DeadPosY;

        [JsonName("fusionCounter")]
        public int FusionCounter;

        [JsonName("expertiseLevel")]
        public int? ExpertiseLevel;

        [JsonName("rareSkillId")]
        public string RareSkillId;

        [JsonName("skillSlots")]
        public SlotSkillItemData[] SkillSlots;

        /// <summary>
        /// Keyed by slot number; the dictionary path parses these keys back from strings.
        /// </summary>
        [JsonName("abilitySlots")]
        public Dictionary<int, SlotAbilityItemData> AbilitySlots;

        private SquadHeroReportData() { }

        public static SquadHeroReportData Create(SquadHeroReport squadHero)
        {
            if (squadHero == null)
                return null;

            SquadHeroReportData data = new SquadHeroReportData();
            // A hero without a dead position gets -1 for both coordinates; absent slot collections
            // stay null.
            data.Fill(
                defId: squadHero.defId, 
                level: squadHero.level,
                fusionCounter: squadHero.fusionCounter, 
                deadPosX: squadHero.dead != null ? squadHero.dead.x : -1, 
                deadPosY: squadHero.dead != null ? squadHero.dead.y : -1,
                expertiseLevel: squadHero.expertiseLevel, 
                rareSkillId: squadHero.rareSkillId,
                skillSlots: squadHero.skillSlots != null ? squadHero.skillSlots.Select(SlotSkillItemData.Create).ToArray() : null,
                abilitySlots: squadHero.abilitySlots != null ? squadHero.abilitySlots.ToDictionary(a => a.Key, a => SlotAbilityItemData.Create(a.Value)) : null);

            return data;
        }


        /// <summary>
        /// Unlike its siblings, this returns null for null input before any instance is made.
        /// </summary>
        public static SquadHeroReportData Create(Dictionary<string, object> squadHero)
        {
            if (squadHero == null)
                return null;

            SquadHeroReportData data = null;
            try
            {
                // These lookups run before the instance exists, so a missing skillSlots or
                // abilitySlots key returns null, while a bad field in the Fill arguments returns
                // an instance with defaults. A present key holding a non-array or non-dictionary
                // value just gives null slots.
                object[] skillSlots = squadHero["skillSlots"] as object[];
                Dictionary<string, object> abilitySlots = squadHero["abilitySlots"] as Dictionary<string, object>;

                data = new SquadHeroReportData();
                // The expertiseLevel value may be null but the key must exist. Ability slot keys
                // are parsed with int.Parse, so "2" becomes 2; a non-numeric key throws and lands
                // in the catch.
                data.Fill(
                    defId: (string)squadHero["defId"],
                    level: (int)squadHero["level"],
                    fusionCounter: (int)squadHero["fusionCounter"],
                    deadPosX: (int)squadHero["deadPosX"],
                    deadPosY: (int)squadHero["deadPosY"],
                    expertiseLevel: (int?)squadHero["expertiseLevel"],
                    rareSkillId: (string)squadHero["rareSkillId"],
                    skillSlots: skillSlots != null ? skillSlots.Select(s => SlotSkillItemData.Create(s as Dictionary<string, object>)).ToArray() : null,
                    abilitySlots: abilitySlots != null ? abilitySlots.ToDictionary(a => int.Parse(a.Key), a => SlotAbilityItemData.Create(a.Value as Dictionary<string, object>)) : null);
            }
            catch (Exception e)
            {
                Tracer.LogError("ERROR in parsing SquadHeroReportData: " + e.Message + "\n" + JsonWriter.Serialize(squadHero), TagType.GameLogic);
            }

            return data;
        }

        private void Fill(
            string defId,
            int level,
            int fusionCounter,
            int deadPosX,
            int deadPosY,
            int? expertiseLevel,
            string rareSkillId,
            SlotSkillItemData[] skillSlots,
            Dictionary<int, SlotAbilityItemData> abilitySlots)
        {
            DefId = defId;
            Level = level;
            FusionCounter = fusionCounter;
            DeadPosX = deadPosX;
            DeadPosY = deadPosY;
            ExpertiseLevel = expertiseLevel;
            RareSkillId = rareSkillId;
            SkillSlots = skillSlots;
            AbilitySlots = abilitySlots;
        }
    }

    [Serializable]
    public class SlotSkillItemData
    {
        [JsonName("skillId")]
        public string SkillId;

        [JsonName("level")]
        public int Level;

        private SlotSkillItemData() { }

        /// <summary>
        /// No null check: a null item throws to the caller, unlike the hero factory.
        /// </summary>
        public static SlotSkillItemData Create(SlotSkillItem item)
        {
            SlotSkillItemData data = new SlotSkillItemData();
            data.Fill(
                skillId: item.skillId, 
                level: item.level);

            return data;
        }

        /// <summary>
        /// Expects the same skillId and level keys that its JsonName attributes declare.
        /// </summary>
        public static SlotSkillItemData Create(Dictionary<string, object> item)
        {
            SlotSkillItemData data = null;
            try
            {
                data = new SlotSkillItemData();
                data.Fill(
                    skillId: (string)item["skillId"],
                    level: (int)item["level"]);
            }
            catch (Exception e)
            {
                Tracer.LogError("ERROR in parsing SlotSkillItemData: " + e.Message + "\n" + JsonWriter.Serialize(item), TagType.GameLogic);
            }

            return data;
        }


        private void Fill(
            string skillId, 
            int level)
        {
            SkillId = skillId;
            Level = level;
        }
    }

    [Serializable]
    public class SlotAbilityItemData
    {
        [JsonName("state")]
        public string State;

        [JsonName("abilityId")]
        public string AbilityId;

        [JsonName("abilityLevel")]
        public int AbilityLevel;

        [JsonName("type")]
        public string Type;

        private SlotAbilityItemData() { }


        /// <summary>
        /// A slot with no ability gets a null id and level -1.
        /// </summary>
        public static SlotAbilityItemData Create(SlotAbilityItem item)
        {
            SlotAbilityItemData data = new SlotAbilityItemData();
            data.Fill(
                state: item.state, 
                abilityId: item.ability != null ? item.ability.id : null, 
                abilityLevel: item.ability != null ? item.ability.level : -1, 
                type: item.type);

            return data;
        }


        /// <summary>
        /// Reads abilityId and abilityLevel as flat keys, matching this class's JsonName
        /// attributes, whereas the typed factory reads them from a nested ability.
        /// </summary>
        public static SlotAbilityItemData Create(Dictionary<string, object> item)
        {
            SlotAbilityItemData data = null;
            try
            {
                data = new SlotAbilityItemData();
                data.Fill(
                    state: (string)item["state"],
                    abilityId: (string)item["abilityId"],
                    abilityLevel: (int)item["abilityLevel"],
                    type: (string)item["type"]);
            }
            catch (Exception e)
            {
                Tracer.LogError("ERROR in parsing SlotAbilityItemData: " + e.Message + "\n" + JsonWriter.Serialize(item), TagType.GameLogic);
            }

            return data;
        }
        private void Fill(
            string state,
            string abilityId,
            int abilityLevel,
            string type)
        {
            State = state;
            AbilityId = abilityId;
            AbilityLevel = abilityLevel;
            Type = type;
        }
    }
}
