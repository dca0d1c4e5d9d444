using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.CreateClanCarrierServiceData
	/// </summary>
	public class CreateClanCarrierServiceData : IDispatcher {
		protected string _mapId;
		
		/// <summary>
		/// CreateClanCarrierServiceData class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public CreateClanCarrierServiceData(object value) {
			_mapId = Runtime.toString(Runtime.getField(value, "mapId", 52439447, true));
		}
		
		public event Action<string> mapIdChanged;
		
		public string mapId {
			get {
				return _get_mapId();
			}
		}
		
		protected string _get_mapId() {
			return _mapId;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			// The top of the stack is the segment for this level; it is popped here and pushed
			// back only when no case matches.
			string __hx_str = path.Pop();
			// Any segments left mean the change targets something inside this field rather than
			// the field itself.
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "mapId":
				if (!goDeeper) {
					_mapId = global::haxe.lang.Runtime.toString(value);
					if (mapIdChanged != null) {
						mapIdChanged(_mapId);
					}
				} else {
					// A string has no children, so a deeper path is rejected instead of being
					// silently dropped.
					throw new Exception("Invalid change dispatch: mapId");
				}
				break;
			default:
				// Restoring the segment leaves the path untouched, so the caller can offer it to
				// another dispatcher.
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
