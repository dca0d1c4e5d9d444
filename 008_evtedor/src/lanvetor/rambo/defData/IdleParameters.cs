/*
 * Holds two required timing values, applicationResumeDelay and tapDelay, read as doubles and
 * exposed read-only. Nothing here converts or range-checks them.
 */
namespace lanvetor.rambo.defData {
public class IdleParameters  {
	
	public IdleParameters(object value) {
		this._applicationResumeDelay = haxe.lang.Runtime.getField_f(value, "applicationResumeDelay", 414234918, true);
		this._tapDelay = haxe.lang.Runtime.getField_f(value, "tapDelay", 1590322720, true);
	}
	
	
	public double tapDelay {
		get { return this._get_tapDelay(); }
	}
	
	public double applicationResumeDelay {
		get { return this._get_applicationResumeDelay(); }
	}
	
	
	protected double _get_applicationResumeDelay() {
		return this._applicationResumeDelay;
	}
	
	protected double _get_tapDelay() {
		return this._tapDelay;
	}
	
	protected double _applicationResumeDelay;
	
	protected double _tapDelay;
	
}
}
