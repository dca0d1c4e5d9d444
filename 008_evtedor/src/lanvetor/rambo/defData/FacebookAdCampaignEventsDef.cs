/*
 * Groups two optional parameter sets for ad campaign events, read from achievedLevelParameters and
 * spendRealParameters. Each is built only when its field exists in the input and is null
 * otherwise, so callers must check both for null before use. Both are fixed at construction, since
 * nothing here replaces them later.
 */
namespace lanvetor.rambo.defData {
	public class FacebookAdCampaignEventsDef {
		protected AchievedLevelEventParameters _achievedLevelParameters;
		protected SpendRealEventPrameters _spendRealParameters;
		public FacebookAdCampaignEventsDef(object value) {
			if (haxe.root.Reflect.hasField(value, "achievedLevelParameters")) {
				this._achievedLevelParameters = new AchievedLevelEventParameters(haxe.lang.Runtime.getField(value, "achievedLevelParameters", 1644391835, true));
			}
			if (haxe.root.Reflect.hasField(value, "spendRealParameters")) {
				this._spendRealParameters = new SpendRealEventPrameters(haxe.lang.Runtime.getField(value, "spendRealParameters", 868895654, true));
			}
		}
		public SpendRealEventPrameters spendRealParameters {
			get {
				return this._get_spendRealParameters();
			}
		}
		public AchievedLevelEventParameters achievedLevelParameters {
			get {
				return this._get_achievedLevelParameters();
			}
		}
		protected AchievedLevelEventParameters _get_achievedLevelParameters() {
			return this._achievedLevelParameters;
		}
		protected SpendRealEventPrameters _get_spendRealParameters() {
			return this._spendRealParameters;
		}
	}
}
