/*
 * Turns a dictionary keyed by numeric strings into a list of SquadBuffer objects and answers
 * whether every squad has units or is staffed. Alongside it are a thin selector that passes option
 * requests to an OptionSelectorModule, and two static helpers: one formats a millisecond offset as
 * a signed hours:minutes string, the other hashes a string. The TroopBuffer constructor builds the
 * squad list once, and later queries only read it. A list replaced through the dynamic field
 * setter is therefore what the checks and the iterator see. Each class also answers dynamic get,
 * set and invoke requests by switching on an integer hash of the member name.
 */
namespace evtedor {
	public class TroopBuffer : global::haxe.lang.HxObject {
		
		public TroopBuffer(global::haxe.lang.EmptyObject empty) {
		}
		
		public TroopBuffer(object bufferDictionary) {
			unchecked {
				#line 9 "src/rambo/TroopBuffer.hx"
				global::evtedor.TroopBuffer.__hx_ctor_rambo_TroopBuffer(this, bufferDictionary);
			}
		}
		
		/// <summary>
		/// Builds squadBuffers from bufferDictionary before the constructor returns, so both checks
		/// and the iterator have a list to walk.
		/// </summary>
		protected static void __hx_ctor_rambo_TroopBuffer(global::evtedor.TroopBuffer __hx_this, object bufferDictionary) {
			unchecked {
				#line 10 "src/rambo/TroopBuffer.hx"
				__hx_this.squadBuffers = __hx_this.createSquadBuffers(bufferDictionary);
			}
		}
		
		/// <summary>
		/// Holds SquadBuffer instances in the order orderedKeys returned the dictionary keys; only
		/// the constructor and the dynamic setter assign it.
		/// </summary>
		public global::haxe.root.Array<object> squadBuffers;
		
