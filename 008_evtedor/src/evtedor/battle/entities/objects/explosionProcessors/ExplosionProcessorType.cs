/*
 * Describes an extra effect for an explosion as a Haxe-style enum value. ArmorReducing is its one
 * case and carries a percent and a duration. The static ArmorReducing method builds the case
 * object, and the case class supplies the tag, parameters, equality, hash and text that the
 * haxe.lang.Enum runtime uses.
 */
namespace evtedor.battle.entities.objects.explosionProcessors {
	/// <summary>
	/// What a mine's explosion does besides its damage.
	/// </summary>
	public class ExplosionProcessorType : global::haxe.lang.Enum {
		public static global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType ArmorReducing(int percent, int duration) {
			return new global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing(percent, duration);
		}
		
		
		protected ExplosionProcessorType(int index) : base(index) {
		}
		
		
		/// <summary>
		/// Tag names by case index; index 0 is ArmorReducing.
		/// </summary>
		protected static readonly string[] __hx_constructs = new string[]{"ArmorReducing"};
	}
}

namespace evtedor.battle.entities.objects.explosionProcessors {
	/// <summary>
	/// Lowers the armor of the units it hits by percent for duration.
	/// </summary>
	public sealed class ExplosionProcessorType_ArmorReducing : global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType {
		/// <summary>
		/// Passes case index 0 to the base enum.
		/// </summary>
		public ExplosionProcessorType_ArmorReducing(int percent, int duration) : base(0) {
			this.percent = percent;
			this.duration = duration;
		}
		
		
		public override global::haxe.root.Array getParams() {
			// Parameters in declaration order: percent, then duration.
			return new global::haxe.root.Array<object>(new object[]{this.percent, this.duration});
		}
		
		
		public override string getTag() {
			return global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing.__hx_constructs[0];
		}
		
		
		public override int GetHashCode() {
			// Built from the index and both parameters, so values that Equals treats as equal get
			// the same hash.
			return global::haxe.lang.Enum.paramsGetHashCode(0, new object[]{this.percent, this.duration});
		}
		
		
		public override bool Equals(object other) {
			// Two values are equal when both are ArmorReducing with the same percent and duration,
			// even if they are distinct objects.
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing o = ( other as global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing );
			if (( o == null )) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.percent, o.percent)) ) {
				return false;
			}
			
			if (! (global::haxe.root.Type.enumEq(this.duration, o.duration)) ) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString(global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing.__hx_constructs[0], new object[]{this.percent, this.duration});
		}
		
		
		/// <summary>
		/// Readonly, so a value never changes after construction and stays consistent with its
		/// hash.
		/// </summary>
		public readonly int percent;
		
		public readonly int duration;
		
	}
}
