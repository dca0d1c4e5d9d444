/*
 * Reads one option: an optional list of consumable rewards and four required numbers, namely a
 * duration, an informer count, a reward multiplier and a weight. The count and the weight are
 * truncated to int, while the duration and the multiplier stay doubles.
 */
using System;

namespace lanvetor.rambo.defData {
public class InformersOptionDef  {
	
	public InformersOptionDef(object value) {
		// Without consumablesReward the array stays null, not empty, so callers must tell null
		// (key absent) apart from zero length (key present with an empty list).
		if (haxe.root.Reflect.hasField(value, "consumablesReward")) {
			haxe.root.Array a0 =  (haxe.root.Array) haxe.lang.Runtime.getField(value, "consumablesReward", 1190981119, true) ;
			int _g = a0.length;
			 lanvetor.rambo.defData.ConsumablesRewardDef[] _g1 = new  lanvetor.rambo.defData.ConsumablesRewardDef[_g]; 
			// Filling from the last index keeps source order, e.g. three rewards are written to
			// indexes 2, 1 and 0 and end up in the same order as in the data.
			while ((_g > 0)) {
				_g--;
				_g1[_g] =  new lanvetor.rambo.defData.ConsumablesRewardDef(a0.__get(_g)) ;
			}
			this._consumablesReward = _g1;
		}
		this._duration = haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
		this._informersCount = (int) haxe.lang.Runtime.getField_f(value, "informersCount", 1149730866, true);
		this._rewardMultiplier = haxe.lang.Runtime.getField_f(value, "rewardMultiplier", 2099529680, true);
		this._weight = (int) haxe.lang.Runtime.getField_f(value, "weight", 27685240, true);
	}
	
	
	public int weight {
		get { return this._get_weight(); }
	}
	
	public double rewardMultiplier {
		get { return this._get_rewardMultiplier(); }
	}
	
	public int informersCount {
		get { return this._get_informersCount(); }
	}
	
	public double duration {
		get { return this._get_duration(); }
	}
	
	public ConsumablesRewardDef[] consumablesReward {
		get { return this._get_consumablesReward(); }
	}
	
	
	protected ConsumablesRewardDef[] _get_consumablesReward() {
		return this._consumablesReward;
	}
	
	protected double _get_duration() {
		return this._duration;
	}
	
	protected int _get_informersCount() {
		return this._informersCount;
	}
	
	protected double _get_rewardMultiplier() {
		return this._rewardMultiplier;
	}
	
	protected int _get_weight() {
		return this._weight;
	}
	
	protected  lanvetor.rambo.defData.ConsumablesRewardDef[] _consumablesReward;
	
	protected double _duration;
	
	protected int _informersCount;
	
	protected double _rewardMultiplier;
	
	protected int _weight;
	
}
}
