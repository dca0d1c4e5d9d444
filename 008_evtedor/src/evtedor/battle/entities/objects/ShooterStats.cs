/*
 * Holds the four timing values a Shooter reads: the delay before the first shot, the spacing
 * within a burst, the number of shots per burst and the pause after a burst. Shooter passes
 * shotDelay, period and burstReload through its speedup, while burstLength is a plain count that
 * the speedup does not change. Shooter only reads these values.
 */
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// The timing of a shooter: the delay before the first shot, the time between shots of a
	/// burst, the shots in a burst and the time between bursts.
	/// </summary>
	public class ShooterStats : global::haxe.lang.HxObject {
		public ShooterStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ShooterStats(int shotDelay, int period, int burstLength, int burstReload) {
			global::evtedor.battle.entities.objects.ShooterStats.__hx_ctor_evtedor_battle_entities_objects_ShooterStats(this, shotDelay, period, burstLength, burstReload);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_ShooterStats(global::evtedor.battle.entities.objects.ShooterStats __hx_this, int shotDelay, int period, int burstLength, int burstReload) {
			__hx_this.shotDelay = shotDelay;
			__hx_this.period = period;
			// A count below 1 is stored as 1, so every burst has at least one shot; for example 0
			// or -3 both give single-shot bursts with burstReload between them. The dynamic
			// setters below store values as given, without this floor.
			__hx_this.burstLength = ( (( burstLength < 1 )) ? (1) : (burstLength) );
			__hx_this.burstReload = burstReload;
		}
		
		
		/// <summary>
		/// Times are in the same units as the time passed to Shooter, and none is clamped here;
		/// Shooter's scale still raises each scaled interval to at least 1.
		/// </summary>
		public int shotDelay;
		
		public int period;
		
		public int burstLength;
		
		public int burstReload;
		
		/// <summary>
		/// Dynamic writes by field-name hash, truncating the double to int.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1383671849:
						this.shotDelay = ((int) (@value) );
						return @value;
					case 991650049:
						this.period = ((int) (@value) );
						return @value;
					case 61716134:
						this.burstLength = ((int) (@value) );
						return @value;
					case 1753576729:
						this.burstReload = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1383671849:
						this.shotDelay = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 991650049:
						this.period = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 61716134:
						this.burstLength = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1753576729:
						this.burstReload = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1383671849:
						return this.shotDelay;
					case 991650049:
						return this.period;
					case 61716134:
						return this.burstLength;
					case 1753576729:
						return this.burstReload;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1383671849:
						return (double) this.shotDelay;
					case 991650049:
						return (double) this.period;
					case 61716134:
						return (double) this.burstLength;
					case 1753576729:
						return (double) this.burstReload;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Lists the field names, then those of the base class.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("burstReload");
				baseArr.push("burstLength");
				baseArr.push("period");
				baseArr.push("shotDelay");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
