using System;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Auto generated bindable class for haxe.rambo.data.DuelClubBattleData
	/// </summary>
	public class DuelClubBattleData : IDispatcher {
		protected string _gameId;
		
		/// <summary>
		/// DuelClubBattleData class constructor.
		/// </summary>
		/// <param name="value">Object with values for bootstrapping.</param>
		public DuelClubBattleData(object value) {
			_gameId = Runtime.toString(Runtime.getField(value, "gameId", 1358533741, true));
		}
		
		public event Action<string> gameIdChanged;
		
		public string gameId {
			get {
				return _get_gameId();
			}
		}
		
		protected string _get_gameId() {
			return _gameId;
		}
		
		/// <summary>
		/// Bindable dispatch implementation.
		/// </summary>
		/// <param name="path">Reverse-order path to the change.</param>
		/// <param name="value">The new value to be set.</param>
		/// <returns>Whether the path reached a change setter in this instance</return>
		public virtual bool Dispatch(Stack<string> path, object value) {
			// This class only handles "gameId"; any other segment is handed back to the caller
			// unconsumed.
			string __hx_str = path.Pop();
			bool goDeeper = path.Count > 0;
			switch (__hx_str) {
			case "gameId":
				if (!goDeeper) {
					// The event passes the stored copy, so handlers and the property getter agree
					// on the value.
					_gameId = global::haxe.lang.Runtime.toString(value);
					if (gameIdChanged != null) {
						gameIdChanged(_gameId);
					}
				} else {
					// A string field has no children, so a deeper path means the change path is
					// malformed.
					throw new Exception("Invalid change dispatch: gameId");
				}
				break;
			default:
				path.Push(__hx_str);
				return false;
			}
			return true;
		}
	}
}
