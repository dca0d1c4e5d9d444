/*
 * Reads four required promo settings into typed fields: a placement string, an array of interval
 * values, a single follow-up interval and an on/off flag. None of these keys is checked for
 * presence first. The array is copied element by element into a new double[], so later changes to
 * the source array do not reach the stored one.
 */
using System;

namespace lanvetor.rambo.defData {
public class IdfaDefs  {
	
	public IdfaDefs(object value) {
		this._idfaOptInPlacement = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "idfaOptInPlacement", 404872259, true));
		// The value must be an array, or the cast throws. Walking from the end keeps order, e.g.
		// [30, 60, 120] is stored as {30, 60, 120}.
		haxe.root.Array a0 =  (haxe.root.Array) haxe.lang.Runtime.getField(value, "initialIdfaPromoShowInterval", 1046913271, true) ;
		int _g = a0.length;
		double[] _g1 = new  double[_g]; 
		while ((_g > 0)) {
			_g--;
			_g1[_g] = haxe.lang.Runtime.toDouble(a0.__get(_g)) ;
		}
		this._initialIdfaPromoShowInterval = _g1;
		this._postIdfaPromoInterval = haxe.lang.Runtime.getField_f(value, "postIdfaPromoInterval", 1299452158, true);
		this._showIdfaPromo = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "showIdfaPromo", 46091868, true));
	}
	
	
	public bool showIdfaPromo {
		get { return this._get_showIdfaPromo(); }
	}
	
	public double postIdfaPromoInterval {
		get { return this._get_postIdfaPromoInterval(); }
	}
	
	/// <summary>
	/// Returns the stored array itself, so a caller that writes into it changes this definition.
	/// </summary>
	public double[] initialIdfaPromoShowInterval {
		get { return this._get_initialIdfaPromoShowInterval(); }
	}
	
	public string idfaOptInPlacement {
		get { return this._get_idfaOptInPlacement(); }
	}
	
	
	protected string _get_idfaOptInPlacement() {
		return this._idfaOptInPlacement;
	}
	
	protected double[] _get_initialIdfaPromoShowInterval() {
		return this._initialIdfaPromoShowInterval;
	}
	
	protected double _get_postIdfaPromoInterval() {
		return this._postIdfaPromoInterval;
	}
	
	protected bool _get_showIdfaPromo() {
		return this._showIdfaPromo;
	}
	
	protected string _idfaOptInPlacement;
	
	protected double[] _initialIdfaPromoShowInterval;
	
	protected double _postIdfaPromoInterval;
	
	protected bool _showIdfaPromo;
	
}
}
