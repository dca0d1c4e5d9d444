/*
 * Immutable holder for a reward def id with a minimum and maximum value, all set once in the
 * constructor.
 */
namespace Rambo.GlobalMap.HeroPartsCell
{
    public class HeroPartsCellAvailableRewardData
    {
        public readonly string DefId;
        public readonly int MinValue, MaxValue;

        public HeroPartsCellAvailableRewardData(string defId, int minValue, int maxValue)
        {
            DefId = defId;
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }
}
