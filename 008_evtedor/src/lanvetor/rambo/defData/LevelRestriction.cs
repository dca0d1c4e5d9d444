/*
 * Holds a required minimum level and an optional maximum that is null when absent, and lets both
 * change later through Dispatch. Dispatch pops the next key from a path stack. If that key names a
 * known field and was the last one on the path, the value is replaced and its change event is
 * raised. If more keys remain, Dispatch throws. An unknown key is pushed back, so the stack is
 * unchanged, and false is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
public class LevelRestriction : global::lanvetor.rambo.gameData.IDispatcher {
	
	public LevelRestriction(object value) {
		if (haxe.root.Reflect.hasField(value, "maxLevel")) {
			this._maxLevel = haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true));
		}
		this._minLevel = (int) haxe.lang.Runtime.getField_f(value, "minLevel", 1771733650, true);
	}
	
	public event Action<int> minLevelChanged;
	
	public event Action<int?> maxLevelChanged;
	
	public int minLevel {
		get { return this._get_minLevel(); }
	}
	
	public int? maxLevel {
		get { return this._get_maxLevel(); }
	}
	
	
	protected int? _get_maxLevel() {
		return this._maxLevel;
	}
	
	protected int _get_minLevel() {
		return this._minLevel;
	}
	
	public virtual bool Dispatch(Stack<string> path, object value) {
		 string k0 =  path.Pop() ;
		 bool b =  path.Count > 0 ;
		// A null key is matched as the text "null", which falls to the default branch.
		switch ((null == k0 ? "null" : k0)) {
			case "maxLevel":
			if (!b) {
				// A null value clears maxLevel, and maxLevelChanged then receives null.
				this._maxLevel = ((value == null) ? ((int?)null) : ((int?)haxe.lang.Runtime.toInt(value)));
				if (maxLevelChanged != null) {
					maxLevelChanged(this._maxLevel);
				}
			} else {
				throw new Exception("Invalid change dispatch: maxLevel");
			}
			break;
			case "minLevel":
			if (!b) {
				this._minLevel = haxe.lang.Runtime.toInt(value);
				if (minLevelChanged != null) {
					minLevelChanged(this._minLevel);
				}
			} else {
				throw new Exception("Invalid change dispatch: minLevel");
			}
			break;
			default:
			path.Push(k0);
			return false;
		}
		return true;
	}
	
	
	protected int? _maxLevel;
	
	protected int _minLevel;
	
}
}
