/*
 * Builds one analytics event by setting named parameters on an empty object, then turns the event
 * into JSON with haxe.Json.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules.analytics {
	/// <summary>
	/// One analytics event: its name and parameters, serialized as {"eventName", "eventParams"}.
	/// </summary>
	public class DnaEvent : HxObject {
		public string name;
		public object @params;

		public DnaEvent(string name) {
			this.name = name;
			this.@params = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
		}

		/// <summary>
		/// Returns the event itself so calls can be chained. Setting the same key twice keeps the
		/// later value.
		/// </summary>
		public virtual DnaEvent AddParam(string key, object value) {
			Reflect.setField(this.@params, key, value);
			return this;
		}

		public virtual string serialize() {
			object body = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(body, "eventName", this.name);
			Reflect.setField(body, "eventParams", this.@params);
			return haxe.Json.stringify(body, null, null);
		}
	}
}
