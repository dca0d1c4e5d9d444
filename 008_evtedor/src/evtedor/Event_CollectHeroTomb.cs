/*
 * Event carrying a single integer, fuse. That value, with constant 15 given to the base, decides
 * the parameters, hash, equality and string form.
 */
namespace evtedor {
	public sealed class Event_CollectHeroTomb : global::evtedor.Event {
		public Event_CollectHeroTomb(int fuse) : base(15) {
			this.fuse = fuse;
		}
		
		public readonly int fuse;
		
		/// <summary>
		/// One-element array holding fuse.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.fuse});
		}
		
		
		public override string getTag() {
			return "CollectHeroTomb";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(15, new object[]{this.fuse});
		}
		
		
		/// <summary>
		/// Two instances with the same fuse value are equal even when they are distinct objects;
		/// null or another type yields false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_CollectHeroTomb x = other as global::evtedor.Event_CollectHeroTomb;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.fuse, x.fuse)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("CollectHeroTomb", new object[]{this.fuse});
		}
		
	}
}
