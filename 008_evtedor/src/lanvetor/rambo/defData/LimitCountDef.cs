/*
 * Reads a required integer limit and an optional cooldown. When the cooldown key is absent the
 * nullable stays null rather than 0, so callers can tell a missing cooldown from a zero one.
 */
namespace lanvetor.rambo.defData {
public class LimitCountDef  {
	
	public LimitCountDef(object value) {
		if (haxe.root.Reflect.hasField(value, "cooldown")) {
			this._cooldown = haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "cooldown", 2040679339, true));
		}
		this._limit = (int) haxe.lang.Runtime.getField_f(value, "limit", 1963007803, true);
	}
	
	
	public int limit {
		get { return this._get_limit(); }
	}
	
	public double? cooldown {
		get { return this._get_cooldown(); }
	}
	
	
	protected double? _get_cooldown() {
		return this._cooldown;
	}
	
	protected int _get_limit() {
		return this._limit;
	}
	
	protected double? _cooldown;
	
	protected int _limit;
	
}
}