		/// <summary>
		/// Stops at the first squad whose get_hasUnits is false and returns false. With an empty
		/// list the loop never runs, so the answer is true.
		/// </summary>
		public virtual bool get_allSquadsHasUnits() {
			unchecked {
				#line 13 "src/rambo/TroopBuffer.hx"
				{
					#line 201 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
					int _g = 0;
					#line 201 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
					global::haxe.root.Array<object> _g1 = this.squadBuffers;
					while (( _g < _g1.length )) {
						#line 246 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
						global::evtedor.SquadBuffer squadBuffer = ((global::evtedor.SquadBuffer) (_g1[_g]) );
						#line 246 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
						_g = ( _g + 1 );
						#line 14 "src/rambo/TroopBuffer.hx"
						if ( ! (squadBuffer.get_hasUnits()) ) {
							#line 15 "src/rambo/TroopBuffer.hx"
							return false;
						}
					}
				}
				#line 17 "src/rambo/TroopBuffer.hx"
				return true;
			}
		}
		
		
		/// <summary>
		/// Uses the same short-circuit as get_allSquadsHasUnits, but asks each squad get_isStaffed.
		/// An empty list again yields true.
		/// </summary>
		public virtual bool get_isStaffed() {
			unchecked {
				#line 19 "src/rambo/TroopBuffer.hx"
				{
					#line 201 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
					int _g = 0;
					#line 201 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
					global::haxe.root.Array<object> _g1 = this.squadBuffers;
					while (( _g < _g1.length )) {
						#line 246 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
						global::evtedor.SquadBuffer squadBuffer = ((global::evtedor.SquadBuffer) (_g1[_g]) );
						#line 246 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
						_g = ( _g + 1 );
						#line 20 "src/rambo/TroopBuffer.hx"
						if ( ! (squadBuffer.get_isStaffed()) ) {
							#line 21 "src/rambo/TroopBuffer.hx"
							return false;
						}
					}
				}
				#line 23 "src/rambo/TroopBuffer.hx"
				return true;
			}
		}
		
		
		/// <summary>
		/// Each key is parsed as an integer and paired with the value stored under that same key.
		/// For example, {"3": a} yields one SquadBuffer built from 3 and a. Result order follows
		/// orderedKeys, not the parsed numbers.
		/// </summary>
		public virtual global::haxe.root.Array<object> createSquadBuffers(object bufferDictionary) {
			unchecked {
				#line 25 "src/rambo/TroopBuffer.hx"
				global::haxe.root.Array<object> result = new global::haxe.root.Array<object>();
				#line 201 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
				int _g = 0;
				#line 26 "src/rambo/TroopBuffer.hx"
				global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(bufferDictionary);
				#line 201 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
				while (( _g < _g1.length )) {
					#line 246 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
					string key = global::haxe.lang.Runtime.toString(_g1[_g]);
					#line 246 "C:\\HaxeToolkit\\haxe/std/cs/_std/Array.hx"
					_g = ( _g + 1 );
					#line 27 "src/rambo/TroopBuffer.hx"
					result.push(new global::evtedor.SquadBuffer(((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key))) ), global::haxe.root.Reflect.field(bufferDictionary, key)));
				}
				#line 28 "src/rambo/TroopBuffer.hx"
				return result;
			}
		}
		
		
		/// <summary>
		/// Wraps the live squadBuffers array, so iterating a TroopBuffer visits its squads in list
		/// order.
		/// </summary>
		public virtual object iterator() {
			unchecked {
				#line 31 "src/rambo/TroopBuffer.hx"
				return new global::haxe.root._Array.ArrayIterator<object>(this.squadBuffers);
			}
		}
		
		
		/// <summary>
		/// Only squadBuffers is writable here. Any other name is handed to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 289638361:
				{
					this.squadBuffers = ((global::haxe.root.Array<object>) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Method names return closures bound to this instance. Two further cases return the
		/// current getter result instead of a closure, so that value is recomputed on every read.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 328878574:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "iterator", 328878574)) );
				}
				
				
				case 190956789:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "createSquadBuffers", 190956789)) );
				}
				
				
				case 1921272652:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "get_isStaffed", 1921272652)) );
				}
				
				
				case 888204582:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "get_allSquadsHasUnits", 888204582)) );
				}
				
				
				case 824211317:
				{
					return this.get_isStaffed();
				}
				
				
				case 910355023:
				{
					return this.get_allSquadsHasUnits();
				}
				
				
				case 289638361:
				{
					return this.squadBuffers;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 328878574:
				{
					return this.iterator();
				}
				
				
				case 190956789:
				{
					return this.createSquadBuffers(dynargs[0]);
				}
				
				
				case 1921272652:
				{
					return this.get_isStaffed();
				}
				
				
				case 888204582:
				{
					return this.get_allSquadsHasUnits();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		/// <summary>
		/// Reports the two computed properties as well as the stored field, then lets the base
		/// class append its own names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("isStaffed");
			baseArr.push("allSquadsHasUnits");
			baseArr.push("squadBuffers");
			base.__hx_getFields(baseArr);
		}
		
	}
}

namespace evtedor {
	/// <summary>
	/// Holds an OptionSelectorModule and forwards option requests to it unchanged.
	/// </summary>
	public class UpgradeSaleSelector : global::haxe.lang.HxObject {
		
		public UpgradeSaleSelector(global::haxe.lang.EmptyObject empty) {
		}
		
		public UpgradeSaleSelector(global::evtedor.modules.OptionSelectorModule selectorModule) {
			unchecked {
				#line 7 "src/rambo/UpgradeSaleSelector.hx"
				global::evtedor.UpgradeSaleSelector.__hx_ctor_rambo_UpgradeSaleSelector(this, selectorModule);
			}
		}
		
		protected static void __hx_ctor_rambo_UpgradeSaleSelector(global::evtedor.UpgradeSaleSelector __hx_this, global::evtedor.modules.OptionSelectorModule selectorModule) {
			unchecked {
				#line 8 "src/rambo/UpgradeSaleSelector.hx"
				__hx_this.selectorModule = selectorModule;
			}
		}
		
		public global::evtedor.modules.OptionSelectorModule selectorModule;
		
