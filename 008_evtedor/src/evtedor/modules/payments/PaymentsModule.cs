/*
 * Holds the services a payments flow needs and drops stored pending payments whose product no
 * longer exists in the definitions. The constructor keeps every dependency and builds a
 * PaymentsRegistrator from the same storage, definitions and modules plus this module itself, so
 * the two objects refer to each other. removeExpiredPayments walks self.pendingPayments in
 * DataStorage and reads the product id from each payment's platform branch. It deletes the entry
 * when DefStorage has no matching product. The other members expose the fields and that method to
 * the Haxe runtime by name.
 */
namespace evtedor.modules.payments {
	public class PaymentsModule : global::haxe.lang.HxObject {
		
		public PaymentsModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public PaymentsModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.core.TransactionManager statReporter, global::evtedor.modules.OffersModule offers, global::evtedor.modules.SalesModule sales, global::evtedor.modules.PlayerModule player, global::evtedor.modules.TimeZoneModule timeZone, global::evtedor.core.TransactionManager services, global::evtedor.modules.SubscriptionsModule subscriptions) {
			global::evtedor.modules.payments.PaymentsModule.__hx_ctor_rambo_modules_payments_PaymentsModule(this, storage, defs, statReporter, offers, sales, player, timeZone, services, subscriptions);
		}
		
		
		protected static void __hx_ctor_rambo_modules_payments_PaymentsModule(global::evtedor.modules.payments.PaymentsModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.core.TransactionManager statReporter, global::evtedor.modules.OffersModule offers, global::evtedor.modules.SalesModule sales, global::evtedor.modules.PlayerModule player, global::evtedor.modules.TimeZoneModule timeZone, global::evtedor.core.TransactionManager services, global::evtedor.modules.SubscriptionsModule subscriptions) {
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.statReporter = statReporter;
			__hx_this.offers = offers;
			__hx_this.sales = sales;
			__hx_this.player = player;
			__hx_this.timeZone = timeZone;
			__hx_this.services = services;
			__hx_this.subscriptions = subscriptions;
			// The registrator is created last, after all fields are set. It receives this module
			// but not sales or timeZone.
			__hx_this.registrator = new global::evtedor.modules.payments.PaymentsRegistrator(storage, defs, statReporter, player, __hx_this, services, offers, subscriptions);
		}
		
		
		/// <summary>
		/// Returns at once when storage has no self object or no pendingPayments inside it.
		/// Otherwise each listed pending id is checked once.
		/// </summary>
		public virtual void removeExpiredPayments() {
			object tmp = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object tmp1 = ( (tmp == null) ? (((object) (null))) : (global::haxe.lang.Runtime.getField(tmp, "pendingPayments", 111623716, true)) );
			if ((tmp1 == null)) {
				return;
			}
			else {
				object tmp2 = tmp1;
				int _g = 0;
				// The key list is taken once before the loop, so deletions made inside the loop do
				// not change which ids are visited.
				global::haxe.root.Array<object> _g1 = global::haxe.root.Reflect.fields(tmp2);
				while (_g < _g1.length) {
					string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++_g;
					// The container is read again from storage for each id instead of reusing
					// tmp1. The lookup therefore sees storage as it stands after the earlier
					// deletions in this pass.
					object tmp3 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					object tmp4 = ( (tmp3 == null) ? (((object) (null))) : (global::haxe.lang.Runtime.getField(tmp3, "pendingPayments", 111623716, true)) );
					object tmp5 = ( ( (tmp4 == null) ) ? (((object) (null))) : (global::haxe.root.Reflect.field(tmp4, id)) );
					object tmp6;
					if ((tmp5 != null)) {
						tmp6 = tmp5;
					}
					else {
						// An id in the snapshot that now has no value stops the whole pass with an
						// exception, and later entries are left unchecked.
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/payments/PaymentsModule.hx:155: characters 27-71)");
					}
					object pendingPayment = tmp6;
					string productId = "";
					// A pending payment is expected to hold one platform field, android or ios.
					// Its first field name picks which nested object supplies productId, and any
					// other name throws "invalid choice".
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(pendingPayment).__get(0))) {
						case "android":
						{
							productId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(pendingPayment, "android", 480549679, true), "productId", 1698535658, true));
							break;
						}
						
						
						case "ios":
						{
							productId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(pendingPayment, "ios", 5246413, true), "productId", 1698535658, true));
							break;
						}
						
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					// Example: a payment whose productId is found under products in the
					// definitions is kept, and one whose productId is absent is logged and
					// removed.
					if ((this.defs._get(new global::haxe.root.Array<object>(new object[]{"products", productId})) != null)) {
						continue;
					}
					// The log line names both the pending id and the product id, with the method
					// and class names attached as position info.
					global::haxe.Log.trace.__hx_invoke2_o(default(double), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Removing pending payment (", id), ") because product ("), productId), ") does not exist"), default(double), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"removeExpiredPayments", "rambo.modules.payments.PaymentsModule", "PaymentsModule.hx"}, new int[]{1981972957}, new double[]{164}));
					// Deletion uses the path self, pendingPayments, id, which is the same path the
					// entry was read from.
					this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "pendingPayments", id}));
				}
				
			}
		}
		
		
		/// <summary>
		/// Runtime field writes are dispatched by hash and cover all ten fields. Unknown hashes go
		/// to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 182336182:
				{
					this.subscriptions = ((global::evtedor.modules.SubscriptionsModule) (@value) );
					return @value;
				}
				
				
				case 1699451550:
				{
					this.services = ((global::evtedor.core.TransactionManager) (@value) );
					return @value;
				}
				
				
				case 1901733081:
				{
					this.timeZone = ((global::evtedor.modules.TimeZoneModule) (@value) );
					return @value;
				}
				
				
				case 934865761:
				{
					this.player = ((global::evtedor.modules.PlayerModule) (@value) );
					return @value;
				}
				
				
				case 2005185548:
				{
					this.sales = ((global::evtedor.modules.SalesModule) (@value) );
					return @value;
				}
				
				
				case 1614086999:
				{
					this.offers = ((global::evtedor.modules.OffersModule) (@value) );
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
				
				
				case 149785106:
				{
					this.registrator = ((global::evtedor.modules.payments.PaymentsRegistrator) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Runtime field reads return the fields. One extra hash returns removeExpiredPayments
		/// wrapped in a Closure bound to this instance.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 182336182:
				{
					return this.subscriptions;
				}
				
				
				case 1699451550:
				{
					return this.services;
				}
				
				
				case 1901733081:
				{
					return this.timeZone;
				}
				
				
				case 934865761:
				{
					return this.player;
				}
				
				
				case 2005185548:
				{
					return this.sales;
				}
				
				
				case 1614086999:
				{
					return this.offers;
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
				
				
				case 707779470:
				{
					return ( (global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "removeExpiredPayments", 707779470)) );
				}
				
				
				case 149785106:
				{
					return this.registrator;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// A by-name call to removeExpiredPayments yields null because the method itself returns
		/// nothing.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 707779470:
				{
					this.removeExpiredPayments();
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			return null;
		}
		
		
		/// <summary>
		/// Adds this class's field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("subscriptions");
			baseArr.push("services");
			baseArr.push("timeZone");
			baseArr.push("player");
			baseArr.push("sales");
			baseArr.push("offers");
			baseArr.push("statReporter");
			baseArr.push("defs");
			baseArr.push("storage");
			baseArr.push("registrator");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Built in the constructor, with a reference back to this module.
		/// </summary>
		public global::evtedor.modules.payments.PaymentsRegistrator registrator;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// statReporter and services are both TransactionManager instances but arrive as separate
		/// constructor arguments.
		/// </summary>
		public global::evtedor.core.TransactionManager statReporter;
		
		public global::evtedor.modules.OffersModule offers;
		
		public global::evtedor.modules.SalesModule sales;
		
		public global::evtedor.modules.PlayerModule player;
		
		public global::evtedor.modules.TimeZoneModule timeZone;
		
		public global::evtedor.core.TransactionManager services;
		
		public global::evtedor.modules.SubscriptionsModule subscriptions;

	}
}
