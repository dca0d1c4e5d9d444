/*
 * Plain holder of a consumable's DefId, IconId, AvailableCount and RequairedCount.
 */
namespace Rambo.Gui.Data
{
    public class ConsumableEntry
    {
        public string DefId;
        public string IconId;
        public int AvailableCount;
        public int RequairedCount;
    }
}
