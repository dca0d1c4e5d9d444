/*
 * Answers whether a subscription order is already recorded in stored data. It keeps the same
 * storage, definitions and modules as the PaymentsModule that builds it, including a reference
 * back to that module. isSubscriptionRegistered scans self.registeredSubscriptionPayments in
 * DataStorage for an entry whose orderId matches. The rest exposes the fields and that method to
 * the Haxe runtime by name.
 */
namespace evtedor.modules.payments {
	public class PaymentsRegistrator : global::haxe.lang.HxObject {
		
		public PaymentsRegistrator(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public PaymentsRegistrator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.core.TransactionManager statReporter, global::evtedor.modules.PlayerModule player, global::evtedor.modules.payments.PaymentsModule payments, global::evtedor.core.TransactionManager services, global::evtedor.modules.OffersModule offers, global::evtedor.modules.SubscriptionsModule subscriptions) {
			global::evtedor.modules.payments.PaymentsRegistrator.__hx_ctor_rambo_modules_payments_PaymentsRegistrator(this, storage, defs, statReporter, player, payments, services, offers, subscriptions);
		}
		
		
		/// <summary>
		/// Only stores the arguments and reads nothing from storage. The lookup therefore works on
		/// storage as it is at call time.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_payments_PaymentsRegistrator(global::evtedor.modules.payments.PaymentsRegistrator __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.core.TransactionManager statReporter, global::evtedor.modules.PlayerModule player, global::evtedor.modules.payments.PaymentsModule payments, global::evtedor.core.TransactionManager services, global::evtedor.modules.OffersModule offers, global::evtedor.modules.SubscriptionsModule subscriptions) {
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.statReporter = statReporter;
			__hx_this.player = player;
			__hx_this.payments = payments;
			__hx_this.services = services;
			__hx_this.offers = offers;
			__hx_this.subscriptions = subscriptions;
		}
		
		
		/// <summary>
		/// Returns false when storage has no self object or no registeredSubscriptionPayments
		/// inside it.
		/// </summary>
		public virtual bool isSubscriptionRegistered(string orderId) {
			object tmp = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object tmp1 = ( (tmp == null) ? (((object) (null))) : (global::haxe.lang.Runtime.getField(tmp, "registeredSubscriptionPayments", 708538764, true)) );
			if ((tmp1 == null)) {
				return false;
			}
			else {
				object tmp2 = tmp1;
				// The lookup does not rely on the entry keys. Each entry's orderId field is
				// compared in turn, so the cost grows with the number of recorded entries.
				global::haxe.root.Array<object> @in = global::haxe.root.Reflect.fields(tmp2);
				int i = 0;
				while (( i < @in.length )) {
					// The index advances inside the lookup expression, which moves the loop
					// forward. Example: with entries a holding orderId "X" and b holding "Y",
					// asking for "Y" fails on a and returns true on b. Asking for "Z" checks both
					// and falls through to false.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(tmp2, global::haxe.lang.Runtime.toString(@in.__get(i++))), "orderId", 1940451337, true)) == orderId )) {
						return true;
					}
				}
				return false;
			}
		}
		
		
		/// <summary>
		/// Runtime field writes by hash for the eight fields. Other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 182336182:
				{
					this.subscriptions = ((global::evtedor.modules.SubscriptionsModule) (@value) );
					return @value;
				}
				
				
				case 1614086999:
				{
					this.offers = ((global::evtedor.modules.OffersModule) (@value) );
					return @value;
				}
				
				
				case 1699451550:
				{
					this.services = ((global::evtedor.core.TransactionManager) (@value) );
					return @value;
				}
				
				
				case 782645933:
				{
					this.payments = ((global::evtedor.modules.payments.PaymentsModule) (@value) );
					return @value;
				}
				
				
				case 934865761:
				{
					this.player = ((global::evtedor.modules.PlayerModule) (@value) );
					return @value;
				}
				
				
				case 380091925:
				{
					this.statReporter = ((global::evtedor.core.TransactionManager) (@value) );
					return @value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (@value) );
					return @value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Runtime field reads return the fields. One extra hash returns isSubscriptionRegistered
		/// as a Closure bound to this instance.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 182336182:
				{
					return this.subscriptions;
				}
				
				
				case 1614086999:
				{
					return this.offers;
				}
				
				
				case 1699451550:
				{
					return this.services;
				}
				
				
				case 782645933:
				{
					return this.payments;
				}
				
				
				case 934865761:
				{
					return this.player;
				}
				
				
				case 380091925:
				{
					return this.statReporter;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 2035832457:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isSubscriptionRegistered", 2035832457)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// A by-name call converts its single argument to string before the lookup.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 2035832457:
				{
					return this.isSubscriptionRegistered(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		/// <summary>
		/// Lists this class's field names ahead of the base class's.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("subscriptions");
			baseArr.push("offers");
			baseArr.push("services");
			baseArr.push("payments");
			baseArr.push("player");
			baseArr.push("statReporter");
			baseArr.push("defs");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Read on every isSubscriptionRegistered call, so writes made after construction are seen.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.core.TransactionManager statReporter;
		
		public global::evtedor.modules.PlayerModule player;
		
		/// <summary>
		/// Set to the creating PaymentsModule when this registrator is built there.
		/// </summary>
		public global::evtedor.modules.payments.PaymentsModule payments;
		
		/// <summary>
		/// services and statReporter share the TransactionManager type but are kept as separate
		/// references.
		/// </summary>
		public global::evtedor.core.TransactionManager services;
		
		public global::evtedor.modules.OffersModule offers;
		
		public global::evtedor.modules.SubscriptionsModule subscriptions;

	}
}
