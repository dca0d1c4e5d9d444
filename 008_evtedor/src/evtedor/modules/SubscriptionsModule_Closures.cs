/*
 * Small function objects handed to SubscriptionsModule's record helpers. Three of them map a
 * subscription record to the key it is grouped by, one filters records by time, and one compares
 * product ids by price for sorting. Each reads the record's changeData and its data fields by
 * name. Each invoke method first rebuilds its arguments from the number and object slots it is
 * passed, using the runtime's undefined marker to tell which slot holds the value.
 */
namespace evtedor.modules {
	/// <summary>
	/// Group id of a record: product, platform and order id, so each purchase order is its own group.
	/// </summary>
	public class SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun : global::haxe.lang.Function {
		public static SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun __hx_current;
		public SubscriptionsModule_groupRecordsByPaymentMethodAndOrderID_332__Fun() : base(1, 0) {
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// When the object slot holds the undefined marker, the argument arrived as a number,
			// so that number is boxed and used as the record.
			object rec = (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			object data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true);
			// The key is built from productId, platform and orderId, so two records of the same
			// product and platform with different order ids land in different groups.
			return global::evtedor.modules.SubscriptionsModule.generateGroupIdByOrderId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "productId", 1698535658, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "platform", 1744417459, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "orderId", 1940451337, false)));
		}
	}
	/// <summary>
	/// Group id of a record: product and platform.
	/// </summary>
	public class SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun : global::haxe.lang.Function {
		public static SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun __hx_current;
		public SubscriptionsModule_groupRecordsByPaymentMethod_353__Fun() : base(1, 0) {
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object rec = (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			// This passes the whole changeData, not its data, to SubscriptionsModule.getGroupId.
			return global::evtedor.modules.SubscriptionsModule.getGroupId(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true));
		}
	}
	/// <summary>
	/// Keeps the records whose change happened at or before the given time.
	/// </summary>
	public class SubscriptionsModule_groupRecords_358__Fun : global::haxe.lang.Function {
		public static SubscriptionsModule_groupRecords_358__Fun __hx_current;
		public SubscriptionsModule_groupRecords_358__Fun() : base(2, 0) {
		}
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object rec = (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			// The time is read from the number slot unless the object slot holds it, in which case
			// it is converted to a double.
			double time = (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? __fn_float2 : global::haxe.lang.Runtime.toDouble(__fn_dyn2);
			// The comparison is inclusive, so a record at exactly the given time is kept.
			return global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "time", 1291635725, true) <= time;
		}
	}
	/// <summary>
	/// Group id of a record: its platform alone.
	/// </summary>
	public class SubscriptionsModule_groupRecordsByPlatform_380__Fun : global::haxe.lang.Function {
		public static SubscriptionsModule_groupRecordsByPlatform_380__Fun __hx_current;
		public SubscriptionsModule_groupRecordsByPlatform_380__Fun() : base(1, 0) {
		}
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object rec = (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1;
			// Std.string turns any platform value into text, so records with a missing platform
			// share the key "null".
			return global::haxe.root.Std.@string(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rec, "changeData", 481070010, true), "data", 1113806378, true), "platform", 1744417459, true));
		}
	}
	/// <summary>
	/// Orders product ids by the usdPrice of their product value, cheapest first.
	/// </summary>
	public class SubscriptionsModule_getSubscriptionProducts_187__Fun : global::haxe.lang.Function {
		/// <summary>
		/// Captures the product table and the product value table at creation. The comparator reads
		/// both on every call, so they must hold every id being sorted.
		/// </summary>
		public SubscriptionsModule_getSubscriptionProducts_187__Fun(object products, object productValues) : base(2, 1) {
			this.products = products;
			this.productValues = productValues;
		}
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string first = (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			string second = (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(__fn_float2) : global::haxe.lang.Runtime.toString(__fn_dyn2);
			// The price comes from products[id].valueId, which names an entry in productValues
			// whose usdPrice is the sort key.
			double firstPrice = global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.productValues, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.products, first), "valueId", 1886141868, true))), "usdPrice", 698045539, true);
			double secondPrice = global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.productValues, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.products, second), "valueId", 1886141868, true))), "usdPrice", 698045539, true);
			// Returns -1, 0 or 1. With prices 4.99 and 9.99 the result is -1, so the first id
			// sorts earlier; equal prices give 0.
			return (firstPrice == secondPrice) ? 0.0 : ((firstPrice > secondPrice) ? 1.0 : -1.0);
		}
		public object products;
		public object productValues;
	}
}
