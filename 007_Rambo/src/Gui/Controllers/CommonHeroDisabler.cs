/*
 * Decides whether an owned hero is blocked by its rent state and gets that hero's card parameters
 * from the heroes model. The other disablers create it and ask it first. Heroes given by
 * definition id are never disabled here, and neither overload of the advice method returns text.
 */
using JetBrains.Annotations;
using Elravan.Locale;
using lanvetor.rambo.gameData;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    public class CommonHeroDisabler : HeroDisabler
    {
        private IDataCenter dataCenter;

        public CommonHeroDisabler(IDataCenter dataCenter)
        {
            this.dataCenter = dataCenter;
        }

        /// <summary>
        /// When the heroes model finds no owned hero for the id, the hero counts as enabled.
        /// </summary>
        public bool IsDisabled(int? heroId)
        {
            var ownHero = dataCenter.HeroesModel.GetOwnHero(heroId);
            if (ownHero == null) return false;

            return IsHeroDisabledByRent(ownHero);
        }

        /// <summary>
        /// Only rentable heroes can be blocked. Such a hero is blocked when rent is not available
        /// or an unlock time is still set, so a rentable hero with rent available and no pending
        /// unlock stays enabled.
        /// </summary>
        private bool IsHeroDisabledByRent(HeroModel ownHero)
        {
            return ownHero.RentData.IsRentable && (!ownHero.RentData.IsRentAvailable || ownHero.RentData.RemainingUnlockTime != null);
        }

        public bool IsDisabled(string defId)
        {
            return false;
        }

        public LocalizedString AdviseReasonLocaleKey(int heroId)
        {
            return null;
        }

        public LocalizedString AdviseReasonLocaleKey(string defId)
        {
            return null;
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId)
        {
            return dataCenter.HeroesModel.HeroDisablers.RentableDisabler(heroId);
        }

        public DisabledHeroCardParams? GetDisabledHeroCardParams(string defId)
        {
            return null;
        }
    }
}
