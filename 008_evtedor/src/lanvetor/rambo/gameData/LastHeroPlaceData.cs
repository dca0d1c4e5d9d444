/*
 * Holds a hero id and a map vector read from a loosely typed object, and keeps them current from
 * change messages that arrive as a path of field names. The constructor copies whichever fields
 * are present. Dispatch then pops one path segment and either replaces a value and raises its
 * event, or hands the rest of the path to the coords vector.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The hero last placed on a global map cell.
	/// </summary>
	public class LastHeroPlaceData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Both fields are optional: a missing key leaves the id at 0 and the vector null.
		/// </summary>
		public LastHeroPlaceData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "heroId"))
			{
				this._heroId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "coords"))
			{
				this._coords = new global::lanvetor.rambo.vector.Vector(global::haxe.lang.Runtime.getField(value, "coords", 1216652318, true));
			}
			
		}
		
		public event global::System.Action<int> heroIdChanged;
		public int heroId { get { return this._get_heroId(); } }
		protected int _get_heroId() { return this._heroId; }
		
		public event global::System.Action<global::lanvetor.rambo.vector.Vector> coordsChanged;
		public global::lanvetor.rambo.vector.Vector coords { get { return this._get_coords(); } }
		protected global::lanvetor.rambo.vector.Vector _get_coords() { return this._coords; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when segments remain below this field, meaning the change targets something
			// inside the field rather than the field itself.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "heroId":
				{
					if (!tmp)
					{
						this._heroId = global::haxe.lang.Runtime.toInt(value);
						if (this.heroIdChanged != null)
						{
							this.heroIdChanged(this._heroId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: heroId");
					}
				}
				break;
				case "coords":
				{
					if (!tmp)
					{
						this._coords = ( (value == default(object)) ? null : new global::lanvetor.rambo.vector.Vector(value) );
						if (this.coordsChanged != null)
						{
							this.coordsChanged(this._coords);
						}
					}
					else
					{
						// Passes the remaining path on, so coords must already exist; no
						// coordsChanged event is raised for changes inside the vector.
						this.coords.Dispatch(path, value);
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
		
		protected int _heroId;
		protected global::lanvetor.rambo.vector.Vector _coords;
	}
}
