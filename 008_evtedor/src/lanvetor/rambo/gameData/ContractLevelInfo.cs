/*
 * Holds a contract level's base reward, cost table, duration, optional reward list and total
 * value, all read from a dynamic object. The cost table is a DispatchingDictionary given two
 * converters: an identity function for string keys and a function that turns raw values into int
 * through Runtime.toInt. Both converters are shared function objects cached in static __hx_current
 * fields and created on first use. Dispatch replaces any field wholesale and raises its Changed
 * event. Only cost forwards deeper paths, to the dictionary's own Dispatch, while the reward
 * fields reject them.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Function = haxe.lang.Function;
	using Type = System.Type;
	
	public class ContractLevelInfo : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<int> totalValueChanged;
		public event global::System.Action<ContractRewardResult[]> optionalRewardsChanged;
		public event global::System.Action<double> durationChanged;
		public event global::System.Action<DispatchingDictionary<string, int, int?>> costChanged;
		public event global::System.Action<ContractRewardResult> baseRewardChanged;
		#pragma warning restore 109
		
		/// <summary>
		/// Rebuilt on each dispatch. Nested paths below baseReward throw here instead of reaching
		/// the reward object.
		/// </summary>
		protected ContractRewardResult _baseReward;
		
		protected DispatchingDictionary<string, int, int?> _cost;
		
		protected double _duration;
		
		/// <summary>
		/// Keeps the source array's order. An empty source gives a zero-length array.
		/// </summary>
		protected ContractRewardResult[] _optionalRewards;
		
		protected int _totalValue;
		
		public int totalValue {
			get {
				return this._get_totalValue();
			}
			
		}
		
		public ContractRewardResult[] optionalRewards {
			get {
				return this._get_optionalRewards();
			}
			
		}
		
		public double duration {
			get {
				return this._get_duration();
			}
			
		}
		
		public DispatchingDictionary<string, int, int?> cost {
			get {
				return this._get_cost();
			}
			
		}
		
		public ContractRewardResult baseReward {
			get {
				return this._get_baseReward();
			}
			
		}
		
		public ContractLevelInfo(object value) {
			this._baseReward = new global::lanvetor.rambo.gameData.ContractRewardResult(global::haxe.lang.Runtime.getField(value, "baseReward", 1665817184, true));
			// Reuses the cached key converter once one exists, so later constructions share that
			// instance instead of allocating a new one.
			global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun_0 keyFun;
			if (global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun_0.__hx_current != null) {
				keyFun = global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun_0.__hx_current;
			} else {
				keyFun = new global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun_0();
				global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun_0.__hx_current = keyFun;
			}
			
			// The Func is built over the Delegate method, so the dictionary calls the identity
			// method directly rather than through __hx_invoke1_o.
			global::System.Func<string, string> keyConverter = new global::System.Func<string, string>(keyFun.Delegate);
			global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun valueFun;
			if (global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun.__hx_current != null) {
				valueFun = global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun.__hx_current;
			} else {
				valueFun = new global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun();
				global::lanvetor.rambo.gameData.ContractLevelInfo_new_711__Fun.__hx_current = valueFun;
			}
			
			// Cost is read without a presence check and handed to the dictionary in raw form,
			// together with both converters.
			this._cost = new DispatchingDictionary<string, int, global::System.Nullable<int>>(keyConverter, new global::System.Func<object, int>(valueFun.Delegate), global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true));
			this._duration = global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
			// The cast expects a Haxe Array, and any other type makes it throw
			// InvalidCastException.
			global::haxe.root.Array rawRewards = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "optionalRewards", 1609273956, true)) );
			int index = rawRewards.length;
			global::lanvetor.rambo.gameData.ContractRewardResult[] rewards = new global::lanvetor.rambo.gameData.ContractRewardResult[index];
			// Fills from the end: the test uses the old index and then decrements it. A length of
			// 3 writes slots 2, 1 and 0, and a length of 0 writes none.
			while (index-- > 0) {
				rewards[index] = new global::lanvetor.rambo.gameData.ContractRewardResult(rawRewards.__get(index));
			}
			
			this._optionalRewards = rewards;
			// The double from getField_f is cast, which truncates toward zero, so 12.7 becomes 12.
			this._totalValue = ((int) (global::haxe.lang.Runtime.getField_f(value, "totalValue", 945386765, true)) );
		}
		
		/// <summary>
		/// Pops one name and matches it against the five fields. last is true while names remain
		/// below it. Only cost passes remaining names on, to its dictionary, so a stack with cost
		/// over some key reaches that entry. The other fields throw when names remain. An unknown
		/// name is pushed back and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "baseReward":
				{
					if (!last) {
						this._baseReward = new global::lanvetor.rambo.gameData.ContractRewardResult(value);
						if (this.baseRewardChanged != null) {
							this.baseRewardChanged.Invoke(this._baseReward);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: baseReward");
					}
					
					
					break;
				}
				
				
				case "cost":
				{
					if (!last) {
						// Uses the same caching as the constructor but with separate function
						// types. The constructor and Dispatch therefore each keep their own shared
						// pair of converters.
						global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun_0 keyFun;
						if (global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun_0.__hx_current != null) {
							keyFun = global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun_0.__hx_current;
						} else {
							keyFun = new global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun_0();
							global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun_0.__hx_current = keyFun;
						}
						
						global::System.Func<string, string> keyConverter = new global::System.Func<string, string>(keyFun.Delegate);
						global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun valueFun;
						if (global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun.__hx_current != null) {
							valueFun = global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun.__hx_current;
						} else {
							valueFun = new global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun();
							global::lanvetor.rambo.gameData.ContractLevelInfo_Dispatch_711__Fun.__hx_current = valueFun;
						}
						
						// Replacing cost creates a new dictionary, so listeners on the old one
						// stop hearing its changes. costChanged announces the new instance.
						this._cost = new DispatchingDictionary<string, int, global::System.Nullable<int>>(keyConverter, new global::System.Func<object, int>(valueFun.Delegate), value);
						if (this.costChanged != null) {
							this.costChanged.Invoke(this._cost);
						}
						
					} else {
						// costChanged is not raised for changes handled inside the dictionary.
						this.cost.Dispatch(path, value);
					}
					
					
					break;
				}
				
				
				case "duration":
				{
					if (!last) {
						this._duration = global::haxe.lang.Runtime.toDouble(value);
						if (this.durationChanged != null) {
							this.durationChanged.Invoke(this._duration);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: duration");
					}
					
					
					break;
				}
				
				
				case "optionalRewards":
				{
					if (!last) {
						// Rebuilds the whole array with the same backward fill as the constructor.
						// Element-level paths are not supported and throw below.
						global::haxe.root.Array rawRewards = ((global::haxe.root.Array) (value) );
						int index = rawRewards.length;
						global::lanvetor.rambo.gameData.ContractRewardResult[] rewards = new global::lanvetor.rambo.gameData.ContractRewardResult[index];
						while (index-- > 0) {
							rewards[index] = new global::lanvetor.rambo.gameData.ContractRewardResult(rawRewards.__get(index));
						}
						
						this._optionalRewards = rewards;
						if (this.optionalRewardsChanged != null) {
							this.optionalRewardsChanged.Invoke(this._optionalRewards);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: optionalRewards");
					}
					
					
					break;
				}
				
				
				case "totalValue":
				{
					if (!last) {
						this._totalValue = global::haxe.lang.Runtime.toInt(value);
						if (this.totalValueChanged != null) {
							this.totalValueChanged.Invoke(this._totalValue);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: totalValue");
					}
					
					
					break;
				}
				
				
				default:
				{
					path.Push(tname);
					return false;
				}
				
			}
			
			
			return true;
		}
		
		protected ContractRewardResult _get_baseReward() {
			return this._baseReward;
		}
		
		
		protected DispatchingDictionary<string, int, int?> _get_cost() {
			return this._cost;
		}
		
		
		protected double _get_duration() {
			return this._duration;
		}
		
		
		protected ContractRewardResult[] _get_optionalRewards() {
			return this._optionalRewards;
		}
		
		
		protected int _get_totalValue() {
			return this._totalValue;
		}
	}
}
