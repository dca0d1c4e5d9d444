/*
 * Describes the kinds of stackable battle effect as a Haxe enum. The abstract StackableEffect
 * holds the seven case names and one static factory per case. Each sealed subclass stores its
 * case's parameters as readonly fields. Every case passes its fixed index, 0 to 6, to the base and
 * uses the same index in its hash. Equality is by value, so two separately built instances of the
 * same case with equal parameters compare equal.
 */
using System;
using global::haxe.lang;

namespace evtedor.battle.effects {
	public class StackableEffect : global::haxe.lang.Enum {
		protected StackableEffect(int index) : base(index) {
		}
		
		/// <summary>
		/// Case names in index order; each subclass's base index must point at its own name here,
		/// so reordering this array means renumbering the subclasses.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"MissChance", "AttackSlow", "DamageBoost", "ArmorBoostStackable", "ArmorPenaltyStackable", "MoveSpeedBoost", "MoveSpeedPenalty"};
		
		/// <summary>
		/// Each factory returns a new instance; since equality is by value, callers can compare
		/// results with Equals rather than by reference.
		/// </summary>
		public static global::evtedor.battle.effects.StackableEffect MissChance(int chance) {
			return new global::evtedor.battle.effects.StackableEffect_MissChance(chance);
		}
		
		
		/// <summary>
		/// freeze is a second parameter of this case alone and takes part in equality, hashing and
		/// getParams.
		/// </summary>
		public static global::evtedor.battle.effects.StackableEffect AttackSlow(int percent, bool freeze) {
			return new global::evtedor.battle.effects.StackableEffect_AttackSlow(percent, freeze);
		}
		
		
		public static global::evtedor.battle.effects.StackableEffect DamageBoost(int percent) {
			return new global::evtedor.battle.effects.StackableEffect_DamageBoost(percent);
		}
		
		
		public static global::evtedor.battle.effects.StackableEffect ArmorBoostStackable(int percent) {
			return new global::evtedor.battle.effects.StackableEffect_ArmorBoostStackable(percent);
		}
		
		
		public static global::evtedor.battle.effects.StackableEffect ArmorPenaltyStackable(int percent) {
			return new global::evtedor.battle.effects.StackableEffect_ArmorPenaltyStackable(percent);
		}
		
		
		public static global::evtedor.battle.effects.StackableEffect MoveSpeedBoost(int percent) {
			return new global::evtedor.battle.effects.StackableEffect_MoveSpeedBoost(percent);
		}
		
		
		public static global::evtedor.battle.effects.StackableEffect MoveSpeedPenalty(int percent) {
			return new global::evtedor.battle.effects.StackableEffect_MoveSpeedPenalty(percent);
		}
		
		
	}
	
	/// <summary>
	/// Case index 0; chance is its single parameter.
	/// </summary>
	public sealed class StackableEffect_MissChance : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_MissChance(int chance) : base(0) {
			this.chance = chance;
		}
		
		public readonly int chance;
		
