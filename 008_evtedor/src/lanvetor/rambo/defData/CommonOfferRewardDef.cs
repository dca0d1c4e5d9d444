using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The base of an offer's reward: the amount given.
	/// </summary>
	public class CommonOfferRewardDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public CommonOfferRewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "amount"))
			{
				this._amount = ( (global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true))) );
			}
			
		}
		
		public event global::System.Action<int?> amountChanged;
		public int? amount { get { return this._get_amount(); } }
		protected int? _get_amount() { return this._amount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "amount":
				{
					if (!tmp)
					{
						this._amount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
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
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _amount;
	}
}
