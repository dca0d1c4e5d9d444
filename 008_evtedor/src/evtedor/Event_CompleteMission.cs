/*
 * Event carrying a queue definition id. That string and base constant 16 determine the parameters,
 * hash, equality and string form.
 */
namespace evtedor {
	public sealed class Event_CompleteMission : global::evtedor.Event {
		public Event_CompleteMission(string queueDefId) : base(16) {
			this.queueDefId = queueDefId;
		}
		
		public readonly string queueDefId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.queueDefId});
		}
		
		
		public override string getTag() {
			return "CompleteMission";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(16, new object[]{this.queueDefId});
		}
		
		
		/// <summary>
		/// Reference identity counts as equal, and a null or non-CompleteMission argument does not;
		/// otherwise queueDefId is compared.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_CompleteMission x = other as global::evtedor.Event_CompleteMission;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.queueDefId, x.queueDefId)) {
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Prints the CompleteMission tag with queueDefId as the only parameter.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("CompleteMission", new object[]{this.queueDefId});
		}
		
	}
}
