/*
 * Stores one ray-test result: the distance, the entry side and whether anything was hit. The
 * constructor takes hit as a loose object and reduces it to a bool, so callers can pass null to
 * mean no hit. The reflection overrides expose distance and side on both the object and float
 * paths, and hit only on the object path, since it is a bool. Unknown hashes go to the base.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// The nearest obstacle a ray met so far: how far along the ray, in map units, which side of
	/// its box it entered through, and whether there was one.
	/// </summary>
	public class HitResult : global::haxe.lang.HxObject {
		/// <summary>
		/// Sets nothing, so hit starts false and distance and side start at 0.
		/// </summary>
		public HitResult(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HitResult(int distance, int side, object hit) {
			global::evtedor.battle.entities.HitResult.__hx_ctor_evtedor_battle_entities_HitResult(this, distance, side, hit);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_HitResult(global::evtedor.battle.entities.HitResult __hx_this, int distance, int side, object hit) {
			__hx_this.distance = distance;
			__hx_this.side = side;
			// A null hit becomes false without calling toBool; any other value is converted by
			// Runtime.toBool. So new HitResult(0, 0, null) has hit false.
			__hx_this.hit = ( ( hit != null ) && global::haxe.lang.Runtime.toBool(hit) );
		}
		
		
		public int distance;
		
		public int side;
		
		public bool hit;
		
		/// <summary>
		/// Only the two int fields are writable as floats, with truncation: 5.9 stores 5. A float
		/// write to hit falls through to the base.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1811518261:
						this.distance = ((int) (@value) );
						return @value;
					case 1280544151:
						this.side = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1811518261:
						this.distance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1280544151:
						this.side = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 5195347:
						// Runtime.toBool converts the boxed value; unlike the constructor, there
						// is no separate null check here.
						this.hit = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1811518261:
						return this.distance;
					case 1280544151:
						return this.side;
					case 5195347:
						return this.hit;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		/// <summary>
		/// hit is missing here, so a float read of it is answered by the base.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1811518261:
						return (double) this.distance;
					case 1280544151:
						return (double) this.side;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Pushes hit, side, distance in that order, then the base adds its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("hit");
				baseArr.push("side");
				baseArr.push("distance");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
