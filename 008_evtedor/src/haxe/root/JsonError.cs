namespace haxe.root {
	/// <summary>
	/// A JSON syntax error and the span of the source it was found at.
	/// </summary>
	public class JsonError : global::haxe.lang.HxObject {
		public string message;
		public object pos;

		public JsonError(string message, object pos) {
			this.message = message;
			this.pos = pos;
		}

		public override string ToString() {
			return this.message;
		}
	}
}
