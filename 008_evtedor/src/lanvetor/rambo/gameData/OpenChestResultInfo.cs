/*
 * Pairs a chest identifier with the list of results from opening it. Both keys are read
 * unconditionally in the constructor. result is turned into an array by DataConvert.array, which
 * wraps each element in a new OpenChestResult. Dispatch only takes whole-field replacements, and
 * neither field accepts a deeper path.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A chest opened and what came out of it.
	/// </summary>
	public class OpenChestResultInfo : global::lanvetor.rambo.gameData.IDispatcher
	{
		public OpenChestResultInfo(object value)
		{
			this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			// Each source element passes through the lambda into its own OpenChestResult.
			this._result = global::lanvetor.DataConvert.array<global::lanvetor.rambo.gameData.OpenChestResult>(global::haxe.lang.Runtime.getField(value, "result", 142895325, true), (v) => new global::lanvetor.rambo.gameData.OpenChestResult(v));
		}
		
		public event global::System.Action<string> chestChanged;
		public string chest { get { return this._get_chest(); } }
		protected string _get_chest() { return this._chest; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> resultChanged;
		public global::lanvetor.rambo.gameData.OpenChestResult[] result { get { return this._get_result(); } }
		protected global::lanvetor.rambo.gameData.OpenChestResult[] _get_result() { return this._result; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "chest":
				{
					if (!tmp)
					{
						this._chest = global::haxe.lang.Runtime.toString(value);
						if (this.chestChanged != null)
						{
							this.chestChanged(this._chest);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: chest");
					}
				}
				break;
				case "result":
				{
					if (!tmp)
					{
						// A null value gives a null array rather than an empty one. A non-null
						// value rebuilds every OpenChestResult, so earlier element objects are not
						// reused. Because result takes no nested path, changing one element means
						// sending the whole list again.
						this._result = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.gameData.OpenChestResult>(value, (v) => new global::lanvetor.rambo.gameData.OpenChestResult(v)) );
						if (this.resultChanged != null)
						{
							this.resultChanged(this._result);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: result");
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
		
		protected string _chest;
		protected global::lanvetor.rambo.gameData.OpenChestResult[] _result;
	}
}
