/*
 * Holds a subscription change record that pairs a SubscriptionChangeData with a features map
 * wrapped in DispatchingDictionary<string, int, int?>. The constructor builds both from a raw
 * object. It gives the dictionary two delegates taken from shared function objects, which are
 * created on first use and then reused through their static __hx_current fields. Dispatch replaces
 * changeData or features and raises the matching event, or forwards a longer path into the
 * existing child; for features, that is the dictionary's own Dispatch.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	public class SubscriptionChangeRecord : global::lanvetor.rambo.gameData.IDispatcher {
		
		public SubscriptionChangeRecord(object @value){
			unchecked {
				// changeData is required here: it is built without a presence test.
				this._changeData = new global::lanvetor.rambo.gameData.SubscriptionChangeData(global::haxe.lang.Runtime.getField(@value, "changeData", 481070010, true));
				// The function object is looked up in its static __hx_current slot and created
				// only if that slot is still null. From then on, every record reuses that one
				// instance instead of allocating a new one per construction.
				global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun_0 keyAccessor = global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun_0.__hx_current;
				if (( keyAccessor == null )) {
					keyAccessor = new global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun_0();
					global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun_0.__hx_current = keyAccessor;
				}
				
				global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun keyFactory = global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun.__hx_current;
				if (( keyFactory == null )) {
					keyFactory = new global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun();
					global::lanvetor.rambo.gameData.SubscriptionChangeRecord_new_711__Fun.__hx_current = keyFactory;
				}
				
				// The two delegates are passed as Func<string, string> and Func<object, int>,
				// together with the raw features object. The dictionary receives them as
				// constructor arguments, and this record does not call them itself.
				this._features = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(keyAccessor.Delegate), new global::System.Func<object, int>(keyFactory.Delegate), global::haxe.lang.Runtime.getField(@value, "features", 316108029, true));
			}
		}
		#pragma warning restore 105
		
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> featuresChanged;
		public event global::System.Action<global::lanvetor.rambo.gameData.SubscriptionChangeData> changeDataChanged;
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _features;
		/// <summary>
		/// features
		/// </summary>
		public global::lanvetor.DispatchingDictionary<string, int, int?> features {
			get { return this._get_features(); }
		}
		
		
		protected global::lanvetor.rambo.gameData.SubscriptionChangeData _changeData;
		/// <summary>
		/// changeData
		/// </summary>
		public global::lanvetor.rambo.gameData.SubscriptionChangeData changeData {
			get { return this._get_changeData(); }
		}
		
		
		/// <summary>
		/// Pops one name. Both changeData and features accept nested paths, which go to the current
		/// child and require it to be non-null. With no names left, the child is rebuilt from the
		/// value. Unknown names are pushed back and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @value) {
			unchecked {
				string id = path.Pop();
				bool _tmp = path.Count > 0;
				switch (id) {
					case "changeData":{
						if (_tmp) {
							this.changeData.Dispatch(path, @value);
						} else {
							// There is no null branch: a null value still reaches the
							// SubscriptionChangeData constructor.
							this._changeData = new global::lanvetor.rambo.gameData.SubscriptionChangeData(@value);
							if (( this.changeDataChanged != default(global::System.Action<global::lanvetor.rambo.gameData.SubscriptionChangeData>) )) {
								unchecked {
									this.changeDataChanged(this._changeData);
								}
							}
							
						}
						
					}
					break;
					
					
					case "features":{
						if (_tmp) {
							this.features.Dispatch(path, @value);
						} else {
							// Rebuilding features uses the Dispatch_711 function classes, not the
							// ones the constructor uses. Each is cached in its own __hx_current
							// slot in the same way.
							global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun_0 keyAccessor = global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun_0.__hx_current;
							if (( keyAccessor == null )) {
								keyAccessor = new global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun_0();
								global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun_0.__hx_current = keyAccessor;
							}
							
							global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun keyFactory = global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun.__hx_current;
							if (( keyFactory == null )) {
								keyFactory = new global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun();
								global::lanvetor.rambo.gameData.SubscriptionChangeRecord_Dispatch_711__Fun.__hx_current = keyFactory;
							}
							
							// A fresh dictionary is built from the value, so entries held by the
							// previous features map do not carry over.
							this._features = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(keyAccessor.Delegate), new global::System.Func<object, int>(keyFactory.Delegate), @value);
							if (( this.featuresChanged != default(global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>>) )) {
								unchecked {
									// Handlers receive the new dictionary instance. Code still
									// holding the previous dictionary keeps a map that this record
									// no longer updates.
									this.featuresChanged(this._features);
								}
							}
							
						}
						
					}
					break;
					
					
					default:{
						path.Push(id);
						 return false;
					}
					
				}
				
				return true;
			}
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_features() {
			unchecked {
				return this._features;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.SubscriptionChangeData _get_changeData() {
			unchecked {
				return this._changeData;
			}
		}
		
	}
}
