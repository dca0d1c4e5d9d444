/*
 * Holds a first-period district's difficulty string and state object, built from a dynamic object
 * and later updated through Dispatch. Dispatch takes a path stack whose top names the field to
 * change: a one-segment path replaces the field and raises its change event, while a longer path
 * is accepted only for state and is forwarded to the state object.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A district of the clan war's first period: its difficulty and where it stands.
	/// </summary>
	public class ClanWarFirstPeriodDistrict : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarFirstPeriodDistrict(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "difficulty"))
			{
				this._difficulty = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "difficulty", 1200508475, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "state"))
			{
				this._state = new global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			}
			
		}
		
		public event global::System.Action<string> difficultyChanged;
		public string difficulty { get { return this._get_difficulty(); } }
		protected string _get_difficulty() { return this._difficulty; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState> stateChanged;
		public global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState state { get { return this._get_state(); } }
		protected global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState _get_state() { return this._state; }
		
		/// <summary>
		/// Example: a stack holding only difficulty pops that name, finds the stack empty, stores
		/// the value as a string, fires difficultyChanged and returns true. An unknown top name is
		/// pushed back, leaving the stack as it came in, and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "difficulty":
				{
					if (!tmp)
					{
						this._difficulty = global::haxe.lang.Runtime.toString(value);
						if (this.difficultyChanged != null)
						{
							this.difficultyChanged(this._difficulty);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: difficulty");
					}
				}
				break;
				case "state":
				{
					if (!tmp)
					{
						// A null value clears state to null; otherwise a new state object is built
						// from the value and passed to stateChanged.
						this._state = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState(value) );
						if (this.stateChanged != null)
						{
							this.stateChanged(this._state);
						}
					}
					else
					{
						// Forwarding needs a current state object; the popped segment is already
						// gone, so the state receives only the rest of the path.
						this.state.Dispatch(path, value);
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
		
		protected string _difficulty;
		protected global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState _state;
	}
}
