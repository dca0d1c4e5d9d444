/*
 * Defines the three outcomes a condition check can report for one event: None, Absolute with an
 * int, and Delta with an int, with case indexes 0, 1 and 2. Callers switch on _hx_index and cast
 * to the subclass to read v. None is one shared instance, while Absolute and Delta build a new
 * object per call and compare by case and value.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
	public class ConditionResult : global::haxe.lang.Enum {
		
		/// <summary>
		/// The index given here is what _hx_index holds, and it must match the name's position in
		/// __hx_constructs.
		/// </summary>
		protected ConditionResult(int index) : base(index) {
		}
		
		
		public static global::evtedor.modules.ConditionResult Absolute(int v) { return new global::evtedor.modules.ConditionResult_Absolute(v); }
		/// <summary>
		/// Checks return this same object when nothing matches, so a miss allocates nothing.
		/// </summary>
		public static readonly global::evtedor.modules.ConditionResult None = new global::evtedor.modules.ConditionResult_None();
		
		protected static readonly string[] __hx_constructs = new string[]{"None", "Absolute", "Delta"};
		
		public static global::evtedor.modules.ConditionResult Delta(int v) { return new global::evtedor.modules.ConditionResult_Delta(v); }
		
	}
	
	
	public sealed class ConditionResult_None : global::evtedor.modules.ConditionResult {
		
		public ConditionResult_None() : base(0) {
		}
		
		
		public override string getTag() {
			unchecked {
				return "None";
			}
		}
		
		
	}
	
	
	public sealed class ConditionResult_Absolute : global::evtedor.modules.ConditionResult {
		
		public ConditionResult_Absolute(int v) : base(1) {
			unchecked {
				this.v = v;
			}
		}
		
		
		public readonly int v;
		
		public override global::haxe.root.Array getParams() {
			unchecked {
				return new global::haxe.root.Array(new object[]{this.v});
			}
		}
		
		
		public override string getTag() {
			unchecked {
				return "Absolute";
			}
		}
		
		
		public override int GetHashCode() {
			unchecked {
				// The case index is mixed in, so Absolute(5) and Delta(5) are hashed from
				// different inputs.
				return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.v});
			}
		}
		
		
		public override bool Equals(object other) {
			unchecked {
				if (object.ReferenceEquals(this, other)) {
					return true;
				}
				
				// The as-cast is to this exact type, so a Delta with the same v is never equal to
				// an Absolute.
				global::evtedor.modules.ConditionResult_Absolute cur_other = (other as global::evtedor.modules.ConditionResult_Absolute);
				if ((cur_other == default(global::evtedor.modules.ConditionResult_Absolute))) {
					return false;
				}
				
				// The payloads are compared with Type.enumEq on the boxed ints.
				if (!(global::haxe.root.Type.enumEq(((object) (this.v) ), ((object) (cur_other.v) )))) {
					return false;
				}
				
				return true;
			}
		}
		
		
		public override string toString() {
			unchecked {
				return global::haxe.lang.Enum.paramsToString("Absolute", new object[]{this.v});
			}
		}
		
		
	}
	
	
	public sealed class ConditionResult_Delta : global::evtedor.modules.ConditionResult {
		
		public ConditionResult_Delta(int v) : base(2) {
			unchecked {
				this.v = v;
			}
		}
		
		
		public readonly int v;
		
		public override global::haxe.root.Array getParams() {
			unchecked {
				return new global::haxe.root.Array(new object[]{this.v});
			}
		}
		
		
		public override string getTag() {
			unchecked {
				return "Delta";
			}
		}
		
		
		public override int GetHashCode() {
			unchecked {
				return global::haxe.lang.Enum.paramsGetHashCode(2, new object[]{this.v});
			}
		}
		
		
		/// <summary>
		/// Follows the same steps as Absolute.Equals: reference check, exact type check, then
		/// payload comparison, so two separate Delta(1) objects are equal.
		/// </summary>
		public override bool Equals(object other) {
			unchecked {
				if (object.ReferenceEquals(this, other)) {
					return true;
				}
				
				global::evtedor.modules.ConditionResult_Delta cur_other = (other as global::evtedor.modules.ConditionResult_Delta);
				if ((cur_other == default(global::evtedor.modules.ConditionResult_Delta))) {
					return false;
				}
				
				if (!(global::haxe.root.Type.enumEq(((object) (this.v) ), ((object) (cur_other.v) )))) {
					return false;
				}
				
				return true;
			}
		}
		
		
		public override string toString() {
			unchecked {
				return global::haxe.lang.Enum.paramsToString("Delta", new object[]{this.v});
			}
		}
		
		
	}
}
