/*
 * Filters heroes for a rare-hero slot. Owned heroes must pass the common rent checks and be rare.
 * Heroes given by definition id are disabled when the player already owns one of that definition
 * or when the definition's restriction is not satisfied. Advice texts and card parameters follow
 * the same order, so the reason shown matches the check that failed.
 */
using JetBrains.Annotations;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Disables heroes that are not rare, heroes that
    /// are already owned and heroes that
    /// don't match map restrictions
    /// </summary>
    public class RareHeroDisabler : HeroDisabler
    {
        private IDataCenter _dataCenter;
        private HeroDisabler _commonDisabler;

        public RareHeroDisabler(IDataCenter dataCenter) {
            _commonDisabler = new CommonHeroDisabler(dataCenter);
            _dataCenter = dataCenter;
        }

        public bool IsDisabled(int? heroId)
        {
            if (_commonDisabler.IsDisabled(heroId))
            {
                return true;
            }

            // A null id has already passed the common check and there is nothing to look up, so it
            // stays enabled.
            if (!heroId.HasValue)
            {
                return false;
            }

            var hero = _dataCenter.Data.self.heroes[heroId.Value];

            return !_dataCenter.Queries.Heroes.CheckRareHero(hero.defId, false);
        }

        public bool IsDisabled(string defId)
        {
            if (_commonDisabler.IsDisabled(defId))
            {
                return true;
            }
            // Owning any hero of this definition blocks picking it again.
            if (CheckHeroExistance(defId))
            {
                return true;
            }
            var def = _dataCenter.Defs.heroes[defId];

            var restrictions = def.restriction;
            // Definitions without a restriction are allowed.
            if (restrictions != null)
            {
                return !_dataCenter.RestrictionManager.IsRestrictionSatisfied(restrictions);
            }
            return false;
        }

        /// <summary>
        /// Scans every owned hero, so the cost grows with the roster. With no owned heroes it
        /// returns false.
        /// </summary>
        private bool CheckHeroExistance(string defId)
        {
            foreach (Hero hero in _dataCenter.Data.self.heroes.Values)
            {
                if (hero.defId == defId) return true;
            }
            return false;
        }

        public LocalizedString AdviseReasonLocaleKey(int heroId) {
            return _commonDisabler.AdviseReasonLocaleKey(heroId)
                ?? "rare_hero_needed".Localize();
        }

        public LocalizedString AdviseReasonLocaleKey(string defId)
        {
            var commonAdviceReasonKey =
                _commonDisabler.AdviseReasonLocaleKey(defId);
            if (commonAdviceReasonKey != null)
            {
                return commonAdviceReasonKey;
            }

            // Checks run in the same order as IsDisabled(string), so the advice names the rule
            // that failed.
            if (CheckHeroExistance(defId))
            {
                return "hero_already_exists".Localize();
            }

            var def = _dataCenter.Defs.heroes[defId];
            var restrictions = def.restriction;
            // Stays -1 when the definition has no restriction, so the hint shows 0. Otherwise the
            // hint shows the value set by HasHeadquartersRestriction plus one, so 2 becomes 3.
            var hqSlot = -1;
            if(restrictions != null)
                restrictions.HasHeadquartersRestriction(out hqSlot);

            return "map_slot_unavailable_hint".Localize(hqSlot + 1);
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId)
        {
            var commonParams = _commonDisabler.GetDisabledHeroCardParams(heroId);
            return commonParams
                ?? DisabledHeroCardParams.CreateCommonParams(
                    "rare_hero_needed".Localize());
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(string defId)
        {
            // For definition ids the common disabler returns null, so the card reuses the advice
            // text above.
            var commonParams = _commonDisabler.GetDisabledHeroCardParams(defId);
            return commonParams
                ?? DisabledHeroCardParams.CreateCommonParams(AdviseReasonLocaleKey(defId));
        }
    }
}
