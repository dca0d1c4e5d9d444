/*
 * Market entry for a buff, carrying its BuffDef beside the DefId.
 */
using lanvetor.rambo.defData;

namespace Rambo.Gui.Data
{
    public class MarketBuffData : MarketElementData
    {
        public readonly BuffDef Buff;

        public MarketBuffData(string defId, BuffDef buff) : base(defId, null, -1)
        {
            Buff = buff;
        }

        public override bool Equals(string data)
        {
            if (data == null) return false;
            // A match is any occurrence of data inside DefId, with case mattering. A null argument
            // never matches.
            return DefId.IndexOf(data) != -1;
        }
    }
}
