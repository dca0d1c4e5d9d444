using haxe.lang;

namespace haxe.root {
	/// <summary>
	/// Readers of level tables written sparsely: {"0": a, "3": b} holds a for levels 0 to 2 and b from
	/// level 3 on.
	/// </summary>
	public class Iterators : HxObject {
		public static FilledIterator getFilledIterator(object table) {
			return new FilledIterator(table);
		}
	}

	public class FilledIterator : HxObject {
		public object table;

		public FilledIterator(object table) {
			this.table = table;
		}

		/// <summary>
		/// The value of the highest level written at or below level; null below the first one.
		/// </summary>
		public virtual object getValue(string level) {
			int wanted = Runtime.toInt(Std.parseInt(level));
			object result = null;
			int best = int.MinValue;
			Array keys = Reflect.fields(this.table);
			for (int i = 0; i < keys.length; i++) {
				object parsed = Std.parseInt(Runtime.toString(keys.__get(i)));
				if (parsed == null) {
					continue;
				}
				int key = Runtime.toInt(parsed);
				if (key <= wanted && key > best) {
					best = key;
					result = Reflect.field(this.table, Runtime.toString(keys.__get(i)));
				}
			}
			return result;
		}

		/// <summary>
		/// Calls f with the value of each level from 0 to count - 1.
		/// </summary>
		public virtual void forEach(int count, Function f) {
			for (int level = 0; level < count; level++) {
				f.__hx_invoke1_o(0.0, this.getValue(Std.@string(level)));
			}
		}
	}
}
