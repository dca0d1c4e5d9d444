/*
 * Blocks owned heroes whose fuse count gives them no skill slots. It first applies the rent checks
 * of an inner CommonHeroDisabler, which is always asked first. Heroes given by definition id are
 * judged only by that common disabler. Every advice text and card parameter falls back to the
 * too-low-fuse message.
 */
using JetBrains.Annotations;
using Elravan.Locale;
using lanvetor.rambo.gameData;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// Disables heroes that can't boost or unboost their skills
    /// </summary>
    public class SkillsTabHeroDisabler : HeroDisabler
    {
        private ISharedLogic _logic;
        private HeroDisabler _commonDisabler;

        public SkillsTabHeroDisabler(IDataCenter dataCenter, ISharedLogic logic)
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
            // The slot count depends only on the fusion counter, so a hero with no slots at its
            // fuse stage has no skills to boost or unboost.
            var fuseSlootsCount = _logic.Queries.GetHeroSlotsCount(hero.fusionCounter);
            return fuseSlootsCount == 0;
        }

        public bool IsDisabled(string defId)
        {
            return _commonDisabler.IsDisabled(defId);
        }

        /// <summary>
        /// Common advice is null for every id, so the too-low-fuse text is always returned.
        /// </summary>
        public LocalizedString AdviseReasonLocaleKey(int heroId)
        {
            return _commonDisabler.AdviseReasonLocaleKey(heroId)
                ?? "boost_hero_dialog_too_low_fuse".Localize();
        }

        public LocalizedString AdviseReasonLocaleKey(string defId)
        {
            return _commonDisabler.AdviseReasonLocaleKey(defId)
                ?? "boost_hero_dialog_too_low_fuse".Localize();
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId)
        {
            var commonParams = _commonDisabler.GetDisabledHeroCardParams(heroId);
            return commonParams
                ?? DisabledHeroCardParams.CreateCommonParams(
                    "boost_hero_dialog_too_low_fuse".Localize());
        }

        /// <summary>
        /// Definition ids are never disabled here, but if asked, the card still carries the
        /// too-low-fuse text.
        /// </summary>
        public DisabledHeroCardParams? GetDisabledHeroCardParams(string defId)
        {
            var commonParams = _commonDisabler.GetDisabledHeroCardParams(defId);
            return commonParams
                ?? DisabledHeroCardParams.CreateCommonParams(
                            "boost_hero_dialog_too_low_fuse".Localize());
        }
    }

}
