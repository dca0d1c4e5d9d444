/*
 * Who owns a global map cell: an NPC or a player.
 */
namespace Rambo.GlobalMap
{
    public enum CellOwner
    {
        Npc,
        Player
    }
}
