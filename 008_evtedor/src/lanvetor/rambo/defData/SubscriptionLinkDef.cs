/*
 * Pairs a subscription id string with an integer tier level, both read from a raw object and
 * exposed through read-only properties.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SubscriptionLinkDef {
		public  SubscriptionLinkDef(object value) {
			{
				this._subscriptionId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "subscriptionId", 2006253656, true));
				// The tier level is truncated, so a raw 1.9 is stored as 1.
				this._tierLevel = ((int) (haxe.lang.Runtime.getField_f(value, "tierLevel", 223077634, true)) );
			}
		}
		
		
		protected string _subscriptionId;
		public string subscriptionId {
			get {
				return this._get_subscriptionId();
			}
		}
		
		
		protected int _tierLevel;
		public int tierLevel {
			get {
				return this._get_tierLevel();
			}
		}
		
		
		protected string _get_subscriptionId() {
			return this._subscriptionId;
		}
		
		
		protected int _get_tierLevel() {
			return this._tierLevel;
		}
	}
}
