/*
 * Holds the player's state in the first period of a clan war: an optional rating and end time, a
 * district map keyed by int, a resource map keyed by string, and a level index. The constructor
 * reads each key only when the source object has it. Dispatch sets scalar fields from one-segment
 * paths. For the two maps it either replaces the whole map or, on longer paths, forwards the rest
 * to the existing map, which resolves the key itself. Each direct write raises the field's Changed
 * event after the field is stored.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The player's part in the first period of a clan war.
	/// </summary>
	public class ClanWarFirstPeriod : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarFirstPeriod(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "rating"))
			{
				// Rating stays null when it is absent or null. Otherwise it is converted to int.
				this._rating = ( (global::haxe.lang.Runtime.getField(value, "rating", 998913053, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rating", 998913053, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				// endTime here is nullable, so a null in the source gives no time rather than a
				// number.
				this._endTime = ( (global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "districts"))
			{
				// District keys arrive as strings and are parsed to ints. For example, the key "3"
				// becomes 3. Each value becomes a ClanWarFirstPeriodDistrict.
				this._districts = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict(v), global::haxe.lang.Runtime.getField(value, "districts", 1424561189, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resources"))
			{
				// Resource keys stay strings, and each amount is converted to an int.
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levelIndex"))
			{
				// levelIndex is a plain int, so when the key is missing it keeps the field default
				// of 0.
				this._levelIndex = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "levelIndex", 497972974, true));
			}
			
		}
		
		public event global::System.Action<int?> ratingChanged;
		public int? rating { get { return this._get_rating(); } }
		protected int? _get_rating() { return this._rating; }
		
		public event global::System.Action<double?> endTimeChanged;
		public double? endTime { get { return this._get_endTime(); } }
		protected double? _get_endTime() { return this._endTime; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict>> districtsChanged;
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict> districts { get { return this._get_districts(); } }
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict> _get_districts() { return this._districts; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public event global::System.Action<int> levelIndexChanged;
		public int levelIndex { get { return this._get_levelIndex(); } }
		protected int _get_levelIndex() { return this._levelIndex; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// When this is true, the path goes below the named field. Only districts and resources
			// accept that; the scalar cases throw.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "rating":
				{
					if (!tmp)
					{
						// A null clears the rating. A value such as 1200 is converted and stored
						// before ratingChanged fires.
						this._rating = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.ratingChanged != null)
						{
							this.ratingChanged(this._rating);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rating");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						this._endTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				case "districts":
				{
					if (!tmp)
					{
						// Null removes the map. Any other value builds a new map with the same key
						// parsing as the constructor, so earlier references to the map go stale.
						this._districts = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => new global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict(v), value) );
						if (this.districtsChanged != null)
						{
							this.districtsChanged(this._districts);
						}
					}
					else
					{
						// With districts, then "3", then more segments on the stack, the rest of
						// the path goes to the existing map, which must not be null at this point.
						this.districts.Dispatch(path, value);
					}
				}
				break;
				case "resources":
				{
					if (!tmp)
					{
						// A whole resources write replaces the map. Partial updates come through
						// the branch below.
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						// Deeper resource paths go to the current map with the resource key still
						// on top.
						this.resources.Dispatch(path, value);
					}
				}
				break;
				case "levelIndex":
				{
					if (!tmp)
					{
						// There is no null branch for the int index, so the raw value goes
						// straight through toInt.
						this._levelIndex = global::haxe.lang.Runtime.toInt(value);
						if (this.levelIndexChanged != null)
						{
							this.levelIndexChanged(this._levelIndex);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: levelIndex");
					}
				}
				break;
				default:
				{
					// An unknown field goes back on the stack and false is returned.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _rating;
		protected double? _endTime;
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict, global::lanvetor.rambo.defData.ClanWarFirstPeriodDistrict> _districts;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		protected int _levelIndex;
	}
}
