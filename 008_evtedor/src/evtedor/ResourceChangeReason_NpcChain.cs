/*
 * Records a resource change from an NPC chain, with index 77. It carries eight values in a fixed
 * order: subType, value, eventId, score, stage, difficulty, questId, groupId. getParams,
 * GetHashCode and toString list them in that order, and Equals checks them in that order. Adding,
 * removing or reordering a field means changing all four places together, or equal reasons could
 * hash differently.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_NpcChain : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_NpcChain(string subType, string value, string eventId, object score, string stage, string difficulty, string questId, string groupId) : base(77) {
			this.subType = subType;
			this.value = value;
			this.eventId = eventId;
			this.score = score;
			this.stage = stage;
			this.difficulty = difficulty;
			this.questId = questId;
			this.groupId = groupId;
		}
		
		
		public readonly string subType;
		
		public readonly string value;
		
		public readonly string eventId;
		
		/// <summary>
		/// score is the only field typed object rather than string, so it can hold any value the
		/// caller passes, including null.
		/// </summary>
		public readonly object score;
		
		public readonly string stage;
		
		public readonly string difficulty;
		
		public readonly string questId;
		
		public readonly string groupId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.subType, this.value, this.eventId, this.score, this.stage, this.difficulty, this.questId, this.groupId});
		}
		
		
		public override string getTag() {
			return "NpcChain";
		}
		
		
		public override int GetHashCode() {
			// Hashes index 77 with all eight fields, the same set that Equals compares.
			return global::haxe.lang.Enum.paramsGetHashCode(77, new object[]{this.subType, this.value, this.eventId, this.score, this.stage, this.difficulty, this.questId, this.groupId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_NpcChain otherReason = other as global::evtedor.ResourceChangeReason_NpcChain;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			// Each field check returns false at the first mismatch. For example, two reasons that
			// differ only in groupId pass seven checks and fail at the last one.
			if (!global::haxe.root.Type.enumEq<string>(this.subType, otherReason.subType)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.value, otherReason.value)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.eventId, otherReason.eventId)) {
				return false;
			}
			
			// score is already an object, so it goes to enumEq without the boxing used for int
			// fields elsewhere.
			if (!global::haxe.root.Type.enumEq<object>(this.score, otherReason.score)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.stage, otherReason.stage)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.difficulty, otherReason.difficulty)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.questId, otherReason.questId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.groupId, otherReason.groupId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("NpcChain", new object[]{this.subType, this.value, this.eventId, this.score, this.stage, this.difficulty, this.questId, this.groupId});
		}
		
		
	}
}
