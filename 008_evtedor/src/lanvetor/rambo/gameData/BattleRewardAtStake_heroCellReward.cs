/*
 * Holds what a hero cell awards, hero parts and an ability card, as two optional nested objects.
 * Dispatch replaces either one when the path ends at its name, raising partsChanged or
 * abilitiesChanged. A longer path goes to that object's own Dispatch, and no event is raised here.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// What a hero cell gives: the parts of a hero or an ability card.
	/// </summary>
	public class BattleRewardAtStake_heroCellReward : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Either key may be missing, which leaves parts or abilities null.
		/// </summary>
		public BattleRewardAtStake_heroCellReward(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "parts"))
			{
				this._parts = new global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_parts(global::haxe.lang.Runtime.getField(value, "parts", 1029017888, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abilities"))
			{
				this._abilities = new global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_abilities(global::haxe.lang.Runtime.getField(value, "abilities", 1370543240, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_parts> partsChanged;
		public global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_parts parts { get { return this._get_parts(); } }
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_parts _get_parts() { return this._parts; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_abilities> abilitiesChanged;
		public global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_abilities abilities { get { return this._get_abilities(); } }
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_abilities _get_abilities() { return this._abilities; }
		
		/// <summary>
		/// Pops the top name, and tmp is true when more names remain, meaning the change lies
		/// inside parts or abilities. Returns false, with the name pushed back, for any other name.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "parts":
				{
					if (!tmp)
					{
						// A null value clears parts and still raises partsChanged, with null.
						this._parts = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_parts(value) );
						if (this.partsChanged != null)
						{
							this.partsChanged(this._parts);
						}
					}
					else
					{
						// parts must already exist, because it is dereferenced without a check.
						// The nested return value is not used, so this method returns true once
						// the name matched.
						this.parts.Dispatch(path, value);
					}
				}
				break;
				case "abilities":
				{
					if (!tmp)
					{
						this._abilities = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_abilities(value) );
						if (this.abilitiesChanged != null)
						{
							this.abilitiesChanged(this._abilities);
						}
					}
					else
					{
						this.abilities.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_parts _parts;
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_heroCellReward_abilities _abilities;
	}
}
