/*
 * Decides whether carrier items may be edited, and whether carrier heroes may be moved or removed,
 * depending on ownership.
 */
namespace Rambo.Clan
{
    public interface IMapEditableRestriction
    {
        bool CanEditCarrierItems();
        bool CanMoveCarrierHeroes(bool isOwnHero);
        bool CanRemoveCarrierHeroes(bool isOwnHero);
    }
}
