using haxe.lang;
using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// A haxe.Serializer that writes the fields of every object sorted by name, so the same data
	/// gives the same text on any runtime, whatever order its fields were added in.
	/// </summary>
	public class OrderedSerializer : global::haxe.Serializer {
		public static new string run(object value) {
			OrderedSerializer serializer = new OrderedSerializer();
			serializer.serialize(value);
			return serializer.toString();
		}

		public override void serializeFields(object value) {
			Array<object> fields = Reflect.fields(value);
			string[] names = new string[fields.length];
			for (int i = 0; i < fields.length; i++) {
				names[i] = Runtime.toString(fields.__get(i));
			}
			System.Array.Sort(names, System.StringComparer.Ordinal);
			for (int i = 0; i < names.Length; i++) {
				this.serializeString(names[i]);
				this.serialize(Reflect.field(value, names[i]));
			}
			this.buf.b.Append('g');
		}
	}
}
