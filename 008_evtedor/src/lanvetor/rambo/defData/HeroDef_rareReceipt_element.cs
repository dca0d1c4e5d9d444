/*
 * Holds one rareReceipt entry: a required defId string and a required fusionCounter number
 * truncated to int, so 3.6 becomes 3. HeroDef builds one of these per array element, and neither
 * value changes afterwards.
 */
namespace lanvetor.rambo.defData {
	public class HeroDef_rareReceipt_element {
		protected string _defId;
		protected int _fusionCounter;
		public HeroDef_rareReceipt_element(global::System.Object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._fusionCounter = (int) global::haxe.lang.Runtime.getField_f(value, "fusionCounter", 245947224, true);
		}
		public int fusionCounter {
			get {
				return  this._get_fusionCounter();
			}
		}
		public string defId {
			get {
				return  this._get_defId();
			}
		}
		protected string _get_defId() {
			return  this._defId;
		}
		protected int _get_fusionCounter() {
			return  this._fusionCounter;
		}
	}
}
