/*
 * Defines a two-case enumeration on the haxe.lang.Enum base that records whether a subscription
 * change came from Payment or Service. Each case is a sealed subclass, created once in a static
 * readonly field, that passes its index to the base and returns its name from getTag.
 */
using System;
namespace evtedor.modules{
	public class SubscriptionChangeSource : global::haxe.lang.Enum {
		
		protected SubscriptionChangeSource(int index) : base(index) {
		}
		
		
		public static readonly global::evtedor.modules.SubscriptionChangeSource Payment = new global::evtedor.modules.SubscriptionChangeSource_Payment();
		
		public static readonly global::evtedor.modules.SubscriptionChangeSource Service = new global::evtedor.modules.SubscriptionChangeSource_Service();
		
		/// <summary>
		/// Names listed in index order, so entry 0 is Payment and entry 1 is Service, matching the
		/// indices the subclasses pass to the base.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"Payment", "Service"};
	}
}


namespace evtedor.modules{
	public sealed class SubscriptionChangeSource_Payment : global::evtedor.modules.SubscriptionChangeSource {
		
		
		public SubscriptionChangeSource_Payment() : base(0) {
		}
		
		
		public override string getTag() {
			return "Payment";
		}
		
	}
}


namespace evtedor.modules{
	public sealed class SubscriptionChangeSource_Service : global::evtedor.modules.SubscriptionChangeSource {
		
		
		public SubscriptionChangeSource_Service() : base(1) {
		}
		
		
		public override string getTag() {
			return "Service";
		}
		
	}
}
