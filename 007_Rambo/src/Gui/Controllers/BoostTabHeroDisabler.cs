/*
 * Decides whether a hero can be boosted. The common disabler is checked first, and a hero id is
 * then disabled once its level reaches the maximum level reported by the queries. Reason texts and
 * card params come from the common disabler when it has one. Otherwise the text is picked from the
 * hero's fusion counter measured against the last heroFuses index, and from the max-level flag.
 * Checks by definition id fall back to empty text.
 */
namespace Rambo.Gui.Controllers {
    using Elements;
    using Elravan.Locale;
    using Services.ModelServices;
    using SharedLogic;

    public class BoostTabHeroDisabler : HeroDisabler {

        private ISharedLogic _logic;
        private HeroDisabler _commonDisabler;

        public BoostTabHeroDisabler(IDataCenter dataCenter, ISharedLogic logic) {
            _commonDisabler = new CommonHeroDisabler(dataCenter);
            _logic = logic;
        }

        public bool IsDisabled(int? heroId) {
            if(_commonDisabler.IsDisabled(heroId))
                return true;

            // Unlike the bonus-set disabler, a null id that passes the common check is treated as
            // enabled.
            if(!heroId.HasValue)
                return false;

            var heroModel = _logic.Data.self.heroes[heroId.Value];
            var maxLevel = _logic.Queries.GetMaxHeroLevel(heroId.Value);
            return heroModel.level >= maxLevel.level;
        }

        public bool IsDisabled(string defId) {
            return _commonDisabler.IsDisabled(defId);
        }

        public LocalizedString AdviseReasonLocaleKey(int heroId) {
            var commonReason = _commonDisabler.AdviseReasonLocaleKey(heroId);
            if(commonReason != null)
                return commonReason;

            var heroModel = _logic.Data.self.heroes[heroId];
            // The counter equals the last fuse index when every fuse is used. For example, with 5
            // heroFuses entries a counter of 4 selects the max-fuse text, and any other value
            // gives the max-level text.
            if(heroModel.fusionCounter == _logic.Defs.heroFuses.Length - 1)
                return "max_fuse_reached_description".Localize();
            return "boost_hero_dialog_boost_max_level_reached".Localize();
        }

        public LocalizedString AdviseReasonLocaleKey(string defId) {
            return _commonDisabler.AdviseReasonLocaleKey(defId) ?? LocalizedString.Empty;
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId) {
            var commonReason = _commonDisabler.GetDisabledHeroCardParams(heroId);
            if(commonReason != null)
                return commonReason;

            var maxLevel = _logic.Queries.GetMaxHeroLevel(heroId);
            // The rank counts as maxed at or above the last heroFuses index.
            var maxRank = _logic.Data.self.heroes[heroId].fusionCounter >= _logic.Defs.heroFuses.Length - 1;
            if(maxLevel.maxLevel && maxRank) {
                return DisabledHeroCardParams.CreateCommonParams("boost_hero_dialog_boost_max_level_and_rank".Localize());
            }

            // When both maxima hold, the combined text was already returned above. The max-level
            // flag alone gives the max-level text. Every other case, including a maxed rank below
            // the level cap, gives the rarity text.
            var locale = maxLevel.maxLevel ? "boost_hero_dialog_boost_max_level_reached" : "boost_hero_dialog_boost_max_level_reached_rarity";
            return DisabledHeroCardParams.CreateCommonParams(locale.Localize());
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(string defId) {
            return _commonDisabler.GetDisabledHeroCardParams(defId) ?? DisabledHeroCardParams.CreateCommonParams(LocalizedString.Empty);
        }
    }
}
