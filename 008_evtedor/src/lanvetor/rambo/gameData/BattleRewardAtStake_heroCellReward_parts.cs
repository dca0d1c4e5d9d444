/*
 * Holds one hero-parts reward, a hero id and an amount, and keeps both current from change
 * messages. Construction reads only the keys the source object carries, leaving null or 0 for
 * absent ones. Dispatch then overwrites a field named by a one-segment path and raises that
 * field's Changed event with the stored value.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The hero parts a hero cell gives: the hero and the amount.
	/// </summary>
	public class BattleRewardAtStake_heroCellReward_parts : global::lanvetor.rambo.gameData.IDispatcher
	{
		public BattleRewardAtStake_heroCellReward_parts(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "amount"))
			{
				this._amount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true));
			}
			
		}
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> amountChanged;
		public int amount { get { return this._get_amount(); } }
		protected int _get_amount() { return this._amount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when more segments lie under the popped one. Neither field can hold a deeper
			// path, so that case throws.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
				case "amount":
				{
					if (!tmp)
					{
						// The raw value passes through the runtime's int conversion before it is
						// stored and sent to amountChanged.
						this._amount = global::haxe.lang.Runtime.toInt(value);
						if (this.amountChanged != null)
						{
							this.amountChanged(this._amount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
				}
				break;
				default:
				{
					// A name this class does not own is restored to the stack and false is
					// returned, leaving the caller's path intact.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _defId;
		protected int _amount;
	}
}
