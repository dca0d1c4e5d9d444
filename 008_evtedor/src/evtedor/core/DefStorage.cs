using haxe.lang;
using haxe.root;

namespace evtedor.core {
	/// <summary>
	/// The game definitions, read-only for the logic and addressed by paths such as
	/// ["activities", id].
	/// </summary>
	public class DefStorage : HxObject {
		public object data;

		public DefStorage() {
		}

		public virtual void setData(object data) {
			this.data = data;
		}

		/// <summary>
		/// The definition at path, or null when any step along it is missing.
		/// </summary>
		public virtual object _get(Array path) {
			return GenericDataStorage.getPath(this.data, path);
		}
	}
}
