/*
 * Keeps typed client-side copies of game state records and updates them in place from change
 * messages addressed by field path. Each class is built from a dynamic object read through the
 * Haxe runtime; fields that may be absent are read only after a Reflect.hasField check, and nested
 * records become instances of further classes. Dispatch takes a stack of field names whose top
 * entry names a field at this level. If it is the last name, the field is replaced and that
 * field's Changed event fires; otherwise the call goes down into the child record, or throws for a
 * scalar. An unknown name is pushed back and false returned, so a subclass override can call its
 * base first and then try its own fields.
 */
namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Adds two modifier maps, newModifiers and previousModifiers, to DuelClubBattleData.
			/// Both are DispatchingDictionary instances keyed by int, and both are rebuilt by
			/// Dispatch in the same way the constructor builds them.
			/// </summary>
			public class DuelClubOwnBaseBattleData : global::lanvetor.rambo.gameData.DuelClubBattleData, global::lanvetor.rambo.gameData.IDispatcher {
				/// <summary>
				/// The base constructor reads its own fields from value first; then both
				/// dictionaries are built from the "newModifiers" and "previousModifiers" entries
				/// of the same object, with no presence check, unlike optional fields elsewhere in
				/// this file.
				/// </summary>
				public DuelClubOwnBaseBattleData(object value) : base(value) {
					global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData gthis = this;
					global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2 keyParser;
					// The parser object is created once, stored in a static field and reused by
					// every later construction, so all instances share one parser rather than
					// allocating a new one each time.
					if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2.__hx_current != null){
						keyParser = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2.__hx_current;
					} 
					else {
						global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2();
						keyParser = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2.__hx_current;
					}
					// Wrapping the shared object's Delegate method gives the dictionary a plain
					// Func<string,int> key parser; for example the key "42" becomes 42 through
					// Std.parseInt.
					global::System.Func<string,int> f = new global::System.Func<string,int>(keyParser.Delegate);

					global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1 valueWriter;
					if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1.__hx_current != null){
						valueWriter = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1.__hx_current;
					} 
					else {
						global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1();
						valueWriter = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1.__hx_current;
					}
					// The value writer turns any stored value into a string through
					// Runtime.toString; it is cached and shared in the same way as the key parser
					// above.
					global::System.Func<object,string> g = new global::System.Func<object,string>(valueWriter.Delegate);

					// The dictionary receives the parser, the writer and the raw "newModifiers"
					// object; what it does with them is up to DispatchingDictionary.
					gthis._newModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(f, g, global::haxe.lang.Runtime.getField(value, "newModifiers", 1955206332, true));
					global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData gthis1 = this;
					global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0 keyParser1;
					if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0.__hx_current != null){
						keyParser1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0.__hx_current;
					} 
					else {
						global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0();
						keyParser1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0.__hx_current;
					}
					global::System.Func<string,int> f1 = new global::System.Func<string,int>(keyParser1.Delegate);

					global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun valueWriter1;
					if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun.__hx_current != null){
						valueWriter1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun.__hx_current;
					} 
					else {
						global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun();
						valueWriter1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun.__hx_current;
					}
					global::System.Func<object,string> f2 = new global::System.Func<object,string>(valueWriter1.Delegate);

					// Built the same way as _newModifiers, but from the "previousModifiers" entry
					// and with its own cached parser and writer objects.
					gthis1._previousModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(f1, f2, global::haxe.lang.Runtime.getField(value, "previousModifiers", 1614968325, true));
				}
				/// <summary>
				/// Both events fire only when a whole dictionary is replaced through Dispatch;
				/// changes routed into an existing dictionary do not raise them here.
				/// </summary>
				public event global::System.Action<global::lanvetor.DispatchingDictionary<int,string,string>> previousModifiersChanged;
				public event global::System.Action<global::lanvetor.DispatchingDictionary<int,string,string>> newModifiersChanged;
				public global::lanvetor.DispatchingDictionary<int, string, string> previousModifiers {
					get {
						return this._get_previousModifiers();
					}
				}
				
				public global::lanvetor.DispatchingDictionary<int, string, string> newModifiers {
					get {
						return this._get_newModifiers();
					}
				}
				
				protected global::lanvetor.DispatchingDictionary<int, string, string> _get_newModifiers() {
					return this._newModifiers;
				}
				
				
				protected global::lanvetor.DispatchingDictionary<int, string, string> _get_previousModifiers() {
					return this._previousModifiers;
				}
				
				
				/// <summary>
				/// Inherited fields are tried first. This relies on the base returning false with
				/// the path stack as it found it, so the same top name can be popped again here.
				/// </summary>
				public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					if (base.Dispatch(path, value)) {
						return true;
					}
					 else {
						// The popped name is the field at this level; whatever is left under it
						// addresses something inside that field.
						string field = path.Pop();
						// True when more names remain, which means the change targets an entry
						// inside the dictionary rather than the dictionary as a whole.
						bool tmp = path.Count > 0;
						switch (field) {
							case "newModifiers":
							{
								// With no names left, value is the complete new map and replaces
								// the old dictionary object. Handlers that kept the old instance
								// keep seeing old data.
								if (!tmp) {
									global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData gthis = this;
									global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2 keyParser;
									if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2.__hx_current != null){
										keyParser = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2.__hx_current;
									} 
									else {
										global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2();
										keyParser = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2.__hx_current;
									}
									global::System.Func<string,int> f = new global::System.Func<string,int>(keyParser.Delegate);

									global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1 valueWriter;
									if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1.__hx_current != null){
										valueWriter = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1.__hx_current;
									} 
									else {
										global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1();
										valueWriter = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1.__hx_current;
									}
									global::System.Func<object,string> g = new global::System.Func<object,string>(valueWriter.Delegate);

									// Fresh parser and writer delegates are built from this
									// method's own cached objects, so the replacement behaves like
									// the one the constructor made.
									gthis._newModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(f, g, value);
									// The event is raised after the field is assigned, so a
									// handler that reads the newModifiers property gets the new
									// dictionary.
									if (this.newModifiersChanged != null) {
										this.newModifiersChanged(this._newModifiers);
									}
								}
								 else {
									// Example: a stack holding "newModifiers" over "7" pops
									// "newModifiers" here and passes the remaining "7" with value
									// to the dictionary's own Dispatch.
									this.newModifiers.Dispatch(path, value);
								}
							}
							break;
							case "previousModifiers":
							{
								if (!tmp) {
									global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData gthis1 = this;
									global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0 keyParser1;
									if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0.__hx_current != null){
										keyParser1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0.__hx_current;
									} 
									else {
										global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0();
										keyParser1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0.__hx_current;
									}
									global::System.Func<string,int> f1 = new global::System.Func<string,int>(keyParser1.Delegate);

									global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun valueWriter1;
									if (global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun.__hx_current != null){
										valueWriter1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun.__hx_current;
									} 
									else {
										global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun();
										valueWriter1 = global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun.__hx_current;
									}
									global::System.Func<object,string> f2 = new global::System.Func<object,string>(valueWriter1.Delegate);

									gthis1._previousModifiers = new global::lanvetor.DispatchingDictionary<int, string, string>(f1, f2, value);
									if (this.previousModifiersChanged != null) {
										this.previousModifiersChanged(this._previousModifiers);
									}
								}
								 else {
									// The same hand-off as for newModifiers, into the
									// previousModifiers dictionary.
									this.previousModifiers.Dispatch(path, value);
								}
							}
							break;
							default:
							{
								// Restoring the name leaves the stack unchanged for a caller that
								// tries another dispatcher after this one returns false.
								path.Push(field);
								return false;
							}
						}
						
						// Reached only after one of the two known fields was handled, whether
						// replaced here or passed down.
						return true;
					}
				}
				
				/// <summary>
				/// Set once in the constructor and replaced as a whole by Dispatch; exposed
				/// read-only through the newModifiers property.
				/// </summary>
				protected global::lanvetor.DispatchingDictionary<int,string,string> _newModifiers;
				
				protected global::lanvetor.DispatchingDictionary<int,string,string> _previousModifiers;
				
				private static global::System.Collections.Generic.Dictionary<string, int> __hx_lookup;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Key parser used when Dispatch replaces newModifiers: it turns a string key into an
			/// int.
			/// </summary>
			public class DuelClubOwnBaseBattleData_Dispatch_711__Fun_2 : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_Dispatch_711__Fun_2() : base(1, 1) {
				}
				
				
				/// <summary>
				/// Argument entry point called through haxe.lang.Function. When the dynamic
				/// argument is the runtime's undefined marker, the number in the float slot is the
				/// argument and is turned into a string first, so 3.0 passed as a float is parsed
				/// as its string form.
				/// </summary>
				public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
					string k = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(__fn_float1) ) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
					return this.Delegate(k);
				}
				
				
				/// <summary>
				/// Std.parseInt reads the leading integer of the string, and Runtime.toInt converts
				/// the result to int, so "12" gives 12.
				/// </summary>
				public int Delegate(string k) {
					return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
				}
				
				/// <summary>
				/// Filled lazily by DuelClubOwnBaseBattleData.Dispatch on first use and shared by
				/// all later calls.
				/// </summary>
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_2 __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Value writer used when Dispatch replaces newModifiers; it renders any value as a
			/// string.
			/// </summary>
			public class DuelClubOwnBaseBattleData_Dispatch_711__Fun_1 : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_Dispatch_711__Fun_1() : base(1, 0) {
				}
				
				
				/// <summary>
				/// Picks the argument from either the float slot or the dynamic slot, boxing the
				/// number when the dynamic slot holds the undefined marker, then hands it to
				/// Delegate.
				/// </summary>
				public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
					object v = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( ((object) (__fn_float1) ) ) : (__fn_dyn1) );
					return this.Delegate(v);
				}
				
				
				/// <summary>
				/// Runtime.toString gives the runtime's string form of v, so the number 5 becomes a
				/// string rather than staying numeric.
				/// </summary>
				public string Delegate(object v) {
					return global::haxe.lang.Runtime.toString(v);
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_1 __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Key parser for previousModifiers in Dispatch, with the same string-to-int logic as
			/// the newModifiers parser above.
			/// </summary>
			public class DuelClubOwnBaseBattleData_Dispatch_711__Fun_0 : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_Dispatch_711__Fun_0() : base(1, 1) {
				}
				
				
				public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
					string k1 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(__fn_float1) ) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
					return this.Delegate(k1);
				}
				
				
				public int Delegate(string k1) {
					return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1));
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun_0 __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Value writer for previousModifiers in Dispatch; it converts values to strings like
			/// the one used for newModifiers.
			/// </summary>
			public class DuelClubOwnBaseBattleData_Dispatch_711__Fun : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_Dispatch_711__Fun() : base(1, 0) {
				}
				
				
				public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
					object v1 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( ((object) (__fn_float1) ) ) : (__fn_dyn1) );
					return this.Delegate(v1);
				}
				
				
				public string Delegate(object v1) {
					return global::haxe.lang.Runtime.toString(v1);
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_Dispatch_711__Fun __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Key parser used by the constructor for newModifiers; it is separate from the
			/// Dispatch parser but has the same logic and its own shared instance.
			/// </summary>
			public class DuelClubOwnBaseBattleData_new_711__Fun_2 : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_new_711__Fun_2() : base(1, 1) {
				}
				
				
				public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
					string k = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(__fn_float1) ) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
					return this.Delegate(k);
				}
				
				
				public int Delegate(string k) {
					return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_2 __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Value writer used by the constructor for newModifiers, cached in its own static
			/// field.
			/// </summary>
			public class DuelClubOwnBaseBattleData_new_711__Fun_1 : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_new_711__Fun_1() : base(1, 0) {
				}
				
				
				public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
					object v = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( ((object) (__fn_float1) ) ) : (__fn_dyn1) );
					return this.Delegate(v);
				}
				
				
				public string Delegate(object v) {
					return global::haxe.lang.Runtime.toString(v);
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_1 __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Key parser used by the constructor for previousModifiers.
			/// </summary>
			public class DuelClubOwnBaseBattleData_new_711__Fun_0 : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_new_711__Fun_0() : base(1, 1) {
				}
				
				
				public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
					string k1 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(__fn_float1) ) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
					return this.Delegate(k1);
				}
				
				
				public int Delegate(string k1) {
					return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1));
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun_0 __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Value writer used by the constructor for previousModifiers.
			/// </summary>
			public class DuelClubOwnBaseBattleData_new_711__Fun : global::haxe.lang.Function {
				public DuelClubOwnBaseBattleData_new_711__Fun() : base(1, 0) {
				}
				
				
				public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
					object v1 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( ((object) (__fn_float1) ) ) : (__fn_dyn1) );
					return this.Delegate(v1);
				}
				
				
				public string Delegate(object v1) {
					return global::haxe.lang.Runtime.toString(v1);
				}
				
				public static global::lanvetor.rambo.gameData.DuelClubOwnBaseBattleData_new_711__Fun __hx_current;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Holds one player's entry in an event: opponents, place, score, the time the score
			/// changed, start settings and a virtual flag. Only score is read unconditionally; the
			/// other fields stay null when missing from the source.
			/// </summary>
			public class EventData : global::lanvetor.rambo.gameData.IDispatcher {
				public EventData(object value) {
					// Runtime.getField returns a dynamic Haxe Array, so its items are copied into
					// a new string array, each converted with Runtime.toString.
					if (global::haxe.root.Reflect.hasField(value, "opponents")) {
						global::haxe.root.Array a = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "opponents", 686403638, true)) );
						int _g1 = a.length;
						string[] _g = new string[_g1];
						// The countdown fills the array from the end: for length 3 the body runs
						// with indices 2, 1 and 0, and for an empty array it does not run at all.
						while (((_g1--) > 0)) {
							_g[_g1] = global::haxe.lang.Runtime.toString(a.__get(_g1));
						}
						
						this._opponents = _g;
					}
					
					if (global::haxe.root.Reflect.hasField(value, "place")) {
						// Stored as a nullable int, so a missing place (null) stays distinct from
						// place 0.
						this._place = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "place", 1150153927, true))) );
					}
					
					// getField_f yields a double, and the int cast truncates toward zero, so 3.9
					// would be stored as 3.
					this._score = ((int) (global::haxe.lang.Runtime.getField_f(value, "score", 2027516754, true)) );
					if (global::haxe.root.Reflect.hasField(value, "scoreChangeTime")) {
						this._scoreChangeTime = ((double?) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "scoreChangeTime", 830247823, true))) );
					}
					
					if (global::haxe.root.Reflect.hasField(value, "startData")) {
						// The nested object gets its own EventStartData, so later paths that start
						// with "startData" can be routed into it.
						this._startData = new global::lanvetor.rambo.gameData.EventStartData(global::haxe.lang.Runtime.getField(value, "startData", 2069286828, true));
					}
					
					if (global::haxe.root.Reflect.hasField(value, "virtual")) {
						this._virtual = ((bool?) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "virtual", 387030539, true))) );
					}
					
				}
				
				/// <summary>
				/// Each event fires only when its field is replaced at this level. A nested change
				/// under startData raises playerLevelChanged or parametersChanged on the child
				/// instead of startDataChanged.
				/// </summary>
				public event global::System.Action<System.Nullable<bool>> virtualChanged;
				public event global::System.Action<global::lanvetor.rambo.gameData.EventStartData> startDataChanged;
				public event global::System.Action<System.Nullable<double>> scoreChangeTimeChanged;
				public event global::System.Action<int> scoreChanged;
				public event global::System.Action<System.Nullable<int>> placeChanged;
				public event global::System.Action<string[]> opponentsChanged;
				public System.Nullable<bool> @virtual {
					get {
						return this._get_virtual();
					}
				}
				
				public global::lanvetor.rambo.gameData.EventStartData startData {
					get {
						return this._get_startData();
					}
				}
				
				public System.Nullable<double> scoreChangeTime {
					get {
						return this._get_scoreChangeTime();
					}
				}
				
				public int score {
					get {
						return this._get_score();
					}
				}
				
				public System.Nullable<int> place {
					get {
						return this._get_place();
					}
				}
				
				public string[] opponents {
					get {
						return this._get_opponents();
					}
				}
				
				protected string[] _get_opponents() {
					return this._opponents;
				}
				
				
				protected System.Nullable<int> _get_place() {
					return this._place;
				}
				
				
				protected int _get_score() {
					return this._score;
				}
				
				
				protected System.Nullable<double> _get_scoreChangeTime() {
					return this._scoreChangeTime;
				}
				
				
				protected global::lanvetor.rambo.gameData.EventStartData _get_startData() {
					return this._startData;
				}
				
				
				protected System.Nullable<bool> _get_virtual() {
					return this._virtual;
				}
				
				
				/// <summary>
				/// Every field here is a leaf except startData. A path that goes deeper than one of
				/// the leaf fields throws instead of returning false, so a wrong path is reported
				/// rather than passed on.
				/// </summary>
				public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					string field = path.Pop();
					bool tmp = path.Count > 0;
					switch (field) {
						case "opponents":
						{
							if (!tmp) {
								// A null value clears opponents to null; otherwise the array is
								// copied in the same way as in the constructor.
								string[] tmp1 = null;
								if (value != default(object)) {
									global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
									int _g1 = a.length;
									string[] _g = new string[_g1];
									while (((_g1--) > 0)) {
										_g[_g1] = global::haxe.lang.Runtime.toString(a.__get(_g1));
									}
									
									tmp1 = _g;
								}
								
								this._opponents = tmp1;
								if (this.opponentsChanged != null) {
									this.opponentsChanged(this._opponents);
								}
							}
							 else {
								// Opponents is replaced only as a whole array; a path that reaches
								// into a single element is rejected here.
								throw new global::System.Exception("Invalid change dispatch: opponents");
							}
						}
						break;
						case "place":
						{
							if (!tmp) {
								// A null value clears place, so the nullable lets a change message
								// remove a place that was set before.
								this._place = ( (value == default(object)) ? ( default(int?) ) : ( ((int?) (global::haxe.lang.Runtime.toInt(value)) ) ) );
								if (this.placeChanged != null) {
									this.placeChanged(this._place);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: place");
							}
						}
						break;
						case "score":
						{
							if (!tmp) {
								// Score is not nullable, so a value is always converted with
								// Runtime.toInt rather than checked for null first.
								this._score = global::haxe.lang.Runtime.toInt(value);
								if (this.scoreChanged != null) {
									this.scoreChanged(this._score);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: score");
							}
						}
						break;
						case "scoreChangeTime":
						{
							if (!tmp) {
								this._scoreChangeTime = ( (value == default(object)) ? ( default(double?) ) : ( ((double?) (global::haxe.lang.Runtime.toDouble(value)) ) ) );
								if (this.scoreChangeTimeChanged != null) {
									this.scoreChangeTimeChanged(this._scoreChangeTime);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: scoreChangeTime");
							}
						}
						break;
						case "startData":
						{
							if (!tmp) {
								// A null value removes the start data; any other value builds a
								// new EventStartData from scratch instead of merging into the old
								// one.
								this._startData = ( (value == default(object)) ? ( ((global::lanvetor.rambo.gameData.EventStartData) (default(object)) ) ) : ( new global::lanvetor.rambo.gameData.EventStartData(((object) (value) )) ) );
								if (this.startDataChanged != null) {
									this.startDataChanged(this._startData);
								}
							}
							 else {
								// Example: a stack holding "startData" over "playerLevel" with
								// value 12 pops "startData" here, and the child pops "playerLevel"
								// and stores 12.
								this.startData.Dispatch(path, value);
							}
						}
						break;
						case "virtual":
						{
							if (!tmp) {
								this._virtual = ( (value == default(object)) ? ( default(bool?) ) : ( ((bool?) (global::haxe.lang.Runtime.toBool(value)) ) ) );
								if (this.virtualChanged != null) {
									this.virtualChanged(this._virtual);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: virtual");
							}
						}
						break;
						default:
						{
							// Unknown names go back on the stack so that an override or another
							// caller can still handle the path.
							path.Push(field);
							return false;
						}
					}
					
					return true;
				}
				
				/// <summary>
				/// Null when the constructor found no "opponents" field or a dispatch cleared it.
				/// </summary>
				protected string[] _opponents;
				
				protected int? _place;
				
				protected int _score;
				
				protected double? _scoreChangeTime;
				
				protected global::lanvetor.rambo.gameData.EventStartData _startData;
				
				protected bool? _virtual;
				
				private static global::System.Collections.Generic.Dictionary<string, int> __hx_lookup;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Start settings for an event: a parameters record from the defData namespace and a
			/// player level. Both are read unconditionally at construction.
			/// </summary>
			public class EventStartData : global::lanvetor.rambo.gameData.IDispatcher {
				/// <summary>
				/// The EventParameters instance is built from the nested "parameters" object, and
				/// Dispatch can route deeper changes into it.
				/// </summary>
				public EventStartData(object value) {
					this._parameters = new global::lanvetor.rambo.defData.EventParameters(global::haxe.lang.Runtime.getField(value, "parameters", 1367260842, true));
					this._playerLevel = ((int) (global::haxe.lang.Runtime.getField_f(value, "playerLevel", 2034350691, true)) );
				}
				
				public event global::System.Action<int> playerLevelChanged;
				public event global::System.Action<global::lanvetor.rambo.defData.EventParameters> parametersChanged;
				public int playerLevel {
					get {
						return this._get_playerLevel();
					}
				}
				
				public global::lanvetor.rambo.defData.EventParameters parameters {
					get {
						return this._get_parameters();
					}
				}
				
				protected global::lanvetor.rambo.defData.EventParameters _get_parameters() {
					return this._parameters;
				}
				
				
				protected int _get_playerLevel() {
					return this._playerLevel;
				}
				
				
				/// <summary>
				/// parameters is the only field that accepts deeper paths; playerLevel is a leaf
				/// and rejects them.
				/// </summary>
				public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					string field = path.Pop();
					bool tmp = path.Count > 0;
					switch (field) {
						case "parameters":
						{
							if (!tmp) {
								// Replacing parameters builds a new instance even when value is
								// null, unlike the optional records in EventData.
								this._parameters = new global::lanvetor.rambo.defData.EventParameters(((object) (value) ));
								if (this.parametersChanged != null) {
									this.parametersChanged(this._parameters);
								}
							}
							 else {
								// Deeper names go to the current EventParameters, whose Dispatch
								// handles the rest of the path.
								this.parameters.Dispatch(path, value);
							}
						}
						break;
						case "playerLevel":
						{
							if (!tmp) {
								this._playerLevel = global::haxe.lang.Runtime.toInt(value);
								if (this.playerLevelChanged != null) {
									this.playerLevelChanged(this._playerLevel);
								}
							}
							 else {
								// A path below playerLevel cannot be applied to an int, so it is
								// rejected with an exception.
								throw new global::System.Exception("Invalid change dispatch: playerLevel");
							}
						}
						break;
						default:
						{
							path.Push(field);
							return false;
						}
					}
					
					return true;
				}
				
				protected global::lanvetor.rambo.defData.EventParameters _parameters;
				
				protected int _playerLevel;
				
				private static global::System.Collections.Generic.Dictionary<string, int> __hx_lookup;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Holds two optional free-chest records, regular and unique; each is null until it is
			/// present in the source object or a dispatch supplies it.
			/// </summary>
			public class FreeChestData : global::lanvetor.rambo.gameData.IDispatcher {
				/// <summary>
				/// Both fields are checked with Reflect.hasField, so a source object that has only
				/// one chest leaves the other one null.
				/// </summary>
				public FreeChestData(object value) {
					if (global::haxe.root.Reflect.hasField(value, "regular")) {
						this._regular = new global::lanvetor.rambo.gameData.FreeChestData_regular(global::haxe.lang.Runtime.getField(value, "regular", 42488412, true));
					}
					
					if (global::haxe.root.Reflect.hasField(value, "unique")) {
						this._unique = new global::lanvetor.rambo.gameData.FreeChestData_unique(global::haxe.lang.Runtime.getField(value, "unique", 1670550289, true));
					}
					
				}
				
				public event global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_regular> regularChanged;
				public global::lanvetor.rambo.gameData.FreeChestData_regular regular {
					get {
						return this._get_regular();
					}
				}
				
				protected global::lanvetor.rambo.gameData.FreeChestData_regular _get_regular() {
					return this._regular;
				}
				
				
				public event global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_unique> uniqueChanged;
				public global::lanvetor.rambo.gameData.FreeChestData_unique unique {
					get {
						return this._get_unique();
					}
				}
				
				protected global::lanvetor.rambo.gameData.FreeChestData_unique _get_unique() {
					return this._unique;
				}
				
				
				public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					string field = path.Pop();
					bool tmp = path.Count > 0;
					// Only the "regular" and "unique" fields are known here. Any other segment is
					// pushed back and reported as unhandled.
					if (field == "regular") {
						if (!tmp) {
							// Null clears the regular chest; any other value replaces it with a
							// newly built FreeChestData_regular.
							this._regular = ( (value == default(object)) ? ( ((global::lanvetor.rambo.gameData.FreeChestData_regular) (default(object)) ) ) : ( new global::lanvetor.rambo.gameData.FreeChestData_regular(((object) (value) )) ) );
							if (this.regularChanged != null) {
								this.regularChanged(this._regular);
							}
						}
						 else {
							// Passes the remaining names to the existing regular chest; this needs
							// _regular to be non-null at that moment.
							this.regular.Dispatch(path, value);
						}
					}
					 else if (field == "unique") {
						if (!tmp) {
							this._unique = ( (value == default(object)) ? ( ((global::lanvetor.rambo.gameData.FreeChestData_unique) (default(object)) ) ) : ( new global::lanvetor.rambo.gameData.FreeChestData_unique(((object) (value) )) ) );
							if (this.uniqueChanged != null) {
								this.uniqueChanged(this._unique);
							}
						}
						 else {
							// Passes the remaining names to the existing unique chest record.
							this.unique.Dispatch(path, value);
						}
					}
					 else {
						path.Push(field);
						return false;
					}
					
					return true;
				}
				
				/// <summary>
				/// Set in the constructor or by Dispatch; null when no unique chest was present.
				/// </summary>
				protected global::lanvetor.rambo.gameData.FreeChestData_unique _unique;
				protected global::lanvetor.rambo.gameData.FreeChestData_regular _regular;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// One regular free chest: idx and time are always read, while claimCount and
			/// totalCount may be absent and then stay null.
			/// </summary>
			public class FreeChestData_regular : global::lanvetor.rambo.gameData.IDispatcher {
				public FreeChestData_regular(object value) {
					if (global::haxe.root.Reflect.hasField(value, "claimCount")) {
						this._claimCount = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "claimCount", 126264243, true))) );
					}
					
					// The double from getField_f is cast to int, so a fractional idx is truncated
					// toward zero.
					this._idx = ((int) (global::haxe.lang.Runtime.getField_f(value, "idx", 5243965, true)) );
					// time stays a double with no conversion; its unit is whatever the source
					// object uses.
					this._time = global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true);
					if (global::haxe.root.Reflect.hasField(value, "totalCount")) {
						this._totalCount = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "totalCount", 1359231595, true))) );
					}
					
				}
				
				public event global::System.Action<System.Nullable<int>> totalCountChanged;
				public event global::System.Action<double> timeChanged;
				public event global::System.Action<int> idxChanged;
				public event global::System.Action<System.Nullable<int>> claimCountChanged;
				public System.Nullable<int> totalCount {
					get {
						return this._get_totalCount();
					}
				}
				
				public double time {
					get {
						return this._get_time();
					}
				}
				
				public int idx {
					get {
						return this._get_idx();
					}
				}
				
				public System.Nullable<int> claimCount {
					get {
						return this._get_claimCount();
					}
				}
				
				protected System.Nullable<int> _get_claimCount() {
					return this._claimCount;
				}
				
				
				protected int _get_idx() {
					return this._idx;
				}
				
				
				protected double _get_time() {
					return this._time;
				}
				
				
				protected System.Nullable<int> _get_totalCount() {
					return this._totalCount;
				}
				
				
				/// <summary>
				/// All four fields are leaves, so any path longer than one name below this record
				/// throws instead of returning false.
				/// </summary>
				public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					string field = path.Pop();
					bool tmp = path.Count > 0;
					switch (field) {
						case "claimCount":
						{
							if (!tmp) {
								// A null value clears claimCount, which the nullable type can
								// represent; idx and time have no such case.
								this._claimCount = ( (value == default(object)) ? ( default(int?) ) : ( ((int?) (global::haxe.lang.Runtime.toInt(value)) ) ) );
								if (this.claimCountChanged != null) {
									this.claimCountChanged(this._claimCount);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: claimCount");
							}
						}
						break;
						case "idx":
						{
							if (!tmp) {
								this._idx = global::haxe.lang.Runtime.toInt(value);
								if (this.idxChanged != null) {
									this.idxChanged(this._idx);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: idx");
							}
						}
						break;
						case "time":
						{
							if (!tmp) {
								this._time = global::haxe.lang.Runtime.toDouble(value);
								if (this.timeChanged != null) {
									this.timeChanged(this._time);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: time");
							}
						}
						break;
						case "totalCount":
						{
							if (!tmp) {
								this._totalCount = ( (value == default(object)) ? ( default(int?) ) : ( ((int?) (global::haxe.lang.Runtime.toInt(value)) ) ) );
								if (this.totalCountChanged != null) {
									this.totalCountChanged(this._totalCount);
								}
							}
							 else {
								throw new global::System.Exception("Invalid change dispatch: totalCount");
							}
						}
						break;
						default:
						{
							path.Push(field);
							return false;
						}
					}
					
					return true;
				}
				
				protected System.Nullable<int> _claimCount;
				
				protected int _idx;
				
				protected double _time;
				
				protected System.Nullable<int> _totalCount;
				
				private static global::System.Collections.Generic.Dictionary<string, int> __hx_lookup;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Root game state: map and self are always present, and owner is optional. Every field
			/// is a nested record that accepts deeper paths through its own Dispatch.
			/// </summary>
			public class GameData : global::lanvetor.rambo.gameData.IDispatcher {
				/// <summary>
				/// map and self are read without a presence check, while owner is created only when
				/// the source has that field and otherwise stays null.
				/// </summary>
				public GameData(object value) {
					this._map = new global::lanvetor.rambo.gameData.MapData(global::haxe.lang.Runtime.getField(value, "map", 5442204, true));
					if (global::haxe.root.Reflect.hasField(value, "owner")) {
						this._owner = new global::lanvetor.rambo.gameData.OwnerData(global::haxe.lang.Runtime.getField(value, "owner", 947296307, true));
					}
					
					this._self = new global::lanvetor.rambo.gameData.PlayerData(global::haxe.lang.Runtime.getField(value, "self", 1280347020, true));
				}
				
				public event global::System.Action<global::lanvetor.rambo.gameData.PlayerData> selfChanged;
				public event global::System.Action<global::lanvetor.rambo.gameData.OwnerData> ownerChanged;
				public event global::System.Action<global::lanvetor.rambo.gameData.MapData> mapChanged;
				public global::lanvetor.rambo.gameData.PlayerData self {
					get {
						return this._get_self();
					}
				}
				
				public global::lanvetor.rambo.gameData.OwnerData owner {
					get {
						return this._get_owner();
					}
				}
				
				public global::lanvetor.rambo.gameData.MapData map {
					get {
						return this._get_map();
					}
				}
				
				protected global::lanvetor.rambo.gameData.MapData _get_map() {
					return this._map;
				}
				
				
				protected global::lanvetor.rambo.gameData.OwnerData _get_owner() {
					return this._owner;
				}
				
				
				protected global::lanvetor.rambo.gameData.PlayerData _get_self() {
					return this._self;
				}
				
				
				/// <summary>
				/// Any path into the game state begins here; for example "self" over further names
				/// goes on into PlayerData.Dispatch.
				/// </summary>
				public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					string field = path.Pop();
					bool tmp = path.Count > 0;
					switch (field) {
						case "map":
						{
							if (!tmp) {
								// map is always rebuilt from value, without the null check that
								// owner gets.
								this._map = new global::lanvetor.rambo.gameData.MapData(((object) (value) ));
								if (this.mapChanged != null) {
									this.mapChanged(this._map);
								}
							}
							 else {
								this.map.Dispatch(path, value);
							}
						}
						break;
						case "owner":
						{
							if (!tmp) {
								// Only owner turns a null value back into a null field, matching
								// the fact that it may be absent at construction.
								this._owner = ( (value == default(object)) ? ( ((global::lanvetor.rambo.gameData.OwnerData) (default(object)) ) ) : ( new global::lanvetor.rambo.gameData.OwnerData(((object) (value) )) ) );
								if (this.ownerChanged != null) {
									this.ownerChanged(this._owner);
								}
							}
							 else {
								// Routing into owner depends on an owner record being present at
								// that moment.
								this.owner.Dispatch(path, value);
							}
						}
						break;
						case "self":
						{
							if (!tmp) {
								// Replacing self swaps in a new PlayerData instance; handlers that
								// held the old one keep old data.
								this._self = new global::lanvetor.rambo.gameData.PlayerData(((object) (value) ));
								if (this.selfChanged != null) {
									this.selfChanged(this._self);
								}
							}
							 else {
								this.self.Dispatch(path, value);
							}
						}
						break;
						default:
						{
							path.Push(field);
							return false;
						}
					}
					
					return true;
				}
				
				protected global::lanvetor.rambo.gameData.MapData _map;
				
				protected global::lanvetor.rambo.gameData.OwnerData _owner;
				
				protected global::lanvetor.rambo.gameData.PlayerData _self;
				
				private static global::System.Collections.Generic.Dictionary<string, int> __hx_lookup;
			}
		}
	}
}


