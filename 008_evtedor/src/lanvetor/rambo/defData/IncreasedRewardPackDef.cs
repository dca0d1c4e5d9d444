/*
 * Reads an activity id and a required rewards array, turning each element into a
 * RewardPackGroupDef in the same order. An empty rewards array gives a zero-length array, not
 * null, and a non-array value makes the cast throw.
 */
using System;

namespace lanvetor.rambo.defData {
public class IncreasedRewardPackDef  {
	
	public IncreasedRewardPackDef(object value) {
		this._activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
		haxe.root.Array a0 =  (haxe.root.Array) haxe.lang.Runtime.getField(value, "rewards", 733865508, true) ;
		int _g = a0.length;
		 lanvetor.rambo.defData.RewardPackGroupDef[] _g1 = new  lanvetor.rambo.defData.RewardPackGroupDef[_g]; 
		while ((_g > 0)) {
			_g--;
			_g1[_g] =  new lanvetor.rambo.defData.RewardPackGroupDef(a0.__get(_g)) ;
		}
		this._rewards = _g1;
	}
	
	
	public RewardPackGroupDef[] rewards {
		get { return this._get_rewards(); }
	}
	
	public string activityId {
		get { return this._get_activityId(); }
	}
	
	
	protected string _get_activityId() {
		return this._activityId;
	}
	
	protected RewardPackGroupDef[] _get_rewards() {
		return this._rewards;
	}
	
	protected string _activityId;
	
	protected RewardPackGroupDef[] _rewards;
	
}
}
