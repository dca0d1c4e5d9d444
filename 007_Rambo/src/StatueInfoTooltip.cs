/*
 * Fills a help tooltip for a statue on the map with its name, its expiry in days and one row per
 * perk effect. Statue defs come from the shared logic reached through the injected service
 * container. Effect rows are copies of a template object, ordered by their UI order, with the
 * description in the first text and the formatted value in the second. Invalid statue ids are
 * logged, and the tooltip is left unfilled.
 */
using System;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

public class StatueInfoTooltip : HelpTooltipContentBase, IContainerDependent
{
    private IServiceContainer _container;
    private bool _initialized;

    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Text _durationText;

    [SerializeField]
    private GameObject _effectDescriptionBlank;

    /// <summary>
    /// Only the container is kept; the other two container methods do nothing.
    /// </summary>
    void IContainerDependent.SetContainer(IServiceContainer container)
    {
        _container = container;
    }

    void IContainerDependent.OnContainerSet()
    {
    }

    void IContainerDependent.ShareContainer(IContainerDependent to)
    {
    }

    private DefData Defs
    {
        get
        {
            return _container.Use<ISharedLogic>().Defs;
        }
    }

    /// <summary>
    /// A missing description is logged and shown as empty text.
    /// </summary>
    private static string GetEffectDescription(PerkEffectDef perkEffect)
    {
        if (perkEffect.description == null)
        {
            Tracer.LogError("Description for statue effect not found!", TagType.Rambo);
            return string.Empty;
        }

        return perkEffect.description.Localize();
    }

    /// <summary>
    /// "percent" scales by 100: 0.15 becomes "+15%". "unit" prints the value as it is: 3 becomes
    /// "+3". Any other type throws.
    /// </summary>
    private static string GetEffectValue(PerkEffectDef perkEffect)
    {
        switch (perkEffect.valueType)
        {
            case "percent":
                return string.Format("+{0:F0}%", perkEffect.value * 100);

            case "unit":
                return string.Format("+{0:F0}", perkEffect.value);
        }

        throw new Exception(string.Format("Value type {0} is undefined.", perkEffect.valueType));
    }

    /// <summary>
    /// Effects with no UI order sort after all ordered ones.
    /// </summary>
    private static int GetOrderIndex(PerkEffectDef effect)
    {
        return effect.uiOrder ?? int.MaxValue;
    }

    public void Initialize(string statueId)
    {
        if (_initialized)
        {
            return;
        }

        // Set before the lookups, so later calls return at once even when this call logs an error
        // and stops.
        _initialized = true;

        // A missing id and a map item that is not a statue both give null.
        StatueMapItemDef statueDef = Defs.mapItems.ContainsKey(statueId) ? Defs.mapItems[statueId] as StatueMapItemDef : null;
        if (statueDef == null)
        {
            Tracer.LogError("Statue info tooltip initialization error! Invalid statue map item!", TagType.Rambo);
            return;
        }

        StatueDef actualDef;
        if (!Defs.statues.TryGetValue(statueDef.statue, out actualDef))
        {
            Tracer.LogError("Statue info tooltip initialization error! Invalid statue definition!", TagType.Rambo);
            return;
        }

        _nameText.text = statueDef.name.Localize();
        // A missing expiry duration is shown as 0 days.
        _durationText.text = "statue_expire_days".Localize(statueDef.expireDuration ?? 0);

        Transform parent = _effectDescriptionBlank.transform.parent;
        // OrderBy is stable, so effects with the same order keep the dictionary's enumeration
        // order.
        var sortedEffects = actualDef.perksData.effects.Values.OrderBy(GetOrderIndex);

        foreach (PerkEffectDef effect in sortedEffects)
        {
            // Each row is cloned next to the template under the same parent. The row needs at
            // least two Text children, in description-then-value order.
            GameObject row = _effectDescriptionBlank.InstantiateInParent(parent);
            Text[] texts = row.GetComponentsInChildren<Text>();
            texts[0].text = GetEffectDescription(effect);
            texts[1].text = GetEffectValue (effect);
        }
    }
}
