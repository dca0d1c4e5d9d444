  /*
   * Parses the clear section of a level. It builds two required string-to-int maps, cost and
   * reward, from the field names and values of their raw objects. It also reads an optional
   * restriction, created through ChildClassFactory by class name. The map values go through
   * Runtime.toInt, so each one must convert to an integer.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class ObstacleLevelDef_clear {
		protected System.Collections.Generic.Dictionary<string, int> _cost;
		
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		protected System.Collections.Generic.Dictionary<string, int> _reward;
		
		
		public ObstacleLevelDef_clear(object value ) {
			object costObject = global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			this._cost = new global::System.Collections.Generic.Dictionary<string, int>();
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(costObject);
				while (index < keys.length) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					index++;
					// Every field of cost becomes one entry; a cost object with no fields gives an
					// empty map, not null.
					this._cost.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(costObject, key)));
				}
			}
			// Without a restriction field, _restriction stays null.
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				object restrictionObject = global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true);
				// The factory receives the class name as a string and its result is cast, so
				// anything it returns that is not a RestrictionsDef throws InvalidCastException
				// here.
				this._restriction = ((global::lanvetor.rambo.defData.RestrictionsDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", restrictionObject)) );
			}
			
			object rewardObject = global::haxe.lang.Runtime.getField(value, "reward", 186260335, true);
			this._reward = new global::System.Collections.Generic.Dictionary<string, int>();
			{
				int rewardIndex = 0;
				global::haxe.root.Array rewardKeys = global::haxe.root.Reflect.fields(rewardObject);
				while (rewardIndex < rewardKeys.length) {
					string key1 = global::haxe.lang.Runtime.toString(rewardKeys.__get(rewardIndex));
					rewardIndex++;
					// Built exactly like cost, from the reward object's field names and
					// integer-converted values.
					this._reward.Add(key1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(rewardObject, key1)));
				}
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, int> reward {
			get { return this._get_reward(); }
		}
		
		
		public lanvetor.rambo.defData.RestrictionsDef restriction {
			get { return this._get_restriction(); }
		}
		
		
		public System.Collections.Generic.Dictionary<string, int> cost {
			get { return this._get_cost(); }
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_cost() {
			return this._cost;
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return this._restriction;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_reward() {
			return this._reward;
		}
		
		
	}
}
