using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.CustomColorsData
	/// </summary>
	public class CustomColorsData : IDispatcher {
		protected bool _recolorChatMessage;
		
		/// <summary>
		/// CustomColorsData class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public CustomColorsData(object value) {
			_recolorChatMessage = Runtime.toBool(Runtime.getField(value, "recolorChatMessage", 980315871, true));
		}
		
		public event Action<bool> recolorChatMessageChanged;
		
		public bool recolorChatMessage {
			get {
				return _get_recolorChatMessage();
			}
		}
		
		protected bool _get_recolorChatMessage() {
			return _recolorChatMessage;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			// The segment is popped here and restored in the default case if no field of this
			// class claims it.
			string __hx_str = path.Pop();
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "recolorChatMessage":
				if (!goDeeper) {
					// The new value is stored before the event fires, so handlers that read the
					// property see the updated flag.
					_recolorChatMessage = Runtime.toBool(value);
					if (recolorChatMessageChanged != null) {
						recolorChatMessageChanged(_recolorChatMessage);
					}
				} else {
					// A flag has no nested fields, so any longer path is treated as malformed.
					throw new Exception("Invalid change dispatch: recolorChatMessage");
				}
				break;
			default:
				// Returning false with the segment pushed back leaves the stack unchanged for the
				// caller.
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
