/*
 * State of a global map cell: open, unavailable, locked or selected.
 */
namespace Rambo.GlobalMap
{
    public enum CellState
    {
        Open,
        Unavailable,
        Locked,
        Selected
    }
}
