/*
 * A Haxe runtime enum with three parameterised cases. Static factories build a new case object on
 * every call, so unlike UnitState, equal values are usually separate objects. Equality therefore
 * goes through Equals, which checks the reference, then the case type, then each parameter in
 * order with Type.enumEq. getParams, GetHashCode and toString all list the parameters in
 * constructor order. Each case's tag comes from __hx_constructs at its index, 0 to 2.
 */
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// What a turret's shot does after it hits, set up by the defender's skills and abilities.
	/// </summary>
	public class AfterHitProcessorType : global::haxe.lang.Enum {
		/// <summary>
		/// Each call allocates a fresh case. Two ExplosionBullet(16, 50) values are different
		/// objects, but Equals treats them as equal.
		/// </summary>
		public static global::evtedor.battle.entities.objects.AfterHitProcessorType ExplosionBullet(int rangeSq, int percent) {
			return new global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet(rangeSq, percent);
		}
		
		
		/// <summary>
		/// The stats map is stored as given, not copied, so later changes to it show through the
		/// case.
		/// </summary>
		public static global::evtedor.battle.entities.objects.AfterHitProcessorType FreezeBullet(global::haxe.ds.StringMap stats, int duration) {
			return new global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet(stats, duration);
		}
		
		
		public static global::evtedor.battle.entities.objects.AfterHitProcessorType StunBullet(int chance, int duration) {
			return new global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet(chance, duration);
		}
		
		
		/// <summary>
		/// Only the cases below call this; the index is held by the base Enum.
		/// </summary>
		protected AfterHitProcessorType(int index) : base(index) {
		}
		
		
		/// <summary>
		/// Order must match the indices the cases pass to the base: ExplosionBullet 0, FreezeBullet
		/// 1, StunBullet 2.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"ExplosionBullet", "FreezeBullet", "StunBullet"};
	}
}

namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Damages everything within rangeSq of the target by percent of the hit.
	/// </summary>
	public sealed class AfterHitProcessorType_ExplosionBullet : global::evtedor.battle.entities.objects.AfterHitProcessorType {
		public AfterHitProcessorType_ExplosionBullet(int rangeSq, int percent) : base(0) {
			this.rangeSq = rangeSq;
			this.percent = percent;
		}
		
		
		/// <summary>
		/// Parameters come out in constructor order: rangeSq, then percent.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.rangeSq, this.percent});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet.__hx_constructs[0];
		}
		
		
		/// <summary>
		/// Mixes the case index with the same parameters that Equals compares, so values that are
		/// equal also hash equal.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.rangeSq, this.percent});
		}
		
		
		public override bool Equals(object other) {
			// The same object is equal to itself without comparing fields.
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			// Null or any other case fails the as-cast and is unequal.
			global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet o = ( other as global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet );
			if (( o == null )) {
				return false;
			}
			
			// Parameters are checked in order, and the first mismatch returns false.
			if (! (global::haxe.root.Type.enumEq(this.rangeSq, o.rangeSq)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.percent, o.percent)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			// Formats the tag followed by rangeSq and percent.
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.entities.objects.AfterHitProcessorType_ExplosionBullet.__hx_constructs[0], new object[]{this.rangeSq, this.percent});
		}
		
		
		public readonly int rangeSq;
		
		public readonly int percent;
		
	}
}

namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Lowers the stats named in stats, by their percent, for duration.
	/// </summary>
	public sealed class AfterHitProcessorType_FreezeBullet : global::evtedor.battle.entities.objects.AfterHitProcessorType {
		/// <summary>
		/// Index 1 links this case to "FreezeBullet".
		/// </summary>
		public AfterHitProcessorType_FreezeBullet(global::haxe.ds.StringMap stats, int duration) : base(1) {
			this.stats = stats;
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			// Order is stats, then duration, matching the constructor.
			return new global::haxe.root.Array<object>(new object[]{this.stats, this.duration});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet.__hx_constructs[1];
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.stats, this.duration});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet o = ( other as global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet );
			if (( o == null )) {
				return false;
			}
			
			// stats is compared with Type.enumEq like every other parameter.
			if (! (global::haxe.root.Type.enumEq(this.stats, o.stats)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.duration, o.duration)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet.__hx_constructs[1], new object[]{this.stats, this.duration});
		}
		
		
		public readonly global::haxe.ds.StringMap stats;
		
		public readonly int duration;
		
	}
}

namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Stuns the target for duration with a chance in percent.
	/// </summary>
	public sealed class AfterHitProcessorType_StunBullet : global::evtedor.battle.entities.objects.AfterHitProcessorType {
		/// <summary>
		/// Index 2 links this case to "StunBullet".
		/// </summary>
		public AfterHitProcessorType_StunBullet(int chance, int duration) : base(2) {
			this.chance = chance;
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.chance, this.duration});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet.__hx_constructs[2];
		}
		
		
		public override int GetHashCode() {
			// Hash covers index 2 plus chance and duration, the fields Equals compares.
			return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.chance, this.duration});
		}
		
		
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			// A null or an ExplosionBullet or FreezeBullet value ends the comparison here with
			// false.
			global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet o = ( other as global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.chance, o.chance)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.duration, o.duration)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.entities.objects.AfterHitProcessorType_StunBullet.__hx_constructs[2], new object[]{this.chance, this.duration});
		}
		
		
		public readonly int chance;
		
		public readonly int duration;
		
	}
}
