/*
 * Holds an integer x and y read as required fields from a dynamic object, and updates either one
 * from a key-path change in Dispatch, raising xChanged or yChanged after the write. Both
 * coordinates are leaves: a path going below x or y throws, and any other key is pushed back with
 * false returned.
 */
namespace lanvetor.rambo.vector {
	public class Vector : global::lanvetor.rambo.gameData.IDispatcher {
		protected int _x;
		
		protected int _y;
		
		public Vector(object value) {
			this._x = (int) haxe.lang.Runtime.getField_f(value, "x", 120, true);
			this._y = (int) haxe.lang.Runtime.getField_f(value, "y", 121, true);
		}
		
		public event System.Action<int> yChanged;
		
		public event System.Action<int> xChanged;
		
		public int y { get {
			return this._get_y();
		} }
		
		public int x { get {
			return this._get_x();
		} }
		
		protected int _get_x() {
			return this._x;
		}
		
		protected int _get_y() {
			return this._y;
		}
		
		/// <summary>
		/// Example: a stack holding only y, with value 7, sets y to 7, raises yChanged with 7 and
		/// returns true; x is left as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasMore = (path.Count > 0);
			switch (key) {
				case "x":
				{
					if ((!hasMore)) {
						this._x = (int) haxe.lang.Runtime.toInt(value);
						if ((this.xChanged != null)) {
							this.xChanged(this._x);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: x");
					}
					break;
				}
				
				
				case "y":
				{
					if ((!hasMore)) {
						this._y = (int) haxe.lang.Runtime.toInt(value);
						if ((this.yChanged != null)) {
							this.yChanged(this._y);
						}
					} else {
						throw new global::System.Exception("Invalid change dispatch: y");
					}
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
