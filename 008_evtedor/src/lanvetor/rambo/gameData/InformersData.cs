/*
 * Holds the state of the player's informers event, built from a dynamic object and then patched
 * through Dispatch. The state is mostly strings, flags and numbers, plus one nested saved-damage
 * object. The constructor copies only the keys the source actually has. Dispatch pops one field
 * name, replaces that field and fires its changed event; only savedDamage accepts a longer path,
 * which it hands to the BattleSavedDamage object. Events fire after assignment and without
 * comparing old and new values, so a handler sees the new value through the property even when it
 * did not change.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The informers event of the player: its base cell, chosen option and reward.
	/// </summary>
	public class InformersData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public InformersData(object value)
		{
			// Every field is guarded by hasField, so a partial object is valid input. An absent
			// key leaves strings null, endTime and startHeadQuarterLevel at 0, and the plain bools
			// false.
			if (global::haxe.root.Reflect.hasField(value, "baseCellId"))
			{
				this._baseCellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "baseCellId", 1555221774, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "optionId"))
			{
				this._optionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "optionId", 510565040, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gotReward"))
			{
				this._gotReward = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "gotReward", 1130961371, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "startHeadQuarterLevel"))
			{
				this._startHeadQuarterLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "startHeadQuarterLevel", 1648174970, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "luckyUnit"))
			{
				this._luckyUnit = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "luckyUnit", 1658987660, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "savedDamage"))
			{
				// savedDamage is a nested object built from the raw sub-object, which lets
				// Dispatch forward deeper paths to it later.
				this._savedDamage = new global::BattleSavedDamage(global::haxe.lang.Runtime.getField(value, "savedDamage", 489320022, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "eventFirstShown"))
			{
				this._eventFirstShown = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "eventFirstShown", 1574732603, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "baseFirstShown"))
			{
				// baseFirstShown is a bool?, so a key that is present with null keeps null. This
				// differs from eventFirstShown, whose type cannot hold null.
				this._baseFirstShown = ( (global::haxe.lang.Runtime.getField(value, "baseFirstShown", 96394738, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "baseFirstShown", 96394738, true))) );
			}
			
		}
		
		public event global::System.Action<string> baseCellIdChanged;
		public string baseCellId { get { return this._get_baseCellId(); } }
		protected string _get_baseCellId() { return this._baseCellId; }
		
		public event global::System.Action<string> optionIdChanged;
		public string optionId { get { return this._get_optionId(); } }
		protected string _get_optionId() { return this._optionId; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public event global::System.Action<bool> gotRewardChanged;
		public bool gotReward { get { return this._get_gotReward(); } }
		protected bool _get_gotReward() { return this._gotReward; }
		
		public event global::System.Action<int> startHeadQuarterLevelChanged;
		public int startHeadQuarterLevel { get { return this._get_startHeadQuarterLevel(); } }
		protected int _get_startHeadQuarterLevel() { return this._startHeadQuarterLevel; }
		
		public event global::System.Action<string> luckyUnitChanged;
		public string luckyUnit { get { return this._get_luckyUnit(); } }
		protected string _get_luckyUnit() { return this._luckyUnit; }
		
		public event global::System.Action<global::BattleSavedDamage> savedDamageChanged;
		public global::BattleSavedDamage savedDamage { get { return this._get_savedDamage(); } }
		protected global::BattleSavedDamage _get_savedDamage() { return this._savedDamage; }
		
		public event global::System.Action<bool> eventFirstShownChanged;
		public bool eventFirstShown { get { return this._get_eventFirstShown(); } }
		protected bool _get_eventFirstShown() { return this._eventFirstShown; }
		
		public event global::System.Action<bool?> baseFirstShownChanged;
		public bool? baseFirstShown { get { return this._get_baseFirstShown(); } }
		protected bool? _get_baseFirstShown() { return this._baseFirstShown; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// Only the top name is popped. tmp records whether more names remain below it; for
			// every field except savedDamage, remaining names make the path invalid.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "baseCellId":
				{
					if (!tmp)
					{
						this._baseCellId = global::haxe.lang.Runtime.toString(value);
						if (this.baseCellIdChanged != null)
						{
							this.baseCellIdChanged(this._baseCellId);
						}
					}
					else
					{
						// Leaf fields have nothing inside them, so a deeper path is rejected with
						// an exception naming the field instead of being ignored.
						throw new global::System.Exception("Invalid change dispatch: baseCellId");
					}
				}
				break;
				case "optionId":
				{
					if (!tmp)
					{
						this._optionId = global::haxe.lang.Runtime.toString(value);
						if (this.optionIdChanged != null)
						{
							this.optionIdChanged(this._optionId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: optionId");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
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
				case "gotReward":
				{
					if (!tmp)
					{
						this._gotReward = global::haxe.lang.Runtime.toBool(value);
						if (this.gotRewardChanged != null)
						{
							this.gotRewardChanged(this._gotReward);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: gotReward");
					}
				}
				break;
				case "startHeadQuarterLevel":
				{
					if (!tmp)
					{
						this._startHeadQuarterLevel = global::haxe.lang.Runtime.toInt(value);
						if (this.startHeadQuarterLevelChanged != null)
						{
							this.startHeadQuarterLevelChanged(this._startHeadQuarterLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startHeadQuarterLevel");
					}
				}
				break;
				case "luckyUnit":
				{
					if (!tmp)
					{
						this._luckyUnit = global::haxe.lang.Runtime.toString(value);
						if (this.luckyUnitChanged != null)
						{
							this.luckyUnitChanged(this._luckyUnit);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: luckyUnit");
					}
				}
				break;
				case "savedDamage":
				{
					if (!tmp)
					{
						// A null value clears savedDamage; otherwise a fresh BattleSavedDamage
						// replaces the old one. Listeners that kept the previous instance will not
						// see later nested changes, because those go to the new one.
						this._savedDamage = ( (value == default(object)) ? null : new global::BattleSavedDamage(value) );
						if (this.savedDamageChanged != null)
						{
							this.savedDamageChanged(this._savedDamage);
						}
					}
					else
					{
						// The remaining names stay on the stack for BattleSavedDamage to pop. Its
						// return value is not used here, so this method returns true whatever it
						// reports.
						this.savedDamage.Dispatch(path, value);
					}
				}
				break;
				case "eventFirstShown":
				{
					if (!tmp)
					{
						this._eventFirstShown = global::haxe.lang.Runtime.toBool(value);
						if (this.eventFirstShownChanged != null)
						{
							this.eventFirstShownChanged(this._eventFirstShown);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: eventFirstShown");
					}
				}
				break;
				case "baseFirstShown":
				{
					if (!tmp)
					{
						// Null maps to a null bool?, which keeps the unset state distinct from
						// false after updates too.
						this._baseFirstShown = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.baseFirstShownChanged != null)
						{
							this.baseFirstShownChanged(this._baseFirstShown);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: baseFirstShown");
					}
				}
				break;
				default:
				{
					// The name is pushed back so the stack is unchanged for the caller. Returning
					// false signals that this object has no such field.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// These backing fields are protected. Writing them directly, rather than through Dispatch,
		/// raises no changed event.
		/// </summary>
		protected string _baseCellId;
		protected string _optionId;
		protected double _endTime;
		protected bool _gotReward;
		protected int _startHeadQuarterLevel;
		protected string _luckyUnit;
		protected global::BattleSavedDamage _savedDamage;
		protected bool _eventFirstShown;
		protected bool? _baseFirstShown;
	}
}
