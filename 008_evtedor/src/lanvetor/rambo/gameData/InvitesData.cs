/*
 * Holds the player's invite state: a dictionary of invited users, the claimed reward counts and
 * the inviter ids. It is built from a dynamic object and updated through Dispatch. The users
 * dictionary is itself a dispatcher, so a path that continues past users is passed into it, while
 * the two arrays accept only wholesale replacement. Each replacement raises the field's changed
 * event with the new value, which may be null.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The player's invites: the invited users by id with the state of their reward, the rewards by
	/// count already claimed, and the players who invited this one.
	/// </summary>
	public class InvitesData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public InvitesData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "users"))
			{
				// The dictionary keeps string keys unchanged through k => k. It converts values
				// with a delegate from a lazily created shared instance: the ?? assignment creates
				// that instance on first use and reuses it afterwards.
				this._users = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (global::lanvetor.rambo.gameData.InvitesData_new_711__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.InvitesData_new_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.InvitesData_new_711__Fun())).Delegate, global::haxe.lang.Runtime.getField(value, "users", 707948488, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "claimedRewards"))
			{
				// DataConvert.array is given a converter that turns each raw value into an int.
				// Inviters below is built the same way with strings.
				this._claimedRewards = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "claimedRewards", 1689637001, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "inviters"))
			{
				this._inviters = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "inviters", 1142102474, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> usersChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> users { get { return this._get_users(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_users() { return this._users; }
		
		public event global::System.Action<int[]> claimedRewardsChanged;
		public int[] claimedRewards { get { return this._get_claimedRewards(); } }
		protected int[] _get_claimedRewards() { return this._claimedRewards; }
		
		public event global::System.Action<string[]> invitersChanged;
		public string[] inviters { get { return this._get_inviters(); } }
		protected string[] _get_inviters() { return this._inviters; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "users":
				{
					if (!tmp)
					{
						// Replacing users builds a new dictionary from the raw value, and null
						// clears it. Handlers holding the old dictionary will not see later nested
						// updates.
						this._users = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (global::lanvetor.rambo.gameData.InvitesData_Dispatch_711__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.InvitesData_Dispatch_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.InvitesData_Dispatch_711__Fun())).Delegate, value) );
						if (this.usersChanged != null)
						{
							this.usersChanged(this._users);
						}
					}
					else
					{
						// The remaining names stay on the stack for the dictionary to pop and
						// apply.
						this.users.Dispatch(path, value);
					}
				}
				break;
				case "claimedRewards":
				{
					if (!tmp)
					{
						// Arrays are rebuilt in full from the new value. There is no path for
						// changing one element, which is why deeper paths throw.
						this._claimedRewards = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<int>(value, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.claimedRewardsChanged != null)
						{
							this.claimedRewardsChanged(this._claimedRewards);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: claimedRewards");
					}
				}
				break;
				case "inviters":
				{
					if (!tmp)
					{
						this._inviters = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.invitersChanged != null)
						{
							this.invitersChanged(this._inviters);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: inviters");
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
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _users;
		protected int[] _claimedRewards;
		protected string[] _inviters;
	}
}
