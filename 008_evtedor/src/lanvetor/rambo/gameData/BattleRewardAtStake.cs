/*
 * Describes the reward a battle offers. Resources and reputation are name-to-amount dictionaries,
 * consumables is an array, and heroCellReward is a nested object. The constructor sets only the
 * keys present in the source object. Dispatch applies one change given as a stack of names. For
 * resources, reputation and heroCellReward it forwards a longer path to that child's Dispatch,
 * while consumables can only be replaced whole. Each replacement raises the matching event after
 * the field is set.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The reward a battle puts at stake: the resources, reputation and consumables a won battle
	/// may give, and the hero parts or ability card of a hero cell.
	/// </summary>
	public class BattleRewardAtStake : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Absent keys leave their fields null, so a reward may carry any subset of the four parts.
		/// </summary>
		public BattleRewardAtStake(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resources"))
			{
				// Keys are kept as strings and values converted to int, and reputation is built
				// the same way.
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reputation"))
			{
				this._reputation = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "reputation", 1779036217, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "consumables"))
			{
				// Each array element is wrapped in a defData
				// BattleRewardAtStake_consumables_element.
				this._consumables = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element>(global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true), (v) => new global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroCellReward"))
			{
				this._heroCellReward = new global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward(global::haxe.lang.Runtime.getField(value, "heroCellReward", 1003179851, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> reputationChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> reputation { get { return this._get_reputation(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_reputation() { return this._reputation; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element[]> consumablesChanged;
		public global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element[] consumables { get { return this._get_consumables(); } }
		protected global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element[] _get_consumables() { return this._consumables; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward> heroCellRewardChanged;
		public global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward heroCellReward { get { return this._get_heroCellReward(); } }
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward _get_heroCellReward() { return this._heroCellReward; }
		
		/// <summary>
		/// tmp is true when names remain below the popped one. Example: a stack holding "resources"
		/// over a resource name forwards that name and the value to resources.Dispatch and returns
		/// true.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "resources":
				{
					if (!tmp)
					{
						// A null value clears the dictionary and fires the event with null.
						// Otherwise a new dictionary replaces the old one.
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						// The dictionary must already be set, because the property is used without
						// a null check. resourcesChanged is not raised for a change inside it.
						this.resources.Dispatch(path, value);
					}
				}
				break;
				case "reputation":
				{
					if (!tmp)
					{
						this._reputation = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.reputationChanged != null)
						{
							this.reputationChanged(this._reputation);
						}
					}
					else
					{
						this.reputation.Dispatch(path, value);
					}
				}
				break;
				case "consumables":
				{
					if (!tmp)
					{
						this._consumables = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element>(value, (v) => new global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element(v)) );
						if (this.consumablesChanged != null)
						{
							this.consumablesChanged(this._consumables);
						}
					}
					else
					{
						// The array has no nested dispatch, so a deeper path throws.
						throw new global::System.Exception("Invalid change dispatch: consumables");
					}
				}
				break;
				case "heroCellReward":
				{
					if (!tmp)
					{
						this._heroCellReward = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward(value) );
						if (this.heroCellRewardChanged != null)
						{
							this.heroCellRewardChanged(this._heroCellReward);
						}
					}
					else
					{
						// heroCellReward must already exist here. The rest of the path goes to its
						// own Dispatch, and heroCellRewardChanged is not raised.
						this.heroCellReward.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back and false returned, so the caller sees the
					// stack unchanged.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _reputation;
		protected global::lanvetor.rambo.defData.BattleRewardAtStake_consumables_element[] _consumables;
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward _heroCellReward;
	}
}
