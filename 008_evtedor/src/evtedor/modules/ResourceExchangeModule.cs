using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Prices in the real currency of what the player lacks: resources and waiting time. The rates
	/// are in defs.resourceExchange by kind of purchase ("default", "recruiting", "upgrades", "hero",
	/// ...; a kind the defs lack uses "default"): resources.&lt;type&gt; is the real price of one unit,
	/// time is the real price of one second. A price is rounded up and is at least 1 when anything is
	/// bought.
	/// </summary>
	public class ResourceExchangeModule : HxObject {
		public evtedor.core.DefStorage defs;

		public ResourceExchangeModule(evtedor.core.DefStorage defs) {
			this.defs = defs;
		}

		object getRates(string kind) {
			object exchange = this.defs._get(new Array(new object[]{"resourceExchange"}));
			if (exchange == null) {
				throw HaxeException.wrap("Value is null! (resourceExchange)");
			}
			object rates = Reflect.field(exchange, kind);
			return (rates != null) ? rates : Reflect.field(exchange, "default");
		}

		static int price(double value) {
			return (value <= 0) ? 0 : System.Math.Max(1, (int) System.Math.Ceiling(value - 1e-9));
		}

		/// <summary>
		/// {total, perResource}: the real price of each resource of resources and their sum. "real"
		/// itself costs its own amount.
		/// </summary>
		public virtual object getResourcesCost(object resources, string kind) {
			object rates = Runtime.getField(this.getRates(kind), "resources", 967890917, true);
			object perResource = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			int total = 0;
			Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
			for (int i = 0; i < types.length; i++) {
				string type = Runtime.toString(types.__get(i));
				double amount = Runtime.toDouble(Reflect.field(resources, type));
				object rate = (type == "real") ? (object) 1.0 : ((rates != null) ? Reflect.field(rates, type) : null);
				if (rate == null) {
					throw HaxeException.wrap("No exchange rate for " + type);
				}
				int cost = price(amount * Runtime.toDouble(rate));
				Reflect.setField(perResource, type, cost);
				total += cost;
			}
			return new DynamicObject(new int[]{444797643}, new object[]{perResource}, new int[]{338842564}, new double[]{total});
		}

		/// <summary>
		/// The real price of skipping timeLeft milliseconds of a wait of fullTime.
		/// </summary>
		public virtual int exchangeTime(double timeLeft, double fullTime, string kind) {
			return price(timeLeft / 1000.0 * Runtime.getField_f(this.getRates(kind), "time", 1291635725, true));
		}

		/// <summary>
		/// How much of a resource a real budget buys, in the "offer" rates.
		/// </summary>
		public virtual int exchangeGold(string resource, double budget) {
			object rates = Runtime.getField(this.getRates("offer"), "resources", 967890917, true);
			return (int) System.Math.Floor(budget / Runtime.toDouble(Reflect.field(rates, resource)));
		}
	}
}
