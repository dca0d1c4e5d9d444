using haxe.lang;
using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// A tree of plain data (anonymous objects, arrays and values) addressed by paths such as
	/// ["self", "heroes", "7", "level"]. A path element is a field name, or an index where the node
	/// is an array.
	/// </summary>
	public class GenericDataStorage : HxObject {
		public object data;

		public GenericDataStorage() {
			this.data = new DynamicObject();
		}

		public virtual void setData(object data) {
			this.data = data;
		}

		/// <summary>
		/// The value at path, or null when any step along it is missing.
		/// </summary>
		public virtual object _get(Array path) {
			return GenericDataStorage.getPath(this.data, path);
		}

		/// <summary>
		/// Stores value at path. Missing objects along the path are created empty.
		/// </summary>
		public virtual void _set(Array path, object value) {
			object node = this.data;
			for (int i = 0; i < path.length - 1; i++) {
				object next = GenericDataStorage.child(node, path.__get(i));
				if (next == null) {
					next = new DynamicObject();
					GenericDataStorage.setChild(node, path.__get(i), next);
				}
				node = next;
			}
			GenericDataStorage.setChild(node, path.__get(path.length - 1), value);
		}

		/// <summary>
		/// Removes the value at path; a path that leads nowhere changes nothing.
		/// </summary>
		public virtual void _delete(Array path) {
			object node = this.data;
			for (int i = 0; i < path.length - 1 && node != null; i++) {
				node = GenericDataStorage.child(node, path.__get(i));
			}
			if (node == null) {
				return;
			}
			object key = path.__get(path.length - 1);
			Array array = node as Array;
			if (array != null) {
				array.splice(Runtime.toInt(key), 1);
			}
			else {
				Reflect.deleteField(node, Std.@string(key));
			}
		}

		public static object getPath(object root, Array path) {
			object node = root;
			for (int i = 0; i < path.length && node != null; i++) {
				node = GenericDataStorage.child(node, path.__get(i));
			}
			return node;
		}

		static object child(object node, object key) {
			Array array = node as Array;
			if (array != null) {
				return array.__get(Runtime.toInt(key));
			}
			return Reflect.field(node, Std.@string(key));
		}

		static void setChild(object node, object key, object value) {
			Array array = node as Array;
			if (array != null) {
				array.__set(Runtime.toInt(key), value);
			}
			else {
				Reflect.setField(node, Std.@string(key), value);
			}
		}
	}
}
