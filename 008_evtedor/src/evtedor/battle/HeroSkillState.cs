/*
 * Holds a def string, three arrays indexed by effect and a stackup flag, all reachable by name
 * through the HxObject hooks. The initializer sets only stackup, to false. def, powers, durations
 * and ranges stay null until assigned, so readers must allow for null. Nothing here keeps the
 * three arrays the same length.
 */
namespace evtedor.battle {
	/// <summary>
	/// One skill of a hero (or one battle modifier): the skill def and, for each of its effects by
	/// index, the power, the duration and the range.
	/// </summary>
	public class HeroSkillState : global::haxe.lang.HxObject {
		/// <summary>
		/// Runs no initializer, so def and the arrays are null and stackup is false.
		/// </summary>
		public HeroSkillState(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HeroSkillState() {
			global::evtedor.battle.HeroSkillState.__hx_ctor_rambo_battle_HeroSkillState(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_HeroSkillState(global::evtedor.battle.HeroSkillState __hx_this) {
			__hx_this.stackup = false;
		}
		
		
		public string def;
		
		public global::haxe.root.Array powers;
		
		public global::haxe.root.Array durations;
		
		public global::haxe.root.Array ranges;
		
		public bool stackup;
		
		/// <summary>
		/// def goes through Runtime.toString and stackup through Runtime.toBool, but the arrays are
		/// cast. A non-Array value for powers, durations or ranges therefore throws
		/// InvalidCastException.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 4995525:
						this.def = global::haxe.lang.Runtime.toString(@value);
						return @value;
					case 6830286:
						this.powers = ((global::haxe.root.Array) (@value));
						return @value;
					case 1740593823:
						this.durations = ((global::haxe.root.Array) (@value));
						return @value;
					case 932274198:
						this.ranges = ((global::haxe.root.Array) (@value));
						return @value;
					case 724184995:
						this.stackup = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 4995525:
						return this.def;
					case 6830286:
						return this.powers;
					case 1740593823:
						return this.durations;
					case 932274198:
						return this.ranges;
					case 724184995:
						return this.stackup;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// Names are pushed in reverse of declaration order, ending with def, before the base adds
		/// its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("stackup");
				baseArr.push("ranges");
				baseArr.push("durations");
				baseArr.push("powers");
				baseArr.push("def");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
