using System;
using System.Collections.Generic;
using System.Linq;
using evtedor.battle;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;

/// <summary>
/// Values the GUI derives from the defs: damage per second, the products on sale, what a hero
/// skill or ability acts on.
/// </summary>
public static class DefTools
{
    /// <summary>
    /// Damage per second of one shot every attackTime milliseconds. The boost's percents raise the
    /// damage and shorten the delay between shots.
    /// </summary>
    public static int CalculateDPS(int damage, int attackTime, MapObjectStatsBoost boost = null)
    {
        float boostedDamage = Boosted(damage, boost != null ? boost.damage : 0);
        float boostedTime = Shortened(attackTime, boost != null ? boost.shotDelay : 0);
        return boostedTime > 0 ? (int)(boostedDamage * 1000f / boostedTime) : 0;
    }

    /// <summary>
    /// Damage per second of bursts: burst shots attackTime apart, then burstReload milliseconds
    /// before the next burst.
    /// </summary>
    public static int CalculateDPS(int damage, int burst, int attackTime, int burstReload, MapObjectStatsBoost boost = null)
    {
        float boostedDamage = Boosted(damage, boost != null ? boost.damage : 0);
        float burstTime = burst * Shortened(attackTime, boost != null ? boost.shotDelay : 0) +
                          Shortened(burstReload, boost != null ? boost.burstReload : 0);
        return burstTime > 0 ? (int)(boostedDamage * burst * 1000f / burstTime) : 0;
    }

    public static int CalculateDPS(this HeroDef def, int damage)
    {
        return CalculateDPS(damage, def.attackTime);
    }

    public static int CalculateDPS(this lanvetor.rambo.defData.UnitDef def, int level)
    {
        return CalculateDPS(def.levels[level].damage, def.attackTime);
    }

    /// <summary>
    /// The skill's power for a hero of the fusion counter, rounded as the GUI shows it.
    /// </summary>
    public static int CalculateSkillPowerForView(ISharedLogic logic, string skillId, int fusionCounter, int effectIndex)
    {
        return (int)Math.Round(logic.Queries.CalculateSkillPower(skillId, fusionCounter, effectIndex));
    }

    /// <summary>
    /// The power of a skill in a skill slot of the level, rounded as the GUI shows it.
    /// </summary>
    public static int CalculateSlotSkillPowerForView(ISharedLogic logic, string skillId, int level, int effectIndex)
    {
        return (int)Math.Round(logic.Queries.CalculateSlotSkillPower(skillId, level, effectIndex));
    }

    /// <summary>
    /// The products the market offers: all but the hidden ones, in the defs' order.
    /// </summary>
    public static IEnumerable<KeyValuePair<string, ProductDef>> GetAvailableProducts(ISharedLogic logic)
    {
        return logic.Defs.products.Where(product => product.Value.hidden != true);
    }

    /// <summary>
    /// The cheapest product on sale that is not a subscription; null when there is none.
    /// </summary>
    public static string GetPurchasableInAppDefId(ISharedLogic logic)
    {
        var defs = logic.Defs;
        return GetAvailableProducts(logic)
            .Where(product => defs.productValues[product.Value.valueId].reward.subscription == null)
            .OrderBy(product => defs.productValues[product.Value.valueId].usdPrice)
            .Select(product => product.Key)
            .FirstOrDefault();
    }

    /// <summary>
    /// The product that buys the subscription; null when there is none.
    /// </summary>
    public static string GetSubscriptionInAppDefId(DefData defs)
    {
        return defs.products
            .Where(product => defs.productValues[product.Value.valueId].reward.subscription != null)
            .Select(product => product.Key)
            .FirstOrDefault();
    }

    /// <summary>
    /// A skill effect that boosts the buildings around the hero; a global one, which boosts every
    /// building, counts only when asked for.
    /// </summary>
    public static bool IsRangedBuildingBoost(HeroSkillEffectDef effect, bool includeGlobal = false)
    {
        return effect != null && effect.rangeBuildingBoost != null &&
               (includeGlobal || effect.rangeBuildingBoost.@global != true);
    }

    /// <summary>
    /// An ability effect acts on a battle building when it boosts the health or the attack of
    /// buildings.
    /// </summary>
    public static bool IsApplicable(HeroAbilityEffectDef effect, MapItemDef def, string defId)
    {
        return def.IsBattle() && (effect.effect.boostHealth != null || effect.effect.boostAttack != null);
    }

    public static bool IsAttack(this HeroAbilitySetBonusDef def)
    {
        return def.type == "attack";
    }

    public static bool IsDefense(this HeroAbilitySetBonusDef def)
    {
        return def.type == "defense";
    }

    /// <summary>
    /// "rare" for heroes made by the rare recipe, "common" for the others.
    /// </summary>
    public static string GetHeroType(this HeroDef def)
    {
        return def.rareReceipt != null ? "rare" : "common";
    }

    /// <summary>
    /// The sum of the heroes' boosts; the percents add up.
    /// </summary>
    public static MapObjectStatsBoost MergeHeroBoosts(IEnumerable<MapObjectStatsBoost> boosts, DefData defs)
    {
        var result = new MapObjectStatsBoost();
        foreach (var boost in boosts)
        {
            if (boost != null)
                result.merge(boost);
        }

        return result;
    }

    /// <summary>
    /// The building's market type is one of the types.
    /// </summary>
    public static bool Allows(IEnumerable<MarketType> types, MapItemDef def)
    {
        return types.Any(type => type.ToString() == def.marketType);
    }

    private static float Boosted(int value, int percent)
    {
        return value * (100f + percent) / 100f;
    }

    private static float Shortened(int time, int percent)
    {
        return Math.Max(0f, time * (100f - percent) / 100f);
    }
}
