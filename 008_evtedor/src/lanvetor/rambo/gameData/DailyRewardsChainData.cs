/*
 * Keeps the state of a daily reward chain: claimed ids as an int array, a last update time and a
 * streak count. These are read from a loosely typed object at construction and replaced later by
 * Dispatch. Every field is a leaf, so Dispatch accepts only a one-segment path. It sets the field
 * and then raises its changed event with the new value. A longer path throws.
 */
using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.DailyRewardsChainData
	/// </summary>
	public class DailyRewardsChainData : IDispatcher {
		protected int[] _claimedIds;
		protected double _lastUpdateTime;
		protected int _streakCount;
		
		/// <summary>
		/// DailyRewardsChainData class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public DailyRewardsChainData(object value) {
			{
				haxe.root.Array<object> _g = ((haxe.root.Array<object>) (Runtime.getField(value, "claimedIds", 331323421, true)) );
				int _g1 = _g.length;
				int[] _g2 = new int[_g1];
				// Copies backward: for a source of length 3 the loop fills indices 2, 1, 0, so the
				// order is kept, and an empty source gives an empty array. Each element goes
				// through Runtime.toInt.
				while (_g1-- > 0) {
					_g2[_g1] = ((int) (Runtime.toInt(_g.__get(_g1))) );
				}
				_claimedIds = _g2;
			}
			_lastUpdateTime = ((double) (Runtime.getField_f(value, "lastUpdateTime", 2033732780, true)) );
			// The field is read as a double and cast to int, which drops any fraction, so 4.7
			// becomes 4.
			_streakCount = ((int) (Runtime.getField_f(value, "streakCount", 1836226417, true)) );
		}
		
		public event Action<int> streakCountChanged;
		
		public event Action<double> lastUpdateTimeChanged;
		
		public event Action<int[]> claimedIdsChanged;
		
		public int streakCount {
			get {
				return _get_streakCount();
			}
		}
		
		public double lastUpdateTime {
			get {
				return _get_lastUpdateTime();
			}
		}
		
		public int[] claimedIds {
			get {
				return _get_claimedIds();
			}
		}
		
		protected int[] _get_claimedIds() {
			return _claimedIds;
		}
		
		protected double _get_lastUpdateTime() {
			return _lastUpdateTime;
		}
		
		protected int _get_streakCount() {
			return _streakCount;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			string __hx_str = path.Pop();
			// With no segments left, the popped name is the field to set here; any remaining
			// segment would point inside a field that has no nested dispatcher.
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "claimedIds":
				if (!goDeeper) {
					haxe.root.Array<object> _g = ((haxe.root.Array<object>) (value) );
					int _g1 = _g.length;
					int[] _g2 = new int[_g1];
					while (_g1-- > 0) {
						_g2[_g1] = ((int) (Runtime.toInt(_g.__get(_g1))) );
					}
					// A new array replaces the old one, so an array reference a handler kept from
					// an earlier event is not updated.
					_claimedIds = _g2;
					if (claimedIdsChanged != null) {
						claimedIdsChanged(_claimedIds);
					}
				} else {
					// These fields have no nested dispatcher, so a path that goes past them is
					// rejected instead of being ignored.
					throw new Exception("Invalid change dispatch: claimedIds");
				}
				break;
			case "lastUpdateTime":
				if (!goDeeper) {
					_lastUpdateTime = global::haxe.lang.Runtime.toDouble(value);
					if (lastUpdateTimeChanged != null) {
						lastUpdateTimeChanged(_lastUpdateTime);
					}
				} else {
					throw new Exception("Invalid change dispatch: lastUpdateTime");
				}
				break;
			case "streakCount":
				if (!goDeeper) {
					_streakCount = global::haxe.lang.Runtime.toInt(value);
					if (streakCountChanged != null) {
						streakCountChanged(_streakCount);
					}
				} else {
					throw new Exception("Invalid change dispatch: streakCount");
				}
				break;
			default:
				// Pushing the segment back leaves the stack as it was received, and false tells
				// the caller nothing matched here.
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