		/// <summary>
		/// The module's result is cast to an array. A non-null result of another type makes the
		/// cast throw.
		/// </summary>
		public virtual global::haxe.root.Array<object> getOption(object options, double time) {
			unchecked {
				#line 12 "src/rambo/UpgradeSaleSelector.hx"
				return ((global::haxe.root.Array<object>) (this.selectorModule.getOption(options, time)) );
			}
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1180073259:
				{
					this.selectorModule = ((global::evtedor.modules.OptionSelectorModule) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1180073259:
				{
					return this.selectorModule;
				}
				
				
				case 668032171:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getOption", 668032171)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 668032171:
				{
					// The second dynamic argument is converted to a double before the call, so a
					// boxed integer time is accepted.
					return this.getOption(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			baseArr.push("selectorModule");
			base.__hx_getFields(baseArr);
		}
		
	}
}

namespace evtedor {
	public class Utils : global::haxe.lang.HxObject {
		
		public Utils(global::haxe.lang.EmptyObject empty) {
		}
		
		public Utils() {
			unchecked {
				#line 4 "src/rambo/Utils.hx"
				global::evtedor.Utils.__hx_ctor_rambo_Utils(this);
			}
		}
		
		protected static void __hx_ctor_rambo_Utils(global::evtedor.Utils __hx_this) {
		}
		
		
		/// <summary>
		/// Example: 19800000 ms gives 19800 s, a plus sign, hours 5, and minutes (19800 % 3600) /
		/// 60 = 30, producing "+05:30". Likewise, -3600000 ms produces "-01:00".
		/// </summary>
		public static string formatTimeZone(double offsetMs) {
			unchecked {
				#line 7 "src/rambo/Utils.hx"
				global::System.Text.StringBuilder str = new global::System.Text.StringBuilder();
				#line 8 "src/rambo/Utils.hx"
				double offset = ( offsetMs / 1000 );
				#line 9 "src/rambo/Utils.hx"
				bool sign = ( offset >= 0 );
				#line 10 "src/rambo/Utils.hx"
				// Rounds to whole seconds after taking the absolute value, so the sign was
				// captured first.
				offset = global::haxe.root.Math.round(global::System.Math.Abs(offset));
				#line 11 "src/rambo/Utils.hx"
				// Forces a plus sign when rounding reaches zero, so -400 ms renders "+00:00"
				// rather than "-00:00".
				if (( offset == 0 )) {
					#line 11 "src/rambo/Utils.hx"
					sign = true;
				}
				#line 12 "src/rambo/Utils.hx"
				str.Append(((char) (( sign ? (((int) (43) )) : (((int) (45) )) )) ));
				#line 13 "src/rambo/Utils.hx"
				// Leftover seconds are dropped. Hours of 100 or more print without padding or
				// truncation.
				int hours = ((int) (global::System.Math.Floor(( offset / 3600 ))) );
				#line 14 "src/rambo/Utils.hx"
				int minutes = ((int) (global::System.Math.Floor(( ( offset % 3600 ) / 60 ))) );
				#line 15 "src/rambo/Utils.hx"
				if (( hours < 10 )) {
					#line 15 "src/rambo/Utils.hx"
					str.Append(((char) (((int) (48) )) ));
				}
				#line 16 "src/rambo/Utils.hx"
				str.Append(global::haxe.root.Std.@string(((object) (hours) )));
				#line 17 "src/rambo/Utils.hx"
				str.Append(((char) (((int) (58) )) ));
				#line 18 "src/rambo/Utils.hx"
				if (( minutes < 10 )) {
					#line 18 "src/rambo/Utils.hx"
					str.Append(((char) (((int) (48) )) ));
				}
				#line 19 "src/rambo/Utils.hx"
				str.Append(global::haxe.root.Std.@string(((object) (minutes) )));
				#line 20 "src/rambo/Utils.hx"
				return str.ToString();
			}
		}
		
		
		/// <summary>
		/// Starts at 5381 and, for each UTF-16 code unit, sets h to h * 33 plus the unit's code.
		/// Overflow wraps because the block is unchecked. Example: "a" gives 5381 * 33 + 97 =
		/// 177670, and an empty string returns 5381.
		/// </summary>
		public static int hash(string key) {
			unchecked {
				#line 23 "src/rambo/Utils.hx"
				int h = 5381;
				#line 24 "src/rambo/Utils.hx"
				{
					#line 24 "src/rambo/Utils.hx"
					int _g = 0;
					#line 26 "src/rambo/Utils.hx"
					int _g1 = key.Length;
					#line 24 "src/rambo/Utils.hx"
					while (( _g < _g1 )) {
						#line 24 "src/rambo/Utils.hx"
						int i = _g++;
						#line 25 "src/rambo/Utils.hx"
						h = ( ( ( h << 5 ) + h ) + ((int) (key[i]) ) );
					}
				}
				#line 27 "src/rambo/Utils.hx"
				return h;
			}
		}
		
	}
}
