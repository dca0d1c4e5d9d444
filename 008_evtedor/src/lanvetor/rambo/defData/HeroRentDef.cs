/*
 * Overrides the tier builder of ActivatedFeatureDef so each raw tier becomes a HeroRentTierDef.
 */
namespace lanvetor.rambo.defData {
	public class HeroRentDef : lanvetor.rambo.defData.ActivatedFeatureDef {
		public HeroRentDef(global::System.Object value) : base(value) {
		}
		protected override lanvetor.rambo.defData.ActivatedFeatureTierDef[] _init_tiers(object value) {
			global::haxe.root.Array tiersSource = (global::haxe.root.Array)value;
			int tiersCount = tiersSource.length;
			// Allocated as HeroRentTierDef[] but returned as the base array type, so storing any
			// other tier type into it later throws ArrayTypeMismatchException.
			lanvetor.rambo.defData.HeroRentTierDef[] tiersResult = new lanvetor.rambo.defData.HeroRentTierDef[tiersCount];
			while(tiersCount-- > 0) {
				tiersResult[tiersCount] = (lanvetor.rambo.defData.HeroRentTierDef) new lanvetor.rambo.defData.HeroRentTierDef(tiersSource.__get(tiersCount));
			}
			return tiersResult;
		}
	}
}