		/// <summary>
		/// Boxes the parameters into a dynamic Array in declaration order, for reflection over enum
		/// values.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.chance});
		}
		
		
		public override string getTag() {
			return "MissChance";
		}
		
		
		/// <summary>
		/// The hash mixes the case index with the parameters, so MissChance(10) and DamageBoost(10)
		/// start from different indices (0 and 2) even though the value is the same.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.chance});
		}
		
		
		/// <summary>
		/// The same reference returns true at once; a different case type, or null, fails the
		/// as-cast and returns false before any field is read.
		/// </summary>
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_MissChance en = ( other as global::evtedor.battle.effects.StackableEffect_MissChance );
			if (( en == null )) {
				return false;
			}
			// Parameters are compared with Type.enumEq, the same check these cases use for every
			// field.
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.chance) ), ((object) (en.chance) ))) ) {
				return false;
			}
			return true;
		}
		
		
		/// <summary>
		/// The text is built from a name literal and the parameter list, not from getTag, so this
		/// literal must be kept in step with the tag.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("MissChance", new object[]{this.chance});
		}
		
		
	}
	
	/// <summary>
	/// Case index 1, with two parameters; both must match for equality and both feed the hash.
	/// </summary>
	public sealed class StackableEffect_AttackSlow : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_AttackSlow(int percent, bool freeze) : base(1) {
			this.percent = percent;
			this.freeze = freeze;
		}
		
		public readonly int percent;
		
		public readonly bool freeze;
		
		public override global::haxe.root.Array getParams() {
			// Order is percent then freeze, matching the constructor, the hash and toString.
			return new global::haxe.root.Array<object>(new object[]{this.percent, this.freeze});
		}
		
		
		public override string getTag() {
			return "AttackSlow";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.percent, this.freeze});
		}
		
		
		/// <summary>
		/// Fields are checked in order, percent first, and the first mismatch returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_AttackSlow en = ( other as global::evtedor.battle.effects.StackableEffect_AttackSlow );
			if (( en == null )) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (en.percent) ))) ) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.freeze) ), ((object) (en.freeze) ))) ) {
				return false;
			}
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("AttackSlow", new object[]{this.percent, this.freeze});
		}
		
		
	}
	
	/// <summary>
	/// Case index 2.
	/// </summary>
	public sealed class StackableEffect_DamageBoost : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_DamageBoost(int percent) : base(2) {
			this.percent = percent;
		}
		
		public readonly int percent;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag() {
			return "DamageBoost";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_DamageBoost en = ( other as global::evtedor.battle.effects.StackableEffect_DamageBoost );
			if (( en == null )) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (en.percent) ))) ) {
				return false;
			}
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("DamageBoost", new object[]{this.percent});
		}
		
		
	}
	
	/// <summary>
	/// Case index 3; it has the same single-percent shape as cases 2, 4, 5 and 6, so only the
	/// subclass type and index tell them apart.
	/// </summary>
	public sealed class StackableEffect_ArmorBoostStackable : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_ArmorBoostStackable(int percent) : base(3) {
			this.percent = percent;
		}
		
		public readonly int percent;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag() {
			return "ArmorBoostStackable";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(3, new object[]{this.percent});
		}
		
		
		/// <summary>
		/// ArmorPenaltyStackable with the same percent is a different class, so the cast here
		/// yields null and the result is false.
		/// </summary>
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_ArmorBoostStackable en = ( other as global::evtedor.battle.effects.StackableEffect_ArmorBoostStackable );
			if (( en == null )) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (en.percent) ))) ) {
				return false;
			}
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ArmorBoostStackable", new object[]{this.percent});
		}
		
		
	}
	
	/// <summary>
	/// Case index 4.
	/// </summary>
	public sealed class StackableEffect_ArmorPenaltyStackable : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_ArmorPenaltyStackable(int percent) : base(4) {
			this.percent = percent;
		}
		
		public readonly int percent;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag() {
			return "ArmorPenaltyStackable";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(4, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_ArmorPenaltyStackable en = ( other as global::evtedor.battle.effects.StackableEffect_ArmorPenaltyStackable );
			if (( en == null )) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (en.percent) ))) ) {
				return false;
			}
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ArmorPenaltyStackable", new object[]{this.percent});
		}
		
		
	}
	
	/// <summary>
	/// Case index 5.
	/// </summary>
	public sealed class StackableEffect_MoveSpeedBoost : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_MoveSpeedBoost(int percent) : base(5) {
			this.percent = percent;
		}
		
		public readonly int percent;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag() {
			return "MoveSpeedBoost";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(5, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_MoveSpeedBoost en = ( other as global::evtedor.battle.effects.StackableEffect_MoveSpeedBoost );
			if (( en == null )) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (en.percent) ))) ) {
				return false;
			}
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("MoveSpeedBoost", new object[]{this.percent});
		}
		
		
	}
	
	/// <summary>
	/// Case index 6, the last entry of __hx_constructs.
	/// </summary>
	public sealed class StackableEffect_MoveSpeedPenalty : global::evtedor.battle.effects.StackableEffect {
		public StackableEffect_MoveSpeedPenalty(int percent) : base(6) {
			this.percent = percent;
		}
		
		public readonly int percent;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.percent});
		}
		
		
		public override string getTag() {
			return "MoveSpeedPenalty";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(6, new object[]{this.percent});
		}
		
		
		public override bool Equals(object other) {
			if (global::System.Object.ReferenceEquals(((object) (this) ), other)) {
				return true;
			}
			global::evtedor.battle.effects.StackableEffect_MoveSpeedPenalty en = ( other as global::evtedor.battle.effects.StackableEffect_MoveSpeedPenalty );
			if (( en == null )) {
				return false;
			}
			if ( ! (global::haxe.root.Type.enumEq(((object) (this.percent) ), ((object) (en.percent) ))) ) {
				return false;
			}
			return true;
		}
		
		
		/// <summary>
		/// Same name literal as getTag and __hx_constructs[6]; changing one means changing all
		/// three.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("MoveSpeedPenalty", new object[]{this.percent});
		}
		
		
	}
}
