/*
 * Extends FlameGunDef with two required values read from the same data after the base constructor
 * runs: attackWaitTime, whose double is truncated to int, and hiddenTakenDamageMultiplier, which
 * is kept as a double.
 */
namespace lanvetor.rambo.defData {
public class HiddenFlameGunDef : FlameGunDef {
	
	public HiddenFlameGunDef(object value) : base(value) {
		this._attackWaitTime = (int) haxe.lang.Runtime.getField_f(value, "attackWaitTime", 892203274, true);
		this._hiddenTakenDamageMultiplier = haxe.lang.Runtime.getField_f(value, "hiddenTakenDamageMultiplier", 1849768301, true);
	}
	
	
	public double hiddenTakenDamageMultiplier {
		get { return this._get_hiddenTakenDamageMultiplier(); }
	}
	
	public int attackWaitTime {
		get { return this._get_attackWaitTime(); }
	}
	
	
	protected int _get_attackWaitTime() {
		return this._attackWaitTime;
	}
	
	protected double _get_hiddenTakenDamageMultiplier() {
		return this._hiddenTakenDamageMultiplier;
	}
	
	protected int _attackWaitTime;
	
	protected double _hiddenTakenDamageMultiplier;
	
}
}
