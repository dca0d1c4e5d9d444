/*
 * Holds the map a pending district presents next, as two strings: a map id and a location. Each is
 * read from the source object only when present. Dispatch overwrites one of them for a one-segment
 * path and raises its Changed event. These are leaf fields, so longer paths throw.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The map a district of the clan war's first period puts up next: the base and its location.
	/// </summary>
	public class ClanWarFirstPeriodDistrictState_pending_currentMap : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarFirstPeriodDistrictState_pending_currentMap(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "mapId"))
			{
				// Both fields pass through the runtime's string conversion, so they are stored as
				// strings whatever the source value's type.
				this._mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mapId", 52439447, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "location"))
			{
				this._location = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "location", 1699114549, true));
			}
			
		}
		
		public event global::System.Action<string> mapIdChanged;
		public string mapId { get { return this._get_mapId(); } }
		protected string _get_mapId() { return this._mapId; }
		
		public event global::System.Action<string> locationChanged;
		public string location { get { return this._get_location(); } }
		protected string _get_location() { return this._location; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when segments remain beneath the field name. No field here can take them, so
			// both cases throw.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "mapId":
				{
					if (!tmp)
					{
						// The string is stored first and then sent to mapIdChanged, so handlers
						// see the same value through the property.
						this._mapId = global::haxe.lang.Runtime.toString(value);
						if (this.mapIdChanged != null)
						{
							this.mapIdChanged(this._mapId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: mapId");
					}
				}
				break;
				case "location":
				{
					if (!tmp)
					{
						this._location = global::haxe.lang.Runtime.toString(value);
						if (this.locationChanged != null)
						{
							this.locationChanged(this._location);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: location");
					}
				}
				break;
				default:
				{
					// An unmatched name is put back on the stack before false is returned.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _mapId;
		protected string _location;
	}
}
