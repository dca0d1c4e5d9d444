using haxe.lang;

namespace haxe.root {
	/// <summary>
	/// In-place helpers over Haxe arrays.
	/// </summary>
	public class ArrayExtentions : HxObject {
		public static bool contains(Array array, object value) {
			for (int i = 0; i < array.length; i++) {
				if (Runtime.eq(array.__get(i), value)) {
					return true;
				}
			}
			return false;
		}

		public static void concatInPlace(Array array, Array other) {
			for (int i = 0; i < other.length; i++) {
				array.push(other.__get(i));
			}
		}

		/// <summary>
		/// Adds the values of other that array does not hold yet, in their order.
		/// </summary>
		public static void concatDistinctInPlace(Array array, Array other) {
			for (int i = 0; i < other.length; i++) {
				if (!ArrayExtentions.contains(array, other.__get(i))) {
					array.push(other.__get(i));
				}
			}
		}
	}
}
