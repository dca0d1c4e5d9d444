/*
 * Keeps the list of claimed free chest indexes and replaces it whole whenever a change arrives.
 * The constructor converts the source's claimed array to int element by element. Dispatch accepts
 * only the bare claimed name, raises claimedChanged after storing, and pushes any other name back
 * with a false result.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The unique free chests the player has claimed, by index.
	/// </summary>
	public class FreeChestData_unique : global::lanvetor.rambo.gameData.IDispatcher
	{
		public FreeChestData_unique(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "claimed"))
			{
				this._claimed = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "claimed", 1659936475, true), (x) => global::haxe.lang.Runtime.toInt(x));
			}
		}
		
		public event global::System.Action<int[]> claimedChanged;
		public int[] claimed { get { return this._get_claimed(); } }
		protected int[] _get_claimed() { return this._claimed; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "claimed":
				{
					// A new array instance is swapped in, so a deeper path cannot address a single
					// element. A null value clears the list to null.
					if (!tmp)
					{
						this._claimed = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<int>(value, (x) => global::haxe.lang.Runtime.toInt(x)) );
						if (this.claimedChanged != null)
						{
							this.claimedChanged(this._claimed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: claimed");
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
		
		protected int[] _claimed;
	}
}
