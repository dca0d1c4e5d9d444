/*
 * Keeps what is known of another clan: its id, clan data, member infos, name and logo. The
 * constructor requires id and copies the rest only when present. Dispatch then replaces one field
 * at a time and fires that field's event. clanData and the memberInfos elements are kept as
 * untyped objects exactly as received, so no part of them can take a nested update.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// What another clan shows of itself: its id and clan data.
	/// </summary>
	public class ClanInfo : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanInfo(object value)
		{
			// id has no hasField check, so the source is expected to carry it.
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			if (global::haxe.root.Reflect.hasField(value, "clanData"))
			{
				// clanData is stored as given with no conversion, so readers must know its shape
				// themselves.
				this._clanData = global::haxe.lang.Runtime.getField(value, "clanData", 1971227936, true);
			}
			
			if (global::haxe.root.Reflect.hasField(value, "memberInfos"))
			{
				// The identity lambda copies the elements into an object[] without changing them.
				this._memberInfos = global::lanvetor.DataConvert.array<object>(global::haxe.lang.Runtime.getField(value, "memberInfos", 1075376011, true), (v) => v);
			}
			
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "logo"))
			{
				this._logo = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "logo", 1203216235, true));
			}
			
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<object> clanDataChanged;
		public object clanData { get { return this._get_clanData(); } }
		protected object _get_clanData() { return this._clanData; }
		
		public event global::System.Action<object[]> memberInfosChanged;
		public object[] memberInfos { get { return this._get_memberInfos(); } }
		protected object[] _get_memberInfos() { return this._memberInfos; }
		
		public event global::System.Action<string> nameChanged;
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public event global::System.Action<int> logoChanged;
		public int logo { get { return this._get_logo(); } }
		protected int _get_logo() { return this._logo; }
		
		/// <summary>
		/// No field here forwards to a nested dispatcher. Any name left under the popped one
		/// therefore makes the matching case throw, for example clanData followed by any inner
		/// name.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "id":
				{
					if (!tmp)
					{
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				case "clanData":
				{
					if (!tmp)
					{
						// Unlike the other cases, value is assigned without conversion, so a null
						// value stores null.
						this._clanData = value;
						if (this.clanDataChanged != null)
						{
							this.clanDataChanged(this._clanData);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: clanData");
					}
				}
				break;
				case "memberInfos":
				{
					if (!tmp)
					{
						// A null value clears memberInfos. Any other value is copied element by
						// element into a new array.
						this._memberInfos = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<object>(value, (v) => v) );
						if (this.memberInfosChanged != null)
						{
							this.memberInfosChanged(this._memberInfos);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: memberInfos");
					}
				}
				break;
				case "name":
				{
					if (!tmp)
					{
						this._name = global::haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null)
						{
							this.nameChanged(this._name);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: name");
					}
				}
				break;
				case "logo":
				{
					if (!tmp)
					{
						// logo is an int, so the value goes through toInt before logoChanged fires
						// with the stored number.
						this._logo = global::haxe.lang.Runtime.toInt(value);
						if (this.logoChanged != null)
						{
							this.logoChanged(this._logo);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: logo");
					}
				}
				break;
				default:
				{
					// Pushing the name back leaves the stack unchanged for the caller whenever
					// false is returned.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _id;
		protected object _clanData;
		protected object[] _memberInfos;
		protected string _name;
		protected int _logo;
	}
}
