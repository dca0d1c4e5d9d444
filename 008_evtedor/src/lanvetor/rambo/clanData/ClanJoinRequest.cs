/*
 * Holds the message of one join request. It is read from a loosely typed object when the key is
 * present and later replaced through Dispatch, which fires messageChanged after each write.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A player's request to join the clan, kept under the player's id: the message the player wrote.
	/// </summary>
	public class ClanJoinRequest : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanJoinRequest(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "message"))
			{
				this._message = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "message", 437335495, true));
			}
		}
		
		public event global::System.Action<string> messageChanged;
		public string message { get { return this._get_message(); } }
		protected string _get_message() { return this._message; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// A path that continues below message throws, since a string has no fields to update.
			// Any other name is pushed back and false is returned.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "message":
				{
					if (!tmp)
					{
						this._message = global::haxe.lang.Runtime.toString(value);
						if (this.messageChanged != null)
						{
							this.messageChanged(this._message);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: message");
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
		
		protected string _message;
	}
}
