/*
 * Stackable case of Effect, carrying a StackableEffect, an id and a duration in readonly fields.
 * Equality and hashing use the case index plus these three values. Two separately built instances
 * with equal parameters therefore compare equal and hash alike.
 */
#pragma warning disable 109, 162

namespace evtedor.battle.effects {
	public sealed class Effect_Stackable : global::evtedor.battle.effects.Effect {
		
		public Effect_Stackable(global::evtedor.battle.effects.StackableEffect effect, int id, int duration) : base(0) {
			this.effect = effect;
			this.id = id;
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.effect, this.id, this.duration});
		}
		
		
		public override string getTag() {
			return "Stackable";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.effect, this.id, this.duration});
		}
		
		
		/// <summary>
		/// Checks reference identity, then type, then each parameter with Type.enumEq in
		/// declaration order, and returns false at the first mismatch.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.effects.Effect_Stackable otherStackable = other as global::evtedor.battle.effects.Effect_Stackable;
			if (otherStackable == null) {
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.effect, otherStackable.effect))) {
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.id, otherStackable.id))) {
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.duration, otherStackable.duration))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("Stackable", new object[]{this.effect, this.id, this.duration});
		}
		
		
		/// <summary>
		/// The fields are readonly, so the hash cannot change after construction.
		/// </summary>
		public readonly global::evtedor.battle.effects.StackableEffect effect;
		
		public readonly int id;
		
		public readonly int duration;
		
	}
}
