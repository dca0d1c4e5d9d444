/*
 * Holds a hero's boost state read from a dynamic object and keeps it current through path-based
 * change dispatch. The constructor reads each of six keys only if it is present. Dispatch later
 * replaces one field at a time, converting the incoming value the same way the constructor does,
 * and then raises that field's Changed event. Readers get current values through read-only
 * properties, and after construction only Dispatch changes them.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// How a hero's stats grow with boosts.
	/// </summary>
	public class HeroBoostData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Every key is optional. A missing key leaves its field at the default, which is null for
		/// the dictionary, the array and the nullable counters, so callers must treat null as not
		/// supplied.
		/// </summary>
		public HeroBoostData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "stats"))
			{
				this._stats = global::lanvetor.DataConvert.dictionary<string, double>(global::haxe.lang.Runtime.getField(value, "stats", 67859999, true), (k) => k, (v) => global::haxe.lang.Runtime.toDouble(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxLevel"))
			{
				// A key that is present but holds null yields null, and any other value is
				// converted with toInt. So the field is null both when the key is missing and when
				// it is explicitly null.
				this._maxLevel = ( (global::haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "level"))
			{
				this._level = ( (global::haxe.lang.Runtime.getField(value, "level", 1919096196, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "fusionCounter"))
			{
				this._fusionCounter = ( (global::haxe.lang.Runtime.getField(value, "fusionCounter", 245947224, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "fusionCounter", 245947224, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "expertisePoints"))
			{
				this._expertisePoints = ( (global::haxe.lang.Runtime.getField(value, "expertisePoints", 1282674068, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "expertisePoints", 1282674068, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skillSlots"))
			{
				// Each array element becomes its own SlotSkillItem, built from that element's raw
				// object.
				this._skillSlots = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.SlotSkillItem>(global::haxe.lang.Runtime.getField(value, "skillSlots", 1302228324, true), (v) => new global::lanvetor.rambo.defData.SlotSkillItem(v));
			}
			
		}
		
		/// <summary>
		/// Each field has a matching event that Dispatch raises with the new value after assigning
		/// it. The constructor raises none of them.
		/// </summary>
		public event global::System.Action<global::System.Collections.Generic.Dictionary<string, double>> statsChanged;
		public global::System.Collections.Generic.Dictionary<string, double> stats { get { return this._get_stats(); } }
		protected global::System.Collections.Generic.Dictionary<string, double> _get_stats() { return this._stats; }
		
		public event global::System.Action<int?> maxLevelChanged;
		public int? maxLevel { get { return this._get_maxLevel(); } }
		protected int? _get_maxLevel() { return this._maxLevel; }
		
		public event global::System.Action<int?> levelChanged;
		public int? level { get { return this._get_level(); } }
		protected int? _get_level() { return this._level; }
		
		public event global::System.Action<int?> fusionCounterChanged;
		public int? fusionCounter { get { return this._get_fusionCounter(); } }
		protected int? _get_fusionCounter() { return this._fusionCounter; }
		
		public event global::System.Action<int?> expertisePointsChanged;
		public int? expertisePoints { get { return this._get_expertisePoints(); } }
		protected int? _get_expertisePoints() { return this._expertisePoints; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.SlotSkillItem[]> skillSlotsChanged;
		public global::lanvetor.rambo.defData.SlotSkillItem[] skillSlots { get { return this._get_skillSlots(); } }
		protected global::lanvetor.rambo.defData.SlotSkillItem[] _get_skillSlots() { return this._skillSlots; }
		
		/// <summary>
		/// Handles one change addressed by a path stack whose top is the field name. It pops that
		/// name, and if the stack is still non-empty the change targets something inside the field,
		/// which this class rejects by throwing. For example, a stack holding only "level" with
		/// value 7 sets level to 7, raises levelChanged(7), leaves the stack empty and returns
		/// true.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when the path goes deeper than this field's name, because every known field
			// accepts only whole-value replacement.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "stats":
				{
					if (!tmp)
					{
						// A null value sets the map to null instead of converting it, so handlers
						// may receive null.
						this._stats = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, double>(value, (k) => k, (v) => global::haxe.lang.Runtime.toDouble(v)) );
						// The event fires only when a handler is attached, and only after the
						// field is set, so a handler reading stats sees the new map.
						if (this.statsChanged != null)
						{
							this.statsChanged(this._stats);
						}
					}
					else
					{
						// The popped name is not pushed back before throwing, so the caller's
						// stack is left one segment shorter.
						throw new global::System.Exception("Invalid change dispatch: stats");
					}
				}
				break;
				case "maxLevel":
				{
					if (!tmp)
					{
						this._maxLevel = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.maxLevelChanged != null)
						{
							this.maxLevelChanged(this._maxLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: maxLevel");
					}
				}
				break;
				case "level":
				{
					if (!tmp)
					{
						this._level = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.levelChanged != null)
						{
							this.levelChanged(this._level);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: level");
					}
				}
				break;
				case "fusionCounter":
				{
					if (!tmp)
					{
						this._fusionCounter = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.fusionCounterChanged != null)
						{
							this.fusionCounterChanged(this._fusionCounter);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: fusionCounter");
					}
				}
				break;
				case "expertisePoints":
				{
					if (!tmp)
					{
						this._expertisePoints = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.expertisePointsChanged != null)
						{
							this.expertisePointsChanged(this._expertisePoints);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: expertisePoints");
					}
				}
				break;
				case "skillSlots":
				{
					if (!tmp)
					{
						this._skillSlots = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.SlotSkillItem>(value, (v) => new global::lanvetor.rambo.defData.SlotSkillItem(v)) );
						if (this.skillSlotsChanged != null)
						{
							this.skillSlotsChanged(this._skillSlots);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: skillSlots");
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back so the stack is exactly as received, letting
					// the caller offer the same path to another dispatcher.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::System.Collections.Generic.Dictionary<string, double> _stats;
		protected int? _maxLevel;
		protected int? _level;
		protected int? _fusionCounter;
		protected int? _expertisePoints;
		protected global::lanvetor.rambo.defData.SlotSkillItem[] _skillSlots;
	}
}
