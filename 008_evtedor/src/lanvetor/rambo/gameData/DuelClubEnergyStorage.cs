using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.DuelClubEnergyStorage
	/// </summary>
	public class DuelClubEnergyStorage : IDispatcher {
		protected int _amount;
		protected Nullable<double> _lastUpdateTime;
		
		/// <summary>
		/// DuelClubEnergyStorage class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public DuelClubEnergyStorage(object value) {
			// The amount is required and truncated to an int. lastUpdateTime is optional and has
			// no value when the field is absent.
			_amount = ((int) (Runtime.getField_f(value, "amount", 1426264536, true)) );
			if (haxe.root.Reflect.hasField(value, "lastUpdateTime")) {
				this._lastUpdateTime = ((Nullable<double>) (Runtime.toDouble(Runtime.getField(value, "lastUpdateTime", 2033732780, true))) );
			}
		}
		
		public event Action<Nullable<double>> lastUpdateTimeChanged;
		
		public event Action<int> amountChanged;
		
		public Nullable<double> lastUpdateTime {
			get {
				return _get_lastUpdateTime();
			}
		}
		
		public int amount {
			get {
				return _get_amount();
			}
		}
		
		protected int _get_amount() {
			return _amount;
		}
		
		protected Nullable<double> _get_lastUpdateTime() {
			return _lastUpdateTime;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			string __hx_str = path.Pop();
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "amount":
				if (!goDeeper) {
					_amount = global::haxe.lang.Runtime.toInt(value);
					if (amountChanged != null) {
						amountChanged(_amount);
					}
				} else {
					// The amount is a scalar, so any deeper path is rejected.
					throw new Exception("Invalid change dispatch: amount");
				}
				break;
			case "lastUpdateTime":
				if (!goDeeper) {
					// A null value clears the time to "no value", which lets readers tell "never
					// updated" apart from a time of zero.
					_lastUpdateTime = value == null ? default(Nullable<double>) : ((Nullable<double>) (global::haxe.lang.Runtime.toDouble(value)) );
					if (lastUpdateTimeChanged != null) {
						lastUpdateTimeChanged(_lastUpdateTime);
					}
				} else {
					throw new Exception("Invalid change dispatch: lastUpdateTime");
				}
				break;
			default:
				// The segment is pushed back so a parent dispatcher sees the path exactly as it
				// passed it in.
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
