/*
 * Temporary case of Effect, holding an int effect code and a duration, both readonly, and using
 * index 1 for its hash. Equality compares the type and then both values in order. toString prints
 * the tag with the two parameters.
 */
#pragma warning disable 109, 162

namespace evtedor.battle.effects {
	public sealed class Effect_Temporary : global::evtedor.battle.effects.Effect {
		
		public Effect_Temporary(int effect, int duration) : base(1) {
			this.effect = effect;
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.effect, this.duration});
		}
		
		
		public override string getTag() {
			return "Temporary";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.effect, this.duration});
		}
		
		
		/// <summary>
		/// Any object that is not a Temporary is unequal, including a Stackable holding the same
		/// numbers.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.effects.Effect_Temporary otherTemporary = other as global::evtedor.battle.effects.Effect_Temporary;
			if (otherTemporary == null) {
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.effect, otherTemporary.effect))) {
				return false;
			}
			
			if (!(global::haxe.root.Type.enumEq(this.duration, otherTemporary.duration))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("Temporary", new object[]{this.effect, this.duration});
		}
		
		
		public readonly int effect;
		
		public readonly int duration;
		
	}
}
