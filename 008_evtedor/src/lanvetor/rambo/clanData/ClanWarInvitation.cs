/*
 * Holds a clan war invitation, built from a dynamic object and kept current by Dispatch. clanId is
 * optional and stays null when absent, while expireTime is always read as a double. Dispatch
 * accepts only one-segment paths naming one of the two fields; it stores the new value, then
 * raises that field's Changed event.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// An invitation to a clan war and when it expires.
	/// </summary>
	public class ClanWarInvitation : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarInvitation(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "clanId"))
			{
				this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			}
			
			this._expireTime = global::haxe.lang.Runtime.getField_f(value, "expireTime", 1189599116, true);
		}
		
		public event global::System.Action<string> clanIdChanged;
		public string clanId { get { return this._get_clanId(); } }
		protected string _get_clanId() { return this._clanId; }
		
		public event global::System.Action<double> expireTimeChanged;
		public double expireTime { get { return this._get_expireTime(); } }
		protected double _get_expireTime() { return this._expireTime; }
		
		/// <summary>
		/// Both fields are scalars, so any deeper path throws. An unknown name is pushed back and
		/// false is returned, which leaves the stack as it was on entry.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "clanId":
				{
					if (!tmp)
					{
						this._clanId = global::haxe.lang.Runtime.toString(value);
						if (this.clanIdChanged != null)
						{
							this.clanIdChanged(this._clanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
				}
				break;
				case "expireTime":
				{
					if (!tmp)
					{
						// The value is stored before expireTimeChanged fires, so handlers reading
						// expireTime see the new time.
						this._expireTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.expireTimeChanged != null)
						{
							this.expireTimeChanged(this._expireTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: expireTime");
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
		
		protected string _clanId;
		protected double _expireTime;
	}
}
