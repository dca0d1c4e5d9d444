/*
 * Increase data for skills whose hint is built from perk and hero bonuses. Each positive perk
 * bonus becomes one localized line. Hero bonuses follow under a localized header, one "name:
 * value" line each, and a blank line separates the two blocks when perk bonuses exist. Both
 * constructors pass the value and the same constant to the base, and log a warning when they
 * receive no bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Utils;

namespace Rambo.Gui.Data
{
    public class SkillIncreaseData : InfoDetailsIncreaseData
    {
        private readonly List<Pair<string, float>> _perkBonuses;
        private readonly List<Pair<string, string>> _heroBonuses;
        /// <summary>
        /// This is the default formatter for perk values; the second constructor replaces it with
        /// its own argument.
        /// </summary>
        Func<float, string> _formatter = Formatter.SmartRound;

        public SkillIncreaseData(string value, 
                List<Pair<string, float>> perkBonuses,
                List<Pair<string, string>> heroBonuses)
            : base(value, 0x698200)
        {
            // When no bonuses are given, the constructor only logs a warning and continues. Hint
            // then has nothing to write and returns null.
            if ((heroBonuses == null ||
                 !heroBonuses.Any()) &&
                (perkBonuses == null ||
                 !perkBonuses.Any()))
            {
                Tracer.LogWarning("IncreaseType.Skill не должы инициализироваться нулевыми значениями", TagType.Gui);
            }
            _perkBonuses = perkBonuses;
            _heroBonuses = heroBonuses;
        }
        
        public SkillIncreaseData(string value,
            List<Pair<string, float>> perkBonuses,
            HeroSkillBonusCollection heroBonuses,
            Func<float,string> formatter)
            : base(value, 0x698200)
        {
            // Here an empty hero collection still counts as given; only null triggers the warning.
            if (heroBonuses == null &&
                (perkBonuses == null ||
                 !perkBonuses.Any()))
            {
                Tracer.LogWarning("IncreaseType.Skill не должы инициализироваться нулевыми значениями", TagType.Gui);
            }
            _perkBonuses = perkBonuses;
            // Hero bonuses are converted to strings once, at construction.
            _heroBonuses = heroBonuses == null? null: heroBonuses.GetStringified();
            _formatter = formatter;
        }
        
        public override LocalizedString Hint
        {
            get
            {
                var result = string.Empty;

                if (_perkBonuses != null && _perkBonuses.Count > 0)
                {
                    var perkHints = new List<string>();
                    perkHints.AddRange(
                        _perkBonuses
                            .Where(stat => stat.Value > 0)
                            .Select(stat => (stat.Key.ToLower() + "_bonus_tooltip").Localize(_formatter(stat.Value)).ToString())
                    );
                    result = result + string.Join("\n", perkHints.ToArray());
                }

                if (_heroBonuses != null && _heroBonuses.Count > 0)
                {
                    var heroHints = new List<string> { (string) "hero_skill_bonuses_tooltip".Localize() };
                    heroHints.AddRange(
                        _heroBonuses
                            .Select(stat => string.Format("{0}: {1}", stat.Key.Localize(), (stat.Value[0] != '-' ? "+" : string.Empty) + stat.Value))
                    );
                    
                    // This depends on the perk list being non-empty, so the blank line is written
                    // even when every perk value was filtered out above.
                    if ((_perkBonuses != null) && (_perkBonuses.Count > 0))
                    {
                        result = result + "\n\n";
                    }
                    result += string.Join("\n", heroHints.ToArray());
                }

                // Returns null rather than an empty string when no line was written.
                return !string.IsNullOrEmpty(result)
                    ? result.AsLocalized()
                    : null;
            }
        }
    }
}
