using haxe.lang;

/// <summary>
/// Damage kept from an unfinished battle, in ten-thousandths of health: by map item id and by hero id.
/// </summary>
public class BattleSavedDamage : global::lanvetor.rambo.gameData.IDispatcher
{
	public BattleSavedDamage(object value)
	{
		if (global::haxe.root.Reflect.hasField(value, "mapItemDamage"))
		{
			this._mapItemDamage = new global::lanvetor.DispatchingDictionary<int, int, int?>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "mapItemDamage", 7357342, true));
		}
		
		if (global::haxe.root.Reflect.hasField(value, "heroDamage"))
		{
			this._heroDamage = new global::lanvetor.DispatchingDictionary<int, int, int?>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "heroDamage", 708670473, true));
		}
		
	}
	
	public event global::System.Action<global::lanvetor.DispatchingDictionary<int, int, int?>> mapItemDamageChanged;
	public global::lanvetor.DispatchingDictionary<int, int, int?> mapItemDamage { get { return this._get_mapItemDamage(); } }
	protected global::lanvetor.DispatchingDictionary<int, int, int?> _get_mapItemDamage() { return this._mapItemDamage; }
	
	public event global::System.Action<global::lanvetor.DispatchingDictionary<int, int, int?>> heroDamageChanged;
	public global::lanvetor.DispatchingDictionary<int, int, int?> heroDamage { get { return this._get_heroDamage(); } }
	protected global::lanvetor.DispatchingDictionary<int, int, int?> _get_heroDamage() { return this._heroDamage; }
	
	public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
	{
		string field = path.Pop();
		bool tmp = path.Count > 0;
		switch (field)
		{
			case "mapItemDamage":
			{
				if (!tmp)
				{
					this._mapItemDamage = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, int, int?>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::haxe.lang.Runtime.toInt(v), value) );
					if (this.mapItemDamageChanged != null)
					{
						this.mapItemDamageChanged(this._mapItemDamage);
					}
				}
				else
				{
					this.mapItemDamage.Dispatch(path, value);
				}
			}
			break;
			case "heroDamage":
			{
				if (!tmp)
				{
					this._heroDamage = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<int, int, int?>((k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (v) => global::haxe.lang.Runtime.toInt(v), value) );
					if (this.heroDamageChanged != null)
					{
						this.heroDamageChanged(this._heroDamage);
					}
				}
				else
				{
					this.heroDamage.Dispatch(path, value);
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
	
	protected global::lanvetor.DispatchingDictionary<int, int, int?> _mapItemDamage;
	protected global::lanvetor.DispatchingDictionary<int, int, int?> _heroDamage;
}
