/*
 * Holds the id of a finished clan war, read from a dynamic object in which it is optional; when
 * absent it defaults to 0. Dispatch replaces warId from a one-segment path and raises warIdChanged
 * after storing the new value.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// How the clan's last war ended: the war it was.
	/// </summary>
	public class ClanWarResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarResult(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "warId"))
			{
				this._warId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "warId", 1159953187, true));
			}
			
		}
		
		public event global::System.Action<int> warIdChanged;
		public int warId { get { return this._get_warId(); } }
		protected int _get_warId() { return this._warId; }
		
		/// <summary>
		/// A path deeper than warId throws. Any other name is pushed back so the stack is
		/// unchanged, and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "warId":
				{
					if (!tmp)
					{
						this._warId = global::haxe.lang.Runtime.toInt(value);
						if (this.warIdChanged != null)
						{
							this.warIdChanged(this._warId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: warId");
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
		
		protected int _warId;
	}
}
