using haxe.lang;

namespace haxe.root {
	/// <summary>
	/// A JSON value as JsonParser reads it: each case holds its content, and the elements of an array
	/// or the fields of an object carry their own positions.
	/// </summary>
	public class JsonValue : global::haxe.lang.Enum {
		protected JsonValue(int index) : base(index) {
		}

		protected static readonly string[] __hx_constructs = new string[]{"JString", "JInt", "JFloat", "JBool", "JArray", "JObject", "JNull"};

		public static JsonValue JString(string s) { return new JsonValue_Case(0, "JString", s); }
		public static JsonValue JInt(int i) { return new JsonValue_Case(1, "JInt", i); }
		public static JsonValue JFloat(double f) { return new JsonValue_Case(2, "JFloat", f); }
		public static JsonValue JBool(bool b) { return new JsonValue_Case(3, "JBool", b); }
		public static JsonValue JArray(Array values) { return new JsonValue_Case(4, "JArray", values); }
		public static JsonValue JObject(Array fields) { return new JsonValue_Case(5, "JObject", fields); }
		public static readonly JsonValue JNull = new JsonValue_Case(6, "JNull", null);
	}

	/// <summary>
	/// One case of JsonValue; value is its content (null for JNull).
	/// </summary>
	public sealed class JsonValue_Case : JsonValue {
		public readonly string tag;
		public readonly object value;

		public JsonValue_Case(int index, string tag, object value) : base(index) {
			this.tag = tag;
			this.value = value;
		}

		public override string getTag() {
			return this.tag;
		}

		public override Array getParams() {
			return (this._hx_index == 6) ? new Array(new object[0]) : new Array(new object[]{this.value});
		}
	}
}
