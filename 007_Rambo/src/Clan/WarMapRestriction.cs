/*
 * Narrows a role's carrier-editing rights during a clan war. Each check needs both the wrapped
 * restriction's permission and the war condition below.
 */
using Rambo.Extension;
using Rambo.Utils;
using lanvetor.rambo.clanData;

namespace Rambo.Clan
{
    public class WarMapRestriction : IMapEditableRestriction
    {
        private readonly IMapEditableRestriction _role;
        private readonly ClanWarData _war;

        public WarMapRestriction(IMapEditableRestriction role, ClanWarData war)
        {
            _role = role;
            _war = war;
        }

        public bool CanEditCarrierItems()
        {
            return _role.CanEditCarrierItems() && NoWarOrFirstPeriod();
        }

        public bool CanMoveCarrierHeroes(bool isOwnHero)
        {
            return _role.CanMoveCarrierHeroes(isOwnHero) && NoWarOrFirstPeriod();
        }

        public bool CanRemoveCarrierHeroes(bool isOwnHero)
        {
            return _role.CanRemoveCarrierHeroes(isOwnHero) && NoWarOrFirstPeriod();
        }

        private bool NoWarOrFirstPeriod()
        {
            // Editing is open when there is no war, during the war's first period, or once the
            // clan's own carrier is destroyed.
            return _war == null || _war.IsFirstPeriod() || _war.ownCarrierDestroyed == true;
        }
    }
}
