/*
 * Holds the fields every clan log entry carries, the user id and the time, and keeps them current
 * through Dispatch. Each accepted update writes the field and then fires its change event.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// One entry of a clan log: who and when.
	/// </summary>
	public class ClanLogBase : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanLogBase(object value)
		{
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			// Both userId and time are read without a hasField check, so the source must carry
			// them.
			this._time = (long)global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true);
		}
		
		public event global::System.Action<string> userIdChanged;
		public string userId { get { return this._get_userId(); } }
		protected string _get_userId() { return this._userId; }
		
		public event global::System.Action<long> timeChanged;
		public long time { get { return this._get_time(); } }
		protected long _get_time() { return this._time; }
		
		/// <summary>
		/// The method is virtual, so a derived class can handle further field names and fall back
		/// to these.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "userId":
				{
					if (!tmp)
					{
						this._userId = global::haxe.lang.Runtime.toString(value);
						if (this.userIdChanged != null)
						{
							this.userIdChanged(this._userId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
				}
				break;
				case "time":
				{
					if (!tmp)
					{
						// The cast from double to long truncates toward zero, so 12.7 is stored as
						// 12.
						this._time = (long)global::haxe.lang.Runtime.toDouble(value);
						if (this.timeChanged != null)
						{
							this.timeChanged(this._time);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: time");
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
		
		protected string _userId;
		protected long _time;
	}
}
