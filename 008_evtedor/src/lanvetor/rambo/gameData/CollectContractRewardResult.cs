/*
 * Wraps the result of collecting a contract reward in one nested ContractRewardResult. The
 * constructor builds it only when the source object has the result key. Dispatch replaces it whole
 * on a one-segment path, or sends deeper paths into the existing result object.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// What collecting a contract reward gave.
	/// </summary>
	public class CollectContractRewardResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		public CollectContractRewardResult(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "result"))
			{
				// The nested class reads its own fields from the sub-object.
				this._result = new global::lanvetor.rambo.gameData.ContractRewardResult(global::haxe.lang.Runtime.getField(value, "result", 142895325, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractRewardResult> resultChanged;
		public global::lanvetor.rambo.gameData.ContractRewardResult result { get { return this._get_result(); } }
		protected global::lanvetor.rambo.gameData.ContractRewardResult _get_result() { return this._result; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "result":
				{
					if (!tmp)
					{
						// Null clears the result. Any other value builds a new object, so
						// references to the previous one stop being updated.
						this._result = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.ContractRewardResult(value) );
						if (this.resultChanged != null)
						{
							this.resultChanged(this._result);
						}
					}
					else
					{
						// A path of result followed by one of its fields is handled by that
						// object, which must already exist.
						this.result.Dispatch(path, value);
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
		
		protected global::lanvetor.rambo.gameData.ContractRewardResult _result;
	}
}
