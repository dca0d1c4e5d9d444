/*
 * Records a resource change from a quest reward, identified by questId, with index 48. getParams,
 * GetHashCode, Equals and toString all build on that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_QuestReward : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_QuestReward(string questId) : base(48) {
			this.questId = questId;
		}
		
		
		public readonly string questId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.questId});
		}
		
		
		public override string getTag() {
			return "QuestReward";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(48, new object[]{this.questId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_QuestReward otherReason = other as global::evtedor.ResourceChangeReason_QuestReward;
			// The same instance is equal at once. A null or other type returns false through the
			// failed cast; otherwise questId decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.questId, otherReason.questId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("QuestReward", new object[]{this.questId});
		}
		
		
	}
}
