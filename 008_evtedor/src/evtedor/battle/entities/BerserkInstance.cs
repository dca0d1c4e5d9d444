/*
 * Tracks one berserk ability on a unit: the BerserkStats it came from, a stack count and an expiry
 * time. Construction with stats goes through a static helper that stores stats and resets count
 * and expireTime to 0. The empty constructor sets nothing, so stats stays null. The overrides let
 * the Haxe runtime reach all three fields by hash. Only the two int fields are served on the float
 * paths, because stats is an object.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// The stacks of one berserk ability on a unit: how many and until when.
	/// </summary>
	public class BerserkInstance : global::haxe.lang.HxObject {
		/// <summary>
		/// Leaves stats null and both ints at 0; any code that reads stats must not rely on this
		/// constructor having set it.
		/// </summary>
		public BerserkInstance(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public BerserkInstance(global::evtedor.battle.BerserkStats stats) {
			global::evtedor.battle.entities.BerserkInstance.__hx_ctor_evtedor_battle_entities_BerserkInstance(this, stats);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_BerserkInstance(global::evtedor.battle.entities.BerserkInstance __hx_this, global::evtedor.battle.BerserkStats stats) {
			__hx_this.stats = stats;
			__hx_this.count = 0;
			__hx_this.expireTime = 0;
		}
		
		
		public global::evtedor.battle.BerserkStats stats;
		
		public int count;
		
		public int expireTime;
		
		/// <summary>
		/// A float write reaches only count and expireTime, truncating toward zero: 3.7 stores 3. A
		/// float write aimed at stats falls through to the base.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1248019663:
						this.count = ((int) (@value) );
						return @value;
					case 1189599116:
						this.expireTime = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 67859999:
						// A non-null value that is not a BerserkStats makes this cast throw
						// InvalidCastException; null is accepted and clears stats.
						this.stats = ((global::evtedor.battle.BerserkStats) (@value));
						return @value;
					case 1248019663:
						this.count = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1189599116:
						this.expireTime = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 67859999:
						return this.stats;
					case 1248019663:
						return this.count;
					case 1189599116:
						return this.expireTime;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// stats has no case here, so a float read of it goes to the base.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1248019663:
						return (double) this.count;
					case 1189599116:
						return (double) this.expireTime;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Pushes expireTime, count, stats in that order, then the base's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("expireTime");
				baseArr.push("count");
				baseArr.push("stats");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
