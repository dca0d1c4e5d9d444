/*
 * Turns per-hero bonuses for a skill into totals and display strings. A collection takes
 * (heroDefId, value) pairs, keeps them sorted by value from high to low and treats each entry's
 * bonus as Value times Multiplier. Totals and texts scale that bonus by a base value. Subclasses
 * swap the per-entry rule: round up with a minimum of 1, or take the absolute value.
 * HeroSkillIncreaseData builds a tooltip from defence, ability and perk bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Data
{
    public class HeroSkillBonus
    {
        public string HeroDefId { get; private set; }
        public float Value { get; private set; }
        /// <summary>
        /// Starts at 1; a value below 1 counts as a penalty and adds a postfix in GetStringified.
        /// </summary>
        private float _multiplier = 1.0f;

        public float Multiplier
        {
            get { return _multiplier; }
            set { _multiplier = value; }
        }

        public HeroSkillBonus(string heroDefId, float value)
        {
            HeroDefId = heroDefId;
            Value = value;
        }
    }

    public class HeroSkillBonusCollection
    {
        private readonly List<HeroSkillBonus> _collection = new List<HeroSkillBonus>();
        private readonly Func<float, string> _formatter;
        private float _baseValue;

        public HeroSkillBonusCollection(float baseValue, Func<float, string> formatter)
        {
            _baseValue = baseValue;
            _formatter = formatter;
        }

        /// <summary>
        /// Appends the entries and then re-sorts the whole list. The re-sort resets every
        /// Multiplier to 1, so set multipliers after the last Add.
        /// </summary>
        public void Add(IEnumerable<Pair<string, float>> values)
        {
            foreach(var value in values)
                _collection.Add(new HeroSkillBonus(value.Key, value.Value));

            SortCollection();
        }

        /// <summary>
        /// Gives one (heroDefId, text) pair per entry. For example, with base 10, Value 0.5 and
        /// Multiplier 0.8, the text is formatter(4) followed by the penalty postfix, localized with
        /// SmartRound(80).
        /// </summary>
        public List<Pair<string, string>> GetStringified()
        {
            return _collection.Select(skillBonus =>
            {
                var penaltyText = string.Empty;

                if (skillBonus.Multiplier < 1.0f)
                    penaltyText = string.Format((string)"skill_penalty_postfix".Localize(
                        Formatter.SmartRound(skillBonus.Multiplier * 100)), new object[0]);

                return new Pair<string, string>(skillBonus.HeroDefId, 
                    _formatter(_baseValue * GetMultipliedBonus(skillBonus)) + penaltyText);
            }).ToList();
        }

        /// <summary>
        /// Adds up the per-entry bonuses and returns 0 for an empty collection. For example, values
        /// 0.3 and 0.2 at Multiplier 1 give 0.5.
        /// </summary>
        public float GetTotalBonusMultiplier()
        {
            var totalBonus = 0.0f;
            _collection.ForEach(skillBonus =>
            {
                totalBonus += GetMultipliedBonus(skillBonus);
            });

            return totalBonus;
        }

        public float GetTotalBonusValue()
        {
            // With base 10 and a total of 0.5, the result is 5.
            return (_baseValue*GetTotalBonusMultiplier());
        }

        private void SortCollection()
        {
            // The negated comparison sorts in descending order of Value.
            _collection.Sort((i1, i2) => -i1.Value.CompareTo(i2.Value));
            for (var i = 0; i < _collection.Count; i++)
                _collection[i].Multiplier = 1.0f;
        }
        
        /// <summary>
        /// The per-entry rule used by both the totals and the strings, and the point that
        /// subclasses override.
        /// </summary>
        protected virtual float GetMultipliedBonus(HeroSkillBonus skillBonus)
        {
            return skillBonus.Value * skillBonus.Multiplier;
        }
    }

    public class HeroSkillDiscreteBonusCollection : HeroSkillBonusCollection
    {
        public HeroSkillDiscreteBonusCollection(float baseValue, Func<float, string> formatter) : base(baseValue,
            formatter)
        {
        }

        /// <summary>
        /// Rounds the bonus up and never returns less than 1. Value 2.2 gives 3, and Value 0 or a
        /// negative value gives 1.
        /// </summary>
        protected override float GetMultipliedBonus(HeroSkillBonus skillBonus)
        {
            return Math.Max(1, Mathf.CeilToInt(skillBonus.Value * skillBonus.Multiplier));
        }
    }

    public class HeroSkillDescreaseBonusCollection : HeroSkillBonusCollection
    {
        public HeroSkillDescreaseBonusCollection(float baseValue, Func<float, string> formatter) : base(baseValue,
            formatter)
        {
        }

        /// <summary>
        /// Counts negative bonuses as positive, so -0.2 adds 0.2. The sort still uses the signed
        /// Value, so the most negative entries come last.
        /// </summary>
        protected override float GetMultipliedBonus(HeroSkillBonus skillBonus)
        {
            return Mathf.Abs(skillBonus.Value * skillBonus.Multiplier);
        }
    }

    public class HeroSkillIncreaseData : InfoDetailsIncreaseData
    {
        private readonly string _defenceBonus;
        private readonly string _abilitesBonus;
        private readonly List<Pair<string, float>> _perkBonuses;

        public HeroSkillIncreaseData(string value, float defenceBonus, float abilitiesBonus,
            List<Pair<string, float>> perkBonuses)
            : base(value, 26319)
        {
            // Positive bonuses are rounded to text once here; zero or negative ones become null
            // and are left out of the hint.
            _defenceBonus = defenceBonus > 0f ? Formatter.SmartRound(defenceBonus) : null;
            _abilitesBonus = abilitiesBonus > 0f ? Formatter.SmartRound(abilitiesBonus) : null;
            _perkBonuses = perkBonuses;
        }

        /// <summary>
        /// Joins the defence, ability and perk sections, adding a blank line only when another
        /// section follows. Each perk uses the key "&lt;lowercased key&gt;_bonus_tooltip" with its
        /// rounded value, one perk per line.
        /// </summary>
        public override Elravan.Locale.LocalizedString Hint
        {
            get
            {
                string hint = string.Empty;

                if (!string.IsNullOrEmpty(_defenceBonus))
                {
                    hint = hint + (string)"defender_health_bonus_tooltip".Localize() + ": +" + _defenceBonus;
                    if (HasPerkBonus() || _abilitesBonus != null)
                    {
                        hint += "\n\n";
                    }
                }

                if (!string.IsNullOrEmpty(_abilitesBonus))
                {
                    hint = hint + (string)"ability_bonus_tooltip".Localize() + ": +" + _abilitesBonus;
                    if (HasPerkBonus())
                    {
                        hint += "\n\n";
                    }
                }

                if (HasPerkBonus())
                {
                    var lines = new List<string>();
                    lines.AddRange(_perkBonuses.Select(stat => (stat.Key.ToLower() + "_bonus_tooltip").Localize(Formatter.SmartRound(stat.Value)).ToString()));
                    hint += string.Join("\n", lines.ToArray());
                }

                // Returns null instead of an empty string when no section applies.
                return string.IsNullOrEmpty(hint) ? null : hint.AsLocalized();
            }
        }

        private bool HasPerkBonus()
        {
            // A null list and an empty list both count as no perk bonus.
            return _perkBonuses != null && _perkBonuses.Count > 0;
        }
    }
}
