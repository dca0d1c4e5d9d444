/*
 * Adds fuse rules on top of the rent checks of a CommonHeroDisabler, which it creates and always
 * asks first. An owned hero is disabled when it has reached the last entry in the fuse definitions
 * or its level is too low for the next fuse. The card parameters repeat these checks to pick a
 * matching message. Heroes given by definition id are judged only by the common disabler.
 */
using JetBrains.Annotations;
using Elravan.Locale;
using lanvetor.rambo.gameData;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Disables heroes that can't go through fuse operation
    /// </summary>
    public class FuseTabHeroDisabler : HeroDisabler
    {
        private ISharedLogic _logic;
        private HeroDisabler _commonDisabler;

        public FuseTabHeroDisabler(IDataCenter dataCenter, ISharedLogic logic)
        {
            _commonDisabler = new CommonHeroDisabler(dataCenter);
            _logic = logic;
        }

        public bool IsDisabled(int? heroId)
        {
            if (_commonDisabler.IsDisabled(heroId))
            {
                return true;
            }

            // A null id has already passed the common check and there is no hero to look up, so it
            // stays enabled.
            if (!heroId.HasValue)
            {
                return false;
            }

            var hero = _logic.Data.self.heroes[heroId.Value];

            // The counter check runs first, so the restriction check only indexes heroFuses when a
            // next entry exists.
            return IsDisabledByFuseCounter(hero)
                || IsDisabledByFuseRestriction(hero);
        }

        /// <summary>
        /// With five fuse definitions, a counter of 4 or more means no further fuse remains.
        /// </summary>
        private bool IsDisabledByFuseCounter(Hero hero)
        {
            return hero.fusionCounter >= _logic.Defs.heroFuses.Length - 1;
        }
        
        /// <summary>
        /// The hero may be one level below the required one: if the next fuse needs level 10, level
        /// 9 passes and level 8 is disabled.
        /// </summary>
        private bool IsDisabledByFuseRestriction(Hero hero)
        {
            var fuseDef = _logic.Defs.heroFuses[hero.fusionCounter + 1];
            return fuseDef.restriction.heroLevel.level - 1 > hero.level;
        }
        
        public bool IsDisabled(string defId)
        {
            return _commonDisabler.IsDisabled(defId);
        }
        
        /// <summary>
        /// The common disabler returns no advice, so callers get the max-fuse text, even for heroes
        /// held back by level.
        /// </summary>
        public LocalizedString AdviseReasonLocaleKey(int heroId)
        {
            return _commonDisabler.AdviseReasonLocaleKey(heroId)
                ?? "max_fuse_reached_description".Localize();
        }

        public LocalizedString AdviseReasonLocaleKey(string defId)
        {
            return _commonDisabler.AdviseReasonLocaleKey(defId)
                ?? "max_fuse_reached_description".Localize();
        }

        /// <summary>
        /// Messages are chosen in this order: any rent parameters from the common disabler, then
        /// max level together with max fuse, then max fuse alone, then a level too low for the next
        /// fuse (with the required level filled in), and finally the max-fuse text.
        /// </summary>
        public DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId)
        {
            var commonParams = _commonDisabler.GetDisabledHeroCardParams(heroId);
            if (commonParams != null)
            {
                return commonParams;
            }

            var heroMaxLevelResult = _logic.Queries.GetMaxHeroLevel(heroId);
            var hero = _logic.Data.self.heroes[heroId];
            
            bool isFuseMax = _logic.Data.self.heroes[heroId].fusionCounter >= _logic.Defs.heroFuses.Length - 1;

            // When the query also reports the hero at max level, one message covers both limits.
            if (heroMaxLevelResult.maxLevel && isFuseMax)
            {
                return DisabledHeroCardParams
                    .CreateCommonParams("boost_hero_dialog_boost_max_level_and_rank".Localize());
            }

            if (isFuseMax)
            {
                return DisabledHeroCardParams
                    .CreateCommonParams("boost_hero_dialog_boost_max_fuse_reached".Localize());
            }

            var fuseDef = _logic.Defs.heroFuses[hero.fusionCounter + 1];
            if (fuseDef.restriction.heroLevel.level - 1 > hero.level)
            {
                return DisabledHeroCardParams.CreateCommonParams(
                    "hero_boost_dialog_low_level_for_fuse".Localize(
                    fuseDef.restriction.heroLevel.level));
            }
            return DisabledHeroCardParams.CreateCommonParams(
                "boost_hero_dialog_boost_max_fuse_reached".Localize());
        }

        /// <summary>
        /// The common disabler returns null for definition ids, so this returns parameters with an
        /// empty text.
        /// </summary>
        public DisabledHeroCardParams? GetDisabledHeroCardParams(string defId)
        {
            var commonParams = _commonDisabler.GetDisabledHeroCardParams(defId);
            return commonParams ?? DisabledHeroCardParams.CreateCommonParams(LocalizedString.Empty);
        }
    }
}
