/*
 * Wraps one optional PaymentClause read from the payment field; when that field is absent, payment
 * returns null.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class PaymentBasedMatchmaking {
		protected lanvetor.rambo.defData.PaymentClause _payment;
		
		
		public PaymentBasedMatchmaking(object value ) {
			if (global::haxe.root.Reflect.hasField(value, "payment")) {
				this._payment = new lanvetor.rambo.defData.PaymentClause(global::haxe.lang.Runtime.getField(value, "payment", 1842834182, true));
			}
			
		}
		
		
		public lanvetor.rambo.defData.PaymentClause payment {
			get { return this._get_payment(); }
		}
		
		
		protected lanvetor.rambo.defData.PaymentClause _get_payment() {
			return this._payment;
		}
		
		
	}
}
