/*
 * Holds duel club settings read from a loosely typed object and keeps them current through
 * Dispatch, which applies a change addressed by a stack of field names. The constructor copies
 * each field that is present. Absent fields keep their defaults: null for the three nullable
 * numbers, the icon and the score table, and 0 for the other numbers. Dispatch pops the first path
 * segment, replaces the matching field and then raises that field's Changed event with the stored
 * value. Listeners therefore see the converted value rather than the raw input.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The parameters a duel club ran with when it started.
	/// </summary>
	public class DuelClubParameters : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Each field is read only when its key exists, so a partial object leaves the other fields
		/// at their defaults. For energyLimit, energyRestoreTime and opponentsCount, a key that is
		/// present with a null value is stored as null instead of being converted; the other
		/// numeric fields are converted directly.
		/// </summary>
		public DuelClubParameters(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "energyLimit"))
			{
				this._energyLimit = ( (global::haxe.lang.Runtime.getField(value, "energyLimit", 1307906387, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "energyLimit", 1307906387, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "energyRestoreTime"))
			{
				this._energyRestoreTime = ( (global::haxe.lang.Runtime.getField(value, "energyRestoreTime", 721400467, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "energyRestoreTime", 721400467, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "opponentsCount"))
			{
				this._opponentsCount = ( (global::haxe.lang.Runtime.getField(value, "opponentsCount", 785285305, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "opponentsCount", 785285305, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxEnergyAmount"))
			{
				this._maxEnergyAmount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxEnergyAmount", 2124394884, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "energyGenerationSpeed"))
			{
				this._energyGenerationSpeed = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "energyGenerationSpeed", 130719719, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "energyIcon"))
			{
				this._energyIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "energyIcon", 559726689, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "generateModifierEnergyCost"))
			{
				this._generateModifierEnergyCost = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "generateModifierEnergyCost", 517676545, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "activatedModifiersMax"))
			{
				this._activatedModifiersMax = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "activatedModifiersMax", 411025849, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxModifiersPerBase"))
			{
				this._maxModifiersPerBase = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxModifiersPerBase", 1734082678, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "scorePerSource"))
			{
				// The raw value is wrapped in a DispatchingDictionary that keeps keys as they are
				// and converts values to int, so later nested changes can be forwarded to it.
				this._scorePerSource = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "scorePerSource", 392654822, true));
			}
			
		}
		
		/// <summary>
		/// These events fire only from Dispatch, never from the constructor, and they fire on every
		/// whole-value change even when the new value equals the old one.
		/// </summary>
		public event global::System.Action<int?> energyLimitChanged;
		public int? energyLimit { get { return this._get_energyLimit(); } }
		protected int? _get_energyLimit() { return this._energyLimit; }
		
		public event global::System.Action<double?> energyRestoreTimeChanged;
		public double? energyRestoreTime { get { return this._get_energyRestoreTime(); } }
		protected double? _get_energyRestoreTime() { return this._energyRestoreTime; }
		
		public event global::System.Action<int?> opponentsCountChanged;
		public int? opponentsCount { get { return this._get_opponentsCount(); } }
		protected int? _get_opponentsCount() { return this._opponentsCount; }
		
		public event global::System.Action<int> maxEnergyAmountChanged;
		public int maxEnergyAmount { get { return this._get_maxEnergyAmount(); } }
		protected int _get_maxEnergyAmount() { return this._maxEnergyAmount; }
		
		public event global::System.Action<double> energyGenerationSpeedChanged;
		public double energyGenerationSpeed { get { return this._get_energyGenerationSpeed(); } }
		protected double _get_energyGenerationSpeed() { return this._energyGenerationSpeed; }
		
		public event global::System.Action<string> energyIconChanged;
		public string energyIcon { get { return this._get_energyIcon(); } }
		protected string _get_energyIcon() { return this._energyIcon; }
		
		public event global::System.Action<int> generateModifierEnergyCostChanged;
		public int generateModifierEnergyCost { get { return this._get_generateModifierEnergyCost(); } }
		protected int _get_generateModifierEnergyCost() { return this._generateModifierEnergyCost; }
		
		public event global::System.Action<int> activatedModifiersMaxChanged;
		public int activatedModifiersMax { get { return this._get_activatedModifiersMax(); } }
		protected int _get_activatedModifiersMax() { return this._activatedModifiersMax; }
		
		public event global::System.Action<int> maxModifiersPerBaseChanged;
		public int maxModifiersPerBase { get { return this._get_maxModifiersPerBase(); } }
		protected int _get_maxModifiersPerBase() { return this._maxModifiersPerBase; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> scorePerSourceChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> scorePerSource { get { return this._get_scorePerSource(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_scorePerSource() { return this._scorePerSource; }
		
		/// <summary>
		/// Expects the top of path to be the field name, with any remaining entries as deeper
		/// segments; an empty stack makes Pop throw InvalidOperationException. Returns true when
		/// the change was handled. When the field is not known here, it pushes the name back so
		/// path is as it came and returns false, letting a caller try another handler.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp is true when segments remain below this field, meaning the change targets
			// something inside the field rather than the field itself.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "energyLimit":
				{
					// A whole-value change: a null value stores null and anything else is
					// converted, so value 5 stores 5 and passes 5 to energyLimitChanged.
					if (!tmp)
					{
						this._energyLimit = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.energyLimitChanged != null)
						{
							this.energyLimitChanged(this._energyLimit);
						}
					}
					else
					{
						// Scalar fields have nothing inside them, so a longer path is rejected;
						// the name has already been popped and is not pushed back before the
						// throw.
						throw new global::System.Exception("Invalid change dispatch: energyLimit");
					}
				}
				break;
				// Same pattern as energyLimit, with values converted to double.
				case "energyRestoreTime":
				{
					if (!tmp)
					{
						this._energyRestoreTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.energyRestoreTimeChanged != null)
						{
							this.energyRestoreTimeChanged(this._energyRestoreTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: energyRestoreTime");
					}
				}
				break;
				case "opponentsCount":
				{
					if (!tmp)
					{
						this._opponentsCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.opponentsCountChanged != null)
						{
							this.opponentsCountChanged(this._opponentsCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: opponentsCount");
					}
				}
				break;
				// Unlike the three nullable fields above, a null value here goes straight to the
				// conversion with no null check.
				case "maxEnergyAmount":
				{
					if (!tmp)
					{
						this._maxEnergyAmount = global::haxe.lang.Runtime.toInt(value);
						if (this.maxEnergyAmountChanged != null)
						{
							this.maxEnergyAmountChanged(this._maxEnergyAmount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: maxEnergyAmount");
					}
				}
				break;
				case "energyGenerationSpeed":
				{
					if (!tmp)
					{
						this._energyGenerationSpeed = global::haxe.lang.Runtime.toDouble(value);
						if (this.energyGenerationSpeedChanged != null)
						{
							this.energyGenerationSpeedChanged(this._energyGenerationSpeed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: energyGenerationSpeed");
					}
				}
				break;
				case "energyIcon":
				{
					if (!tmp)
					{
						this._energyIcon = global::haxe.lang.Runtime.toString(value);
						if (this.energyIconChanged != null)
						{
							this.energyIconChanged(this._energyIcon);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: energyIcon");
					}
				}
				break;
				case "generateModifierEnergyCost":
				{
					if (!tmp)
					{
						this._generateModifierEnergyCost = global::haxe.lang.Runtime.toInt(value);
						if (this.generateModifierEnergyCostChanged != null)
						{
							this.generateModifierEnergyCostChanged(this._generateModifierEnergyCost);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: generateModifierEnergyCost");
					}
				}
				break;
				case "activatedModifiersMax":
				{
					if (!tmp)
					{
						this._activatedModifiersMax = global::haxe.lang.Runtime.toInt(value);
						if (this.activatedModifiersMaxChanged != null)
						{
							this.activatedModifiersMaxChanged(this._activatedModifiersMax);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: activatedModifiersMax");
					}
				}
				break;
				case "maxModifiersPerBase":
				{
					if (!tmp)
					{
						this._maxModifiersPerBase = global::haxe.lang.Runtime.toInt(value);
						if (this.maxModifiersPerBaseChanged != null)
						{
							this.maxModifiersPerBaseChanged(this._maxModifiersPerBase);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: maxModifiersPerBase");
					}
				}
				break;
				case "scorePerSource":
				{
					if (!tmp)
					{
						// Setting the whole table builds a fresh dictionary, or null when value is
						// null, and replaces the old instance. Listeners holding the previous one
						// must take the new one from the event.
						this._scorePerSource = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.scorePerSourceChanged != null)
						{
							this.scorePerSourceChanged(this._scorePerSource);
						}
					}
					else
					{
						// For a path of scorePerSource followed by a key, the key stays on the
						// stack and is handed to the current dictionary. scorePerSourceChanged is
						// not raised here, and this step relies on a dictionary already set by the
						// constructor or an earlier whole-value change.
						this.scorePerSource.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// Restores the popped name so the stack is unchanged for whatever handles the
					// path next.
					path.Push(field);
					return false;
				}
			}
			
			// Reached after any handled field, including a forwarded nested change, whatever the
			// dictionary's own Dispatch returned.
			return true;
		}
		
		/// <summary>
		/// Backing fields; within this class only the constructor and Dispatch write them.
		/// </summary>
		protected int? _energyLimit;
		protected double? _energyRestoreTime;
		protected int? _opponentsCount;
		protected int _maxEnergyAmount;
		protected double _energyGenerationSpeed;
		protected string _energyIcon;
		protected int _generateModifierEnergyCost;
		protected int _activatedModifiersMax;
		protected int _maxModifiersPerBase;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _scorePerSource;
	}
}
