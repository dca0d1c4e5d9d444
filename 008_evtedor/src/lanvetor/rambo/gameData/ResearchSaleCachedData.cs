/*
 * Extends the upgrades sale record with a research type, three optional string lists for units,
 * actions and mines, and an optional instant-only flag. The base constructor runs first on the
 * same source object. Each extra field is then copied only when the source has it, so absent lists
 * stay null rather than empty. Dispatch gives the base class the first chance at every update and
 * handles the extra fields only when the base declines, raising the matching Changed event after
 * each store.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	public class ResearchSaleCachedData : global::lanvetor.rambo.gameData.UpgradesSaleCachedData, global::lanvetor.rambo.gameData.IDispatcher
	{
		public ResearchSaleCachedData(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "researchType"))
			{
				this._researchType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "researchType", 423670709, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "units"))
			{
				// DataConvert.array is given a toString converter for the elements. A missing
				// units field leaves _units null, which readers must tell apart from an empty
				// array.
				this._units = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "units", 652700015, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "actions"))
			{
				this._actions = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mines"))
			{
				this._mines = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "mines", 141062784, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "instantOnly"))
			{
				// A present but null instantOnly yields null; toBool is applied only to a non-null
				// value.
				this._instantOnly = ( (global::haxe.lang.Runtime.getField(value, "instantOnly", 1685196013, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "instantOnly", 1685196013, true))) );
			}
			
		}
		
		public event global::System.Action<string> researchTypeChanged;
		public string researchType { get { return this._get_researchType(); } }
		protected string _get_researchType() { return this._researchType; }
		
		public event global::System.Action<string[]> unitsChanged;
		public string[] units { get { return this._get_units(); } }
		protected string[] _get_units() { return this._units; }
		
		public event global::System.Action<string[]> actionsChanged;
		public string[] actions { get { return this._get_actions(); } }
		protected string[] _get_actions() { return this._actions; }
		
		public event global::System.Action<string[]> minesChanged;
		public string[] mines { get { return this._get_mines(); } }
		protected string[] _get_mines() { return this._mines; }
		
		public event global::System.Action<bool?> instantOnlyChanged;
		public bool? instantOnly { get { return this._get_instantOnly(); } }
		protected bool? _get_instantOnly() { return this._instantOnly; }
		
		/// <summary>
		/// Tries base.Dispatch first, so a name the base also handles never reaches the switch
		/// below. This works only if the base returns false with the field name still on top of the
		/// stack, as the default branch here does by pushing it back; otherwise the Pop below would
		/// read the wrong segment.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			// None of the extra fields has children, so any path with segments left after the name
			// throws an exception naming that field.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "researchType":
				{
					if (!tmp)
					{
						this._researchType = global::haxe.lang.Runtime.toString(value);
						if (this.researchTypeChanged != null)
						{
							this.researchTypeChanged(this._researchType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: researchType");
					}
				}
				break;
				case "units":
				{
					if (!tmp)
					{
						// A null value sets the list to null instead of converting it. Listeners
						// get the new array, and code still holding the old array keeps the old
						// contents.
						this._units = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.unitsChanged != null)
						{
							this.unitsChanged(this._units);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: units");
					}
				}
				break;
				case "actions":
				{
					if (!tmp)
					{
						this._actions = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.actionsChanged != null)
						{
							this.actionsChanged(this._actions);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: actions");
					}
				}
				break;
				case "mines":
				{
					if (!tmp)
					{
						this._mines = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.minesChanged != null)
						{
							this.minesChanged(this._mines);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: mines");
					}
				}
				break;
				case "instantOnly":
				{
					if (!tmp)
					{
						this._instantOnly = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.instantOnlyChanged != null)
						{
							this.instantOnlyChanged(this._instantOnly);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: instantOnly");
					}
				}
				break;
				default:
				{
					// Restores the segment so a caller that chains on this result sees the path
					// intact, the same rule this method relies on from its base.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _researchType;
		protected string[] _units;
		protected string[] _actions;
		protected string[] _mines;
		protected bool? _instantOnly;
	}
}
