/*
 * Extends MatchmakingClause with an integer levels array that can be replaced at runtime. Dispatch
 * gives the base class the first try, and only when the base returns false is the top key popped
 * and compared with "levels".
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
public class LevelStagesClause : MatchmakingClause, global::lanvetor.rambo.gameData.IDispatcher {
	
	public LevelStagesClause(object value) : base(value) {
		haxe.root.Array a0 =  (haxe.root.Array) haxe.lang.Runtime.getField(value, "levels", 609205871, true) ;
		int _g = a0.length;
		int[] _g1 = new  int[_g]; 
		while ((_g > 0)) {
			_g--;
			_g1[_g] = haxe.lang.Runtime.toInt(a0.__get(_g)) ;
		}
		this._levels = _g1;
	}
	
	public event Action<int[]> levelsChanged;
	
	public int[] levels {
		get { return this._get_levels(); }
	}
	
	
	protected int[] _get_levels() {
		return this._levels;
	}
	
	public override bool Dispatch(Stack<string> path, object value) {
		if (base.Dispatch(path, value)) {
			return true;
		}
		 string k0 =  path.Pop() ;
		 bool b =  path.Count > 0 ;
		if ((null == k0 ? "null" : k0) == "levels") {
			if (!b) {
				// The whole array is rebuilt from the new value and replaces the old one, so code
				// holding the previous array keeps the old contents; levelsChanged receives the
				// new array.
				haxe.root.Array a0 =  (haxe.root.Array) value ;
				int _g = a0.length;
				int[] _g1 = new  int[_g]; 
				while ((_g > 0)) {
					_g--;
					_g1[_g] = haxe.lang.Runtime.toInt(a0.__get(_g)) ;
				}
				this._levels = _g1;
				if (levelsChanged != null) {
					levelsChanged(this._levels);
				}
			} else {
				throw new Exception("Invalid change dispatch: levels");
			}
		} else {
			path.Push(k0);
			return false;
		}
		return true;
	}
	
	protected int[] _levels;
	
}
}
