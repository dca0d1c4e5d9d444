/*
 * Holds two keyed collections, gift storage mapping keys to reward definitions and last gift times
 * mapping keys to numbers, built from a loosely typed object and then kept current by Dispatch. A
 * change arrives as a path stack plus a value. A one-segment path replaces the whole collection
 * and raises its changed event. A longer path is passed down to that collection's own Dispatch.
 */
using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.DailyGiftData
	/// </summary>
	public class DailyGiftData : IDispatcher {
		protected DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef> _giftStorage;
		protected DispatchingDictionary<string, double, Nullable<double>> _lastGiftTime;
		
		/// <summary>
		/// DailyGiftData class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public DailyGiftData(object value) {
			// giftStorage is optional: when the field is absent the collection stays null, whereas
			// lastGiftTime below is always built.
			if (haxe.root.Reflect.hasField(value, "giftStorage")) {
				// Keys are kept as given, and each raw value becomes a CommonRewardDef through
				// ChildClassFactory by type name.
				this._giftStorage = new DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef>((k) => {
						return k;
				}, (v) => { return (global::lanvetor.rambo.defData.CommonRewardDef) global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonRewardDef", v);
				}, Runtime.getField(value, "giftStorage", 1091429675, true));
			}
			this._lastGiftTime = new DispatchingDictionary<string, double, Nullable<double>>((k1) => {
					return k1;
			}, (v1) => { return global::haxe.lang.Runtime.toDouble(v1);
			}, Runtime.getField(value, "lastGiftTime", 1038335123, true));
		}
		
		public event Action<DispatchingDictionary<string, double, Nullable<double>>> lastGiftTimeChanged;
		
		public event Action<DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef>> giftStorageChanged;
		
		public DispatchingDictionary<string, double, Nullable<double>> lastGiftTime {
			get {
				return _get_lastGiftTime();
			}
		}
		
		public DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef> giftStorage {
			get {
				return _get_giftStorage();
			}
		}
		
		protected DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef> _get_giftStorage() {
			return _giftStorage;
		}
		
		protected DispatchingDictionary<string, double, Nullable<double>> _get_lastGiftTime() {
			return _lastGiftTime;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			string __hx_str = path.Pop();
			// goDeeper is true when segments remain after the popped one. For example, a stack
			// holding "lastGiftTime" above "k" pops "lastGiftTime", leaves one segment, and
			// forwards the change with only "k" on the stack.
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "giftStorage":
				if (!goDeeper) {
					// A null value sets giftStorage to null instead of building an empty
					// collection, and handlers then receive null.
					this._giftStorage = value == null ? default(DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef>) : new DispatchingDictionary<string, lanvetor.rambo.defData.CommonRewardDef, lanvetor.rambo.defData.CommonRewardDef>((k2) => {
							return k2;
					}, (v2) => { return (global::lanvetor.rambo.defData.CommonRewardDef) global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonRewardDef", v2);
					}, value);
					if (giftStorageChanged != null) {
						giftStorageChanged(_giftStorage);
					}
				} else {
					// Forwarding needs giftStorage to be non-null; the nested result is not
					// checked, and this method still returns true.
					giftStorage.Dispatch(path, value);
				}
				break;
			case "lastGiftTime":
				if (!goDeeper) {
					// Unlike giftStorage, there is no null check here: the value is always handed
					// to a new collection.
					this._lastGiftTime = new DispatchingDictionary<string, double, Nullable<double>>((k1) => {
							return k1;
					}, (v1) => { return global::haxe.lang.Runtime.toDouble(v1);
					}, value);
					if (lastGiftTimeChanged != null) {
						lastGiftTimeChanged(_lastGiftTime);
					}
				} else {
					lastGiftTime.Dispatch(path, value);
				}
				break;
			default:
				// An unknown segment is pushed back so the caller's stack is unchanged and another
				// dispatcher can try it.
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
