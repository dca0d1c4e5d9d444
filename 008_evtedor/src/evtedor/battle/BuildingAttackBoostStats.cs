/*
 * Holds the two numbers of a building attack boost, fixed in the constructor, and exposes them to
 * the haxe runtime's dynamic field access. The _f accessors read and write them as doubles; the
 * object accessors go through Runtime.toInt.
 */
namespace evtedor.battle {
	/// <summary>
	/// A defending building's damage rises by percent for each stack while it keeps attacking,
	/// up to maxStack stacks.
	/// </summary>
	public class BuildingAttackBoostStats : global::haxe.lang.HxObject {
		public BuildingAttackBoostStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public BuildingAttackBoostStats(int percent, int maxStack) {
			global::evtedor.battle.BuildingAttackBoostStats.__hx_ctor_rambo_battle_BuildingAttackBoostStats(this, percent, maxStack);
		}
		
		
		protected static void __hx_ctor_rambo_battle_BuildingAttackBoostStats(global::evtedor.battle.BuildingAttackBoostStats __hx_this, int percent, int maxStack) {
			__hx_this.percent = percent;
			__hx_this.maxStack = maxStack;
		}
		
		
		/// <summary>
		/// The percent added per stack.
		/// </summary>
		public int percent;
		
		/// <summary>
		/// The most stacks the boost may reach.
		/// </summary>
		public int maxStack;
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						// A numeric write truncates the double toward zero, so 12.9 stores 12 and
						// -1.5 stores -1.
						this.percent = ((int) (@value) );
						return @value;
					case 774420996:
						this.maxStack = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						// An object write converts through Runtime.toInt instead of a plain cast.
						this.percent = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 774420996:
						this.maxStack = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						return this.percent;
					case 774420996:
						return this.maxStack;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2027596485:
						// Numeric reads widen the stored int to double, so the value comes back
						// unchanged.
						return (double) this.percent;
					case 774420996:
						return (double) this.maxStack;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// Names are pushed ahead of the base class's, in reverse order of declaration.
				baseArr.push("maxStack");
				baseArr.push("percent");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
