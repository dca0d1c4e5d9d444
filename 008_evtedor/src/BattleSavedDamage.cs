/*
 * Holds the saved state of an unfinished battle, read from a dynamic object, and keeps it current
 * through path-based change messages. The constructor reads each of the four fields only if it is
 * present, so absent fields stay null. Dispatch pops the first name off the path. If nothing is
 * left, it replaces that whole field (with null when the value is null) and raises the field's
 * Changed event. If more path is left, it forwards the message to the nested DispatchingDictionary
 * of either damage map, and throws for energy and cast counts, which take only whole replacement.
 * A name it does not know is pushed back and Dispatch returns false.
 */
using haxe.lang;

/// <summary>
/// Damage kept from an unfinished battle, in ten-thousandths of health: by map item id and by hero id (the battle's id text);
/// also the energy left and the action cast counts (hero id, then action index).
/// </summary>
public class BattleSavedDamage : global::lanvetor.rambo.gameData.IDispatcher
{
	public BattleSavedDamage(object value)
	{
		if (global::haxe.root.Reflect.hasField(value, "mapItemDamage"))
		{
			// Map item keys arrive as text and are parsed to int, so key "12" becomes item 12;
			// values are converted to int.
			this._mapItemDamage = new global::lanvetor.DispatchingDictionary<int, int, int?>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "mapItemDamage", 7357342, true));
		}
		
		if (global::haxe.root.Reflect.hasField(value, "heroDamage"))
		{
			// Hero keys are kept as given; only the damage values are converted.
			this._heroDamage = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "heroDamage", 708670473, true));
		}
		
		if (global::haxe.root.Reflect.hasField(value, "energy"))
		{
			// A field that is present but null stays null rather than becoming 0, which keeps a
			// missing energy value apart from zero energy.
			this._energy = ( (global::haxe.lang.Runtime.getField(value, "energy", 2067310792, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "energy", 2067310792, true))) );
		}
		
		if (global::haxe.root.Reflect.hasField(value, "actionCastCount"))
		{
			// Builds a two-level map: outer keys are hero ids, and inner keys are action indexes
			// parsed from text. So {"h1": {"0": 3}} means action 0 of hero h1 was cast 3 times.
			this._actionCastCount = global::lanvetor.DataConvert.dictionary<string, global::System.Collections.Generic.Dictionary<int, int>>(global::haxe.lang.Runtime.getField(value, "actionCastCount", 502415098, true), (k) => k, (v) => global::lanvetor.DataConvert.dictionary<int, int>(v, (k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (c) => global::haxe.lang.Runtime.toInt(c)));
		}
		
	}
	
	public event global::System.Action<global::lanvetor.DispatchingDictionary<int, int, int?>> mapItemDamageChanged;
	public global::lanvetor.DispatchingDictionary<int, int, int?> mapItemDamage { get { return this._get_mapItemDamage(); } }
	protected global::lanvetor.DispatchingDictionary<int, int, int?> _get_mapItemDamage() { return this._mapItemDamage; }
	
	public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> heroDamageChanged;
	public global::lanvetor.DispatchingDictionary<string, int, int?> heroDamage { get { return this._get_heroDamage(); } }
	protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_heroDamage() { return this._heroDamage; }
	
	public event global::System.Action<int?> energyChanged;
	public int? energy { get { return this._get_energy(); } }
	protected int? _get_energy() { return this._energy; }
	
	public event global::System.Action<global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<int, int>>> actionCastCountChanged;
	public global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<int, int>> actionCastCount { get { return this._get_actionCastCount(); } }
	protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<int, int>> _get_actionCastCount() { return this._actionCastCount; }
	
	public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
	{
		string field = path.Pop();
		// True when the path goes below this field, meaning the change is for one entry inside it.
		bool tmp = path.Count > 0;
		switch (field)
		{
			case "mapItemDamage":
			{
				if (!tmp)
				{
					// Uses the same key and value conversions as the constructor, so a whole
					// replacement leaves the dictionary typed the same way.
					this._mapItemDamage = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, int, int?>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::haxe.lang.Runtime.toInt(v), value) );
					if (this.mapItemDamageChanged != null)
					{
						this.mapItemDamageChanged(this._mapItemDamage);
					}
				}
				else
				{
					// Passes the rest of the path on: a path of mapItemDamage then 12 changes item
					// 12 inside the dictionary. No mapItemDamageChanged event is raised on this
					// branch.
					this.mapItemDamage.Dispatch(path, value);
				}
			}
			break;
			case "heroDamage":
			{
				if (!tmp)
				{
					this._heroDamage = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
					if (this.heroDamageChanged != null)
					{
						this.heroDamageChanged(this._heroDamage);
					}
				}
				else
				{
					// The same forwarding as for map items, with hero id text as the next key;
					// heroDamageChanged is not raised here either.
					this.heroDamage.Dispatch(path, value);
				}
			}
			break;
			case "energy":
			{
				if (!tmp)
				{
					this._energy = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
					if (this.energyChanged != null)
					{
						this.energyChanged(this._energy);
					}
				}
				else
				{
					// Energy is a single number, so a deeper path has nothing to target and the
					// message is rejected.
					throw new global::System.Exception("Invalid change dispatch: energy");
				}
			}
			break;
			case "actionCastCount":
			{
				if (!tmp)
				{
					this._actionCastCount = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, global::System.Collections.Generic.Dictionary<int, int>>(value, (k) => k, (v) => global::lanvetor.DataConvert.dictionary<int, int>(v, (k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (c) => global::haxe.lang.Runtime.toInt(c))) );
					if (this.actionCastCountChanged != null)
					{
						this.actionCastCountChanged(this._actionCastCount);
					}
				}
				else
				{
					// The cast counts are a plain Dictionary with no Dispatch of its own, so only
					// whole replacement is accepted.
					throw new global::System.Exception("Invalid change dispatch: actionCastCount");
				}
			}
			break;
			default:
			{
				// Restores the popped name so the caller sees the path unchanged and can try
				// another handler.
				path.Push(field);
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// These stay null until the constructor or Dispatch sets them, so readers of the public
	/// properties must allow for null.
	/// </summary>
	protected global::lanvetor.DispatchingDictionary<int, int, int?> _mapItemDamage;
	protected global::lanvetor.DispatchingDictionary<string, int, int?> _heroDamage;
	protected int? _energy;
	protected global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<int, int>> _actionCastCount;
}