namespace lanvetor {
	namespace rambo {
		namespace gameData {
			/// <summary>
			/// Adds a gem duration and an optional gem end time to ProductSaleCachedData, and
			/// handles their changes after the base class has tried its own fields.
			/// </summary>
			public class GemSaleCachedData : global::lanvetor.rambo.gameData.ProductSaleCachedData, global::lanvetor.rambo.gameData.IDispatcher {
				/// <summary>
				/// The base constructor reads the shared sale fields from value first; then the gem
				/// fields are read from the same object.
				/// </summary>
				public GemSaleCachedData(object value) : base(((object) (value) )) {
					// gemDuration is required and stored as a double; gemEndTime below stays null
					// when absent.
					this._gemDuration = global::haxe.lang.Runtime.getField_f(value, "gemDuration", 1978135299, true);
					if (global::haxe.root.Reflect.hasField(value, "gemEndTime")) {
						this._gemEndTime = ((double?) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "gemEndTime", 1847717049, true))) );
					}
					
				}
				
				public event global::System.Action<double?> gemEndTimeChanged;
				public event global::System.Action<double> gemDurationChanged;
				public double gemDuration {
					get {
						return this._get_gemDuration();
					}
				}
				
				public double? gemEndTime {
					get {
						return this._get_gemEndTime();
					}
				}
				
