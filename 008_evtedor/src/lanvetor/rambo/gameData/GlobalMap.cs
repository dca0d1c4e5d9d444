/*
 * Mirrors the global map state: the open cells keyed by string, zone counters and times, and a
 * tribute table keyed by string. The constructor builds everything from one source object, and
 * Dispatch then applies changes addressed by a stack of field names. A scalar field is replaced
 * only when its name is the last one on the path. For openCells and zoneTribute, any deeper path
 * goes to their own DispatchingDictionary, so one cell or tribute entry can change without the
 * whole table being rebuilt. Each replacement raises the matching Changed event with the new
 * value.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The player's global map: its open cells and zone state.
	/// </summary>
	public class GlobalMap : global::lanvetor.rambo.gameData.IDispatcher
	{
		public GlobalMap(object value)
		{
			// Unlike the other fields, openCells is built on every construction with no presence
			// check, and the raw field value goes straight to the dictionary. Keys stay the source
			// strings, and each value becomes a GlobalMapCell created through ChildClassFactory by
			// type name.
			this._openCells = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>((k) => k, (v) => ((global::lanvetor.rambo.gameData.GlobalMapCell) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.GlobalMapCell", v)) ), global::haxe.lang.Runtime.getField(value, "openCells", 921025639, true));
			if (global::haxe.root.Reflect.hasField(value, "capturedZoneCount"))
			{
				this._capturedZoneCount = ( (global::haxe.lang.Runtime.getField(value, "capturedZoneCount", 852253189, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "capturedZoneCount", 852253189, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "npcRating"))
			{
				this._npcRating = ( (global::haxe.lang.Runtime.getField(value, "npcRating", 783851742, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "npcRating", 783851742, true))) );
			}
			
			// lastSpawnTime is a plain double, so it stays 0 when the field is missing, and its
			// conversion has no null branch.
			if (global::haxe.root.Reflect.hasField(value, "lastSpawnTime"))
			{
				this._lastSpawnTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastSpawnTime", 717269682, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastZoneTributeTime"))
			{
				this._lastZoneTributeTime = ( (global::haxe.lang.Runtime.getField(value, "lastZoneTributeTime", 2014414810, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastZoneTributeTime", 2014414810, true))) );
			}
			
			// When zoneTribute is missing from the source, the field stays null until a
			// whole-table dispatch sets it.
			if (global::haxe.root.Reflect.hasField(value, "zoneTribute"))
			{
				this._zoneTribute = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "zoneTribute", 1859671011, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>> openCellsChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell> openCells { get { return this._get_openCells(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell> _get_openCells() { return this._openCells; }
		
		public event global::System.Action<int?> capturedZoneCountChanged;
		public int? capturedZoneCount { get { return this._get_capturedZoneCount(); } }
		protected int? _get_capturedZoneCount() { return this._capturedZoneCount; }
		
		public event global::System.Action<int?> npcRatingChanged;
		public int? npcRating { get { return this._get_npcRating(); } }
		protected int? _get_npcRating() { return this._npcRating; }
		
		public event global::System.Action<double> lastSpawnTimeChanged;
		public double lastSpawnTime { get { return this._get_lastSpawnTime(); } }
		protected double _get_lastSpawnTime() { return this._lastSpawnTime; }
		
		public event global::System.Action<double?> lastZoneTributeTimeChanged;
		public double? lastZoneTributeTime { get { return this._get_lastZoneTributeTime(); } }
		protected double? _get_lastZoneTributeTime() { return this._lastZoneTributeTime; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> zoneTributeChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> zoneTribute { get { return this._get_zoneTribute(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_zoneTribute() { return this._zoneTribute; }
		
		/// <summary>
		/// Pops the top field name and chooses what to do by whether more names remain below it.
		/// Example: with "capturedZoneCount" alone on the stack and a value of 3, the count becomes
		/// 3 and capturedZoneCountChanged is raised with 3. With "openCells" on top and a cell key
		/// beneath it, the call is forwarded instead.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "openCells":
				{
					if (!tmp)
					{
						// A null value clears the whole table. Any other value builds a fresh
						// dictionary with the same key and cell selectors the constructor uses,
						// replacing the old instance instead of merging into it.
						this._openCells = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>((k) => k, (v) => ((global::lanvetor.rambo.gameData.GlobalMapCell) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.GlobalMapCell", v)) ), value) );
						if (this.openCellsChanged != null)
						{
							this.openCellsChanged(this._openCells);
						}
					}
					else
					{
						// The rest of the path, with openCells already popped, goes to the
						// existing dictionary, so _openCells must be non-null here. No
						// openCellsChanged event is raised because the table instance itself stays
						// the same. This method returns true whatever the inner Dispatch reports.
						this.openCells.Dispatch(path, value);
					}
				}
				break;
				case "capturedZoneCount":
				{
					if (!tmp)
					{
						this._capturedZoneCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.capturedZoneCountChanged != null)
						{
							this.capturedZoneCountChanged(this._capturedZoneCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: capturedZoneCount");
					}
				}
				break;
				case "npcRating":
				{
					if (!tmp)
					{
						this._npcRating = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.npcRatingChanged != null)
						{
							this.npcRatingChanged(this._npcRating);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: npcRating");
					}
				}
				break;
				case "lastSpawnTime":
				{
					if (!tmp)
					{
						this._lastSpawnTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.lastSpawnTimeChanged != null)
						{
							this.lastSpawnTimeChanged(this._lastSpawnTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastSpawnTime");
					}
				}
				break;
				case "lastZoneTributeTime":
				{
					if (!tmp)
					{
						this._lastZoneTributeTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.lastZoneTributeTimeChanged != null)
						{
							this.lastZoneTributeTimeChanged(this._lastZoneTributeTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastZoneTributeTime");
					}
				}
				break;
				case "zoneTribute":
				{
					if (!tmp)
					{
						// This is the same whole-table replacement as openCells, with each value
						// converted by toInt.
						this._zoneTribute = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.zoneTributeChanged != null)
						{
							this.zoneTributeChanged(this._zoneTribute);
						}
					}
					else
					{
						// Per-entry changes go to the existing table, which must already exist.
						// That is not the case when the constructor found no zoneTribute field and
						// no whole-table change has arrived since.
						this.zoneTribute.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// An unknown name is put back so the stack reaches the caller unchanged,
					// together with the false result.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell> _openCells;
		protected int? _capturedZoneCount;
		protected int? _npcRating;
		protected double _lastSpawnTime;
		protected double? _lastZoneTributeTime;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _zoneTribute;
	}
}
