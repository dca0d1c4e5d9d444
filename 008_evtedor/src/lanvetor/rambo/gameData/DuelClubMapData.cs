/*
 * Holds a level, a location, a map id and three int-keyed modifier dictionaries. They are built
 * once from a dynamic object and then kept current by Dispatch, which applies a change addressed
 * by a stack of property names. The constructor reads each field through
 * haxe.lang.Runtime.getField. After that, the public properties are read-only and only Dispatch
 * changes the fields, raising the matching Changed event after each whole-field assignment. Each
 * dictionary is given a key function that parses string keys into ints and a value function that
 * converts raw values. Each function is a lazily cached single instance of one of the small
 * haxe.lang.Function classes below.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Implements IDispatcher through a virtual Dispatch, so subclasses can override it and fall
	/// back on this class's property names.
	/// </summary>
	public class DuelClubMapData : global::lanvetor.rambo.gameData.IDispatcher{
		
		
		/// <summary>
		/// Reads every field from value in a fixed order and raises no Changed events. level
		/// arrives from getField_f as a double and the int cast truncates toward zero, so 3.9
		/// becomes 3. Each cached function instance is created on the first construction and reused
		/// by all later ones.
		/// </summary>
		public DuelClubMapData(object value):base(){
			// The key function turns each key string into an int through Std.parseInt, so a key
			// "7" becomes 7.
			global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_4 activatedKeyFun = global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_4.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_4.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_4());
			// activatedModifiers values are stored as strings through Runtime.toString.
			global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_3 activatedValueFun = global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_3.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_3.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_3());
			this._activatedModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(new global::System.Func<string, int>(activatedKeyFun.Delegate), new global::System.Func<object, string>(activatedValueFun.Delegate), global::haxe.lang.Runtime.getField(value, "activatedModifiers", 1552063915, true));
			global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_2 currentKeyFun = global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_2.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_2());
			// currentModifiers values are arrays, so this value function copies each element of a
			// haxe Array into a string array.
			global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_1 currentValueFun = global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_1.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_1());
			this._currentModifiers = new global::lanvetor.DispatchingDictionary<int, string[], string[]>(new global::System.Func<string, int>(currentKeyFun.Delegate), new global::System.Func<object, string[]>(currentValueFun.Delegate), global::haxe.lang.Runtime.getField(value, "currentModifiers", 1263044035, true));
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			this._location = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "location", 1699114549, true));
			this._mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mapId", 52439447, true));
			global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_0 passedKeyFun = global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_0());
			// passedModifiers gets the same string-to-int key and value-to-string conversions as
			// activatedModifiers, through its own function instances.
			global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun passedValueFun = global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun());
			this._passedModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(new global::System.Func<string, int>(passedKeyFun.Delegate), new global::System.Func<object, string>(passedValueFun.Delegate), global::haxe.lang.Runtime.getField(value, "passedModifiers", 1056649132, true));
		}
		
		
		/// <summary>
		/// Dispatch replaces this dictionary as a whole when the path ends at its name; otherwise
		/// it forwards the rest of the path to the existing instance.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<int, string, string> _activatedModifiers;
		
		/// <summary>
		/// Same handling as the other dictionaries, but each value is a string array.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<int, string[], string[]> _currentModifiers;
		
		protected int _level;
		
		protected string _location;
		
		protected string _mapId;
		
		protected global::lanvetor.DispatchingDictionary<int, string, string> _passedModifiers;
		
		/// <summary>
		/// The dictionary events fire only when Dispatch replaces the whole dictionary, so changes
		/// forwarded into the existing dictionary do not raise them.
		/// </summary>
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, string, string>> passedModifiersChanged;
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, string, string>> activatedModifiersChanged;
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, string[], string[]>> currentModifiersChanged;
		
		/// <summary>
		/// Raised by Dispatch after every assignment, with no check for whether the new value
		/// differs from the old one.
		/// </summary>
		public event global::System.Action<int> levelChanged;
		
		public event global::System.Action<string> locationChanged;
		
		public event global::System.Action<string> mapIdChanged;
		
		/// <summary>
		/// Read-only views: after construction, Dispatch is the only code in this class that
		/// changes the underlying fields.
		/// </summary>
		public global::lanvetor.DispatchingDictionary<int, string, string> passedModifiers{
			get{
				return this._get_passedModifiers();
			}
		}
		
		
		public string mapId{
			get{
				return this._get_mapId();
			}
		}
		
		
		public string location{
			get{
				return this._get_location();
			}
		}
		
		
		public int level{
			get{
				return this._get_level();
			}
		}
		
		
		public global::lanvetor.DispatchingDictionary<int, string[], string[]> currentModifiers{
			get{
				return this._get_currentModifiers();
			}
		}
		
		
		public global::lanvetor.DispatchingDictionary<int, string, string> activatedModifiers{
			get{
				return this._get_activatedModifiers();
			}
		}
		
		
		/// <summary>
		/// Protected getters behind the public properties. They return the field itself, so callers
		/// get the same dictionary instance that later forwarded Dispatch calls are sent to.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<int, string, string> _get_activatedModifiers(){
			return this._activatedModifiers;
		}
		
		
		protected global::lanvetor.DispatchingDictionary<int, string[], string[]> _get_currentModifiers(){
			return this._currentModifiers;
		}
		
		
		protected int _get_level(){
			return this._level;
		}
		
		
		protected string _get_location(){
			return this._location;
		}
		
		
		protected string _get_mapId(){
			return this._mapId;
		}
		
		
		protected global::lanvetor.DispatchingDictionary<int, string, string> _get_passedModifiers(){
			return this._passedModifiers;
		}
		
		
		/// <summary>
		/// Pops the top path segment and matches it against this class's property names. If it is
		/// the last segment, the value replaces the field (dictionaries are rebuilt from it) and
		/// the matching event fires. If more segments follow, dictionaries receive the rest of the
		/// stack, while scalar fields throw. An unmatched or null segment is pushed back and false
		/// is returned, so an overriding Dispatch can try its own names. An empty stack makes Pop
		/// throw InvalidOperationException.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string property = path.Pop();
			// hasNext is read after the pop. For a stack holding "activatedModifiers" above "3",
			// Count is then 1, so the change goes into entry "3" instead of replacing the
			// dictionary.
			bool hasNext = path.Count > 0;
			string tmp = property;
			if (tmp != null) {
				if (tmp == "activatedModifiers") {
					if (! hasNext) {
						global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_4 keyFun = global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_4.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_4.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_4());
						global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_3 valueFun = global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_3.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_3.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_3());
						// Rebuilds the dictionary from value with the same conversions the
						// constructor uses, then raises the event with the new instance.
						this._activatedModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(new global::System.Func<string, int>(keyFun.Delegate), new global::System.Func<object, string>(valueFun.Delegate), value);
						if (this.activatedModifiersChanged != null) {
							this.activatedModifiersChanged(this._activatedModifiers);
						}
						
					}
					 else {
						// The remaining stack, now without this segment, is forwarded. The branch
						// returns true whatever the nested call returns, and raises no event here.
						this.activatedModifiers.Dispatch(path, value);
					}
					
					return true;
				}
				else if (tmp == "currentModifiers") {
					if (! hasNext) {
						global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_2 keyFun = global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_2.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_2());
						global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_1 valueFun = global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_1.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_1());
						// Rebuilt with the key parser and the array-to-string-array converter,
						// matching the constructor.
						this._currentModifiers = new global::lanvetor.DispatchingDictionary<int, string[], string[]>(new global::System.Func<string, int>(keyFun.Delegate), new global::System.Func<object, string[]>(valueFun.Delegate), value);
						if (this.currentModifiersChanged != null) {
							this.currentModifiersChanged(this._currentModifiers);
						}
						
					}
					 else {
						this.currentModifiers.Dispatch(path, value);
					}
					
					return true;
				}
				else if (tmp == "level") {
					if (! hasNext) {
						// Uses Runtime.toInt on the dispatched value, while the constructor casts
						// the double returned by getField_f.
						this._level = global::haxe.lang.Runtime.toInt(value);
						if (this.levelChanged != null) {
							this.levelChanged(this._level);
						}
						
						return true;
					}
					 else {
						// A scalar has no children, so a longer path through it is rejected with
						// an exception instead of returning false.
						throw new global::System.Exception("Invalid change dispatch: level");
					}
					
				}
				else if (tmp == "location") {
					if (! hasNext) {
						this._location = global::haxe.lang.Runtime.toString(value);
						if (this.locationChanged != null) {
							this.locationChanged(this._location);
						}
						
						return true;
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: location");
					}
					
				}
				else if (tmp == "mapId") {
					if (! hasNext) {
						this._mapId = global::haxe.lang.Runtime.toString(value);
						if (this.mapIdChanged != null) {
							this.mapIdChanged(this._mapId);
						}
						
						return true;
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: mapId");
					}
					
				}
				else if (tmp == "passedModifiers") {
					if (! hasNext) {
						global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_0 keyFun = global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_0());
						global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun valueFun = global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun());
						// Rebuilt with the same conversions the constructor gives passedModifiers.
						this._passedModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(new global::System.Func<string, int>(keyFun.Delegate), new global::System.Func<object, string>(valueFun.Delegate), value);
						if (this.passedModifiersChanged != null) {
							this.passedModifiersChanged(this._passedModifiers);
						}
						
					}
					 else {
						this.passedModifiers.Dispatch(path, value);
					}
					
					return true;
				}
				
			}
			
			// Restores the popped segment so the caller sees the stack unchanged when no name
			// matched.
			path.Push(property);
			return false;
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Parses key strings into ints for the activatedModifiers dictionary that Dispatch rebuilds.
	/// </summary>
	public class DuelClubMapData_Dispatch_711__Fun_4 : global::haxe.lang.Function{
		public DuelClubMapData_Dispatch_711__Fun_4():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_4 __hx_current;
		
		/// <summary>
		/// Untyped entry point. When the dynamic argument is Runtime.undefined, the key came as a
		/// number in the float slot and is turned into a string first. The int result is widened to
		/// double to fit the return type.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return global::haxe.lang.Runtime.toDouble(this.Delegate(k));
		}
		
		
		public int Delegate(string k){
			// Std.parseInt("12") gives 12, and Runtime.toInt converts that result for the int
			// cast.
			return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k))) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Converts each activatedModifiers value to a string for the dictionary that Dispatch
	/// rebuilds.
	/// </summary>
	public class DuelClubMapData_Dispatch_711__Fun_3 : global::haxe.lang.Function{
		public DuelClubMapData_Dispatch_711__Fun_3():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_3 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			// A Runtime.undefined dynamic argument means the value came in the float slot, so that
			// double is boxed and used instead.
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public string Delegate(object v){
			return global::haxe.lang.Runtime.toString(v);
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Same string-to-int key parsing, for the currentModifiers dictionary that Dispatch rebuilds.
	/// </summary>
	public class DuelClubMapData_Dispatch_711__Fun_2 : global::haxe.lang.Function{
		public DuelClubMapData_Dispatch_711__Fun_2():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_2 __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			string k1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return global::haxe.lang.Runtime.toDouble(this.Delegate(k1));
		}
		
		
		public int Delegate(string k1){
			return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1))) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Turns a currentModifiers value, which must be a haxe.root.Array, into a string array of the
	/// same length.
	/// </summary>
	public class DuelClubMapData_Dispatch_711__Fun_1 : global::haxe.lang.Function{
		public DuelClubMapData_Dispatch_711__Fun_1():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_1 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v1);
		}
		
		
		public string[] Delegate(object v1){
			// The cast throws InvalidCastException for any other type; a null value passes the
			// cast but fails at a.length with NullReferenceException.
			global::haxe.root.Array a = ((global::haxe.root.Array) (v1) );
			int index = a.length;
			string[] generatedArray = new string[index];
			// Fills from the end. For length 2, the test sees 2 and then 1, writing indexes 1 and
			// 0, and stops when index reaches 0. An empty Array gives an empty string array.
			while (index-- > 0) {
				generatedArray[index] = global::haxe.lang.Runtime.toString(a.__get(index));
			}
			
			return generatedArray;
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Key parser for the passedModifiers dictionary that Dispatch rebuilds.
	/// </summary>
	public class DuelClubMapData_Dispatch_711__Fun_0 : global::haxe.lang.Function{
		public DuelClubMapData_Dispatch_711__Fun_0():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun_0 __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			string k2 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return global::haxe.lang.Runtime.toDouble(this.Delegate(k2));
		}
		
		
		public int Delegate(string k2){
			return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k2))) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Converts each passedModifiers value to a string for the dictionary that Dispatch rebuilds.
	/// </summary>
	public class DuelClubMapData_Dispatch_711__Fun : global::haxe.lang.Function{
		public DuelClubMapData_Dispatch_711__Fun():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_Dispatch_711__Fun __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v2 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v2);
		}
		
		
		public string Delegate(object v2){
			return global::haxe.lang.Runtime.toString(v2);
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Key parser the constructor gives activatedModifiers. It matches the one Dispatch uses, so a
	/// rebuilt dictionary keys its entries the same way.
	/// </summary>
	public class DuelClubMapData_new_711__Fun_4 : global::haxe.lang.Function{
		public DuelClubMapData_new_711__Fun_4():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_4 __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return global::haxe.lang.Runtime.toDouble(this.Delegate(k));
		}
		
		
		public int Delegate(string k){
			return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k))) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Value converter the constructor gives activatedModifiers; it turns each value into a string.
	/// </summary>
	public class DuelClubMapData_new_711__Fun_3 : global::haxe.lang.Function{
		public DuelClubMapData_new_711__Fun_3():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_3 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public string Delegate(object v){
			return global::haxe.lang.Runtime.toString(v);
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Key parser the constructor gives currentModifiers, turning key strings into ints.
	/// </summary>
	public class DuelClubMapData_new_711__Fun_2 : global::haxe.lang.Function{
		public DuelClubMapData_new_711__Fun_2():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_2 __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			string k1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return global::haxe.lang.Runtime.toDouble(this.Delegate(k1));
		}
		
		
		public int Delegate(string k1){
			return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1))) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Array converter the constructor gives currentModifiers; it has the same cast rules and
	/// back-to-front copy as its Dispatch counterpart.
	/// </summary>
	public class DuelClubMapData_new_711__Fun_1 : global::haxe.lang.Function{
		public DuelClubMapData_new_711__Fun_1():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_1 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v1);
		}
		
		
		public string[] Delegate(object v1){
			global::haxe.root.Array a = ((global::haxe.root.Array) (v1) );
			int index = a.length;
			string[] generatedArray = new string[index];
			while (index-- > 0) {
				generatedArray[index] = global::haxe.lang.Runtime.toString(a.__get(index));
			}
			
			return generatedArray;
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Key parser the constructor gives passedModifiers.
	/// </summary>
	public class DuelClubMapData_new_711__Fun_0 : global::haxe.lang.Function{
		public DuelClubMapData_new_711__Fun_0():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun_0 __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			string k2 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return global::haxe.lang.Runtime.toDouble(this.Delegate(k2));
		}
		
		
		public int Delegate(string k2){
			return ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k2))) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Value converter the constructor gives passedModifiers; it turns each value into a string.
	/// </summary>
	public class DuelClubMapData_new_711__Fun : global::haxe.lang.Function{
		public DuelClubMapData_new_711__Fun():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubMapData_new_711__Fun __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v2 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v2);
		}
		
		
		public string Delegate(object v2){
			return global::haxe.lang.Runtime.toString(v2);
		}
		
		
	}
}
