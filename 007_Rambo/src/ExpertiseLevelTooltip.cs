/*
 * Fills the hero expertise tooltip from the hero's saved expertise level and the expertise level
 * table in the defs. When a higher level exists, it scans forward for two levels: the first one
 * that raises damage or health, and the first one that adds ability slots. It then shows the stat
 * gain of the first as attack DPS and health deltas, plus the level numbers of both. At the top
 * level it hides all of this and shows only a max-level message.
 */
using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ExpertiseLevelTooltip : HelpTooltipContentBase
{
    [SerializeField]
    private Text _description1;
    [SerializeField]
    private GameObject _attackObject;
    [SerializeField]
    private Text _attackValue;
    [SerializeField]
    private GameObject _defenseObject;
    [SerializeField]
    private Text _defenseValue;
    [SerializeField]
    private Text _description2;
    [SerializeField]
    private GameObject _slotObject;
    [SerializeField]
    private Text _description3;


    /// <summary>
    /// Expects heroId to be a key in the player's own hero dictionary.
    /// </summary>
    public void UpdateContent(int heroId, ISharedLogic logic)
    {
        var h = logic.Data.self.heroes[heroId];

        // A hero with no expertise yet counts as -1, so the scan below starts at table index 0.
        var expertiseLevel = h.expertiseLevel.GetValueOrDefault(-1);

        // Only the last table index counts as maxed; with 5 levels, index 4 takes the else branch.
        if (expertiseLevel < logic.Defs.heroExpertiseLevels.Length - 1)
        {
            var damageBonusLevelIndex = -1;
            var additionalSlotLevelIndex = -1;

            // Each lookup keeps only its first hit, and the loop stops once both are set. A value
            // left at -1 means no later level offers that kind of bonus.
            for (int i = expertiseLevel+1; i < logic.Defs.heroExpertiseLevels.Length; ++i)
            {
                if (logic.Defs.heroExpertiseLevels[i].damageBonus.HasValue ||
                    logic.Defs.heroExpertiseLevels[i].healthBonus.HasValue)
                {
                    if (damageBonusLevelIndex == -1)
                    {
                        damageBonusLevelIndex = i;
                    }
                }
                    
                if (logic.Defs.heroExpertiseLevels[i].additionalAbilitySlots.HasValue &&
                    additionalSlotLevelIndex == -1)
                {
                    additionalSlotLevelIndex = i;
                }

                if (damageBonusLevelIndex != -1 && additionalSlotLevelIndex != -1)
                {
                    break;
                }
            }
            
            _description1.gameObject.SetActive(damageBonusLevelIndex != -1);
            if (damageBonusLevelIndex != -1)
            {
                // Both calls use the same level and fusion inputs and differ only in expertise
                // level, so the differences below isolate the expertise gain.
                var curstats = logic.Queries.CalculateHeroStats(h.defId, h.level, h.fusionCounter, expertiseLevel);
                var newstats = logic.Queries.CalculateHeroStats(h.defId, h.level, h.fusionCounter, damageBonusLevelIndex);
                
                var attackBonus = (newstats.damage - curstats.damage) > 0;
                _attackObject.SetActive(attackBonus);
                var hd = logic.Defs.heroes[h.defId];
                // Attack is shown as the DPS that the damage difference gives for this hero def,
                // not as the raw damage.
                var dps = DefTools.CalculateDPS(hd, newstats.damage - curstats.damage);
                _attackValue.text = "+ " + Formatter.SplitNumber(dps);
                    
                var defenseBonus = (newstats.health - curstats.health) > 0;
                _defenseObject.SetActive(defenseBonus);
                _defenseValue.text = "+ " + Formatter.SplitNumber(newstats.health - curstats.health);
                // Table indices are zero-based and shown one-based, so index 2 reads as level 3.
                _description1.text = "get_expertise_level_for".Localize(damageBonusLevelIndex + 1);

                // A level flagged with a bonus that raises neither stat leaves this line hidden.
                if (!attackBonus && !defenseBonus)
                {
                    _description1.gameObject.SetActive(false);
                }
            }
            else
            {
                _attackObject.SetActive(false);
                _defenseObject.SetActive(false);
            }

            _slotObject.SetActive(additionalSlotLevelIndex != -1);
            _description2.gameObject.SetActive(additionalSlotLevelIndex != -1);
            if (additionalSlotLevelIndex != -1)
            {
                _description2.text = "get_expertise_level_for".Localize(additionalSlotLevelIndex + 1);
            }

            // The general explanation is shown whenever a next level exists.
            _description3.gameObject.SetActive(true);
            _description3.text = "get_expertise_level_description".Localize();
        }
        else
        {
            // last expertise level reached
            _description1.text = "max_expertise_level_reached".Localize();
            _attackObject.SetActive(false);
            _defenseObject.SetActive(false);
            _description2.gameObject.SetActive(false);
            _description3.gameObject.SetActive(false);
            _slotObject.SetActive(false);
        }
    }
}
