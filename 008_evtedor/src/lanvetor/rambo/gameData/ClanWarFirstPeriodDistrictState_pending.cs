/*
 * Holds a district still in progress: the current map, a nested object with its own fields, and a
 * win count. Construction reads each key only when it is present. Dispatch replaces currentMap
 * whole or sends deeper paths into it, and it sets winCount directly. Each direct write raises its
 * Changed event after storing the value.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A district still to be won: the map up next and the bases won so far.
	/// </summary>
	public class ClanWarFirstPeriodDistrictState_pending : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarFirstPeriodDistrictState_pending(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "currentMap"))
			{
				// currentMap wraps the source sub-object in its own class, which then reads mapId
				// and location from it.
				this._currentMap = new global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap(global::haxe.lang.Runtime.getField(value, "currentMap", 1194184675, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "winCount"))
			{
				// winCount is a plain int, so when the key is missing it stays 0.
				this._winCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "winCount", 2106795795, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap> currentMapChanged;
		public global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap currentMap { get { return this._get_currentMap(); } }
		protected global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap _get_currentMap() { return this._currentMap; }
		
		public event global::System.Action<int> winCountChanged;
		public int winCount { get { return this._get_winCount(); } }
		protected int _get_winCount() { return this._winCount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "currentMap":
				{
					if (!tmp)
					{
						// A null clears the current map. Otherwise a fresh object replaces the old
						// one, and listeners on the old object stop receiving updates.
						this._currentMap = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap(value) );
						if (this.currentMapChanged != null)
						{
							this.currentMapChanged(this._currentMap);
						}
					}
					else
					{
						// For example, currentMap then mapId on the stack updates just the map id
						// inside the existing object, so that object must already be set.
						this.currentMap.Dispatch(path, value);
					}
				}
				break;
				case "winCount":
				{
					if (!tmp)
					{
						// The value goes through toInt and is stored. Then winCountChanged fires
						// with it.
						this._winCount = global::haxe.lang.Runtime.toInt(value);
						if (this.winCountChanged != null)
						{
							this.winCountChanged(this._winCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: winCount");
					}
				}
				break;
				default:
				{
					// The unknown name is pushed back and false is returned.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending_currentMap _currentMap;
		protected int _winCount;
	}
}
