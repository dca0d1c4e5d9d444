using haxe.lang;
using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// Deep copies of plain data, so that a module can change a copy of a stored value and write it
	/// back whole without touching the stored one in between.
	/// </summary>
	public class CopyObject {
		/// <summary>
		/// Arrays and anonymous objects are copied level by level; strings, numbers, enums and class
		/// instances are shared.
		/// </summary>
		public static object copyObjectDynamic(object value) {
			Array array = value as Array;
			if (array != null) {
				Array<object> copy = new Array<object>();
				for (int i = 0; i < array.length; i++) {
					copy.push(CopyObject.copyObjectDynamic(array.__get(i)));
				}
				return copy;
			}
			if (value is DynamicObject) {
				DynamicObject copy = new DynamicObject();
				Array<object> fields = Reflect.fields(value);
				for (int i = 0; i < fields.length; i++) {
					string field = Runtime.toString(fields.__get(i));
					Reflect.setField(copy, field, CopyObject.copyObjectDynamic(Reflect.field(value, field)));
				}
				return copy;
			}
			return value;
		}
	}
}
