/*
 * Pairs reward-specific data of any reference type with a tier level that may be null.
 */
namespace Rambo.Gui.Data
{
    public class RewardData<TSpecificData>
    where TSpecificData : class
    {
        public RewardData(TSpecificData specificData, int? requiredTierLevel)
        {
            SpecificData = specificData;
            RequiredTierLevel = requiredTierLevel;
        }
        
        public TSpecificData SpecificData { get; private set; }
        public int? RequiredTierLevel { get; private set; }
    }
}