				protected double _get_gemDuration() {
					return this._gemDuration;
				}
				
				
				protected double? _get_gemEndTime() {
					return this._gemEndTime;
				}
				
				
				/// <summary>
				/// Base fields take priority: a name that the base handles is never checked against
				/// the gem fields.
				/// </summary>
				public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
					// If the base returns false it must have left the path stack unchanged, since
					// the next step pops the same name again.
					if (base.Dispatch(path, value)) {
						return true;
					}
					 else {
						string field = path.Pop();
						bool tmp = path.Count > 0;
						switch (field) {
							case "gemDuration":
							{
								if (!tmp) {
									this._gemDuration = global::haxe.lang.Runtime.toDouble(value);
									if (this.gemDurationChanged != null) {
										this.gemDurationChanged(this._gemDuration);
									}
								}
								 else {
									throw new global::System.Exception("Invalid change dispatch: gemDuration");
								}
							}
							break;
							case "gemEndTime":
							{
								if (!tmp) {
									// A null value clears the end time, so an end time set earlier
									// can be removed by a change message.
									this._gemEndTime = ( (value == default(object)) ? ( default(double?) ) : ( ((double?) (global::haxe.lang.Runtime.toDouble(value)) ) ) );
									if (this.gemEndTimeChanged != null) {
										this.gemEndTimeChanged(this._gemEndTime);
									}
								}
								 else {
									throw new global::System.Exception("Invalid change dispatch: gemEndTime");
								}
							}
							break;
							default:
							{
								// Returning false with the name restored lets a caller further up
								// the chain try this path elsewhere.
								path.Push(field);
								return false;
							}
						}
						
						return true;
					}
				}
				
				protected double _gemDuration;
				
				protected double? _gemEndTime;
				
				private static global::System.Collections.Generic.Dictionary<string, int> __hx_lookup;
			}
		}
	}
}
