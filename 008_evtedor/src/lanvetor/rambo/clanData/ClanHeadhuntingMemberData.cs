/*
 * Tracks one member's headhunting progress: points, attack count, the indices of rewards already
 * received, the final-reward flag and the current battle. The constructor reads userId and points
 * without checking for them and reads the other fields only when they are present. Dispatch then
 * applies single-field updates addressed by a stack of names and fires the matching event after
 * each write. Only currentBattle owns a nested dispatcher, so it is the only field that passes
 * deeper paths on.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// One member in clan headhunting: points, attacks and the rewards received.
	/// </summary>
	public class ClanHeadhuntingMemberData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanHeadhuntingMemberData(object value)
		{
			// userId and points have no hasField check, so the source is expected to carry both.
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			// points is read through getField_f and a cast to int, while Dispatch converts it with
			// toInt.
			this._points = ((int) (global::haxe.lang.Runtime.getField_f(value, "points", 1999508003, true)) );
			if (global::haxe.root.Reflect.hasField(value, "attacksCount"))
			{
				this._attacksCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attacksCount", 907949348, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "receivedRewardIdxs"))
			{
				// The lambda turns each element into an int and the result is a new int[]. A
				// source array of 0 and 2 gives int[] {0, 2}.
				this._receivedRewardIdxs = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "receivedRewardIdxs", 1934440742, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "finalRewardCollected"))
			{
				// A present but null value stays null, so null, false and true are three separate
				// states. The field is read twice: once for the null test and once to convert it.
				this._finalRewardCollected = ( (global::haxe.lang.Runtime.getField(value, "finalRewardCollected", 1847859268, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "finalRewardCollected", 1847859268, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "currentBattle"))
			{
				// No null test is made before wrapping here, whereas Dispatch maps a null value to
				// a null battle.
				this._currentBattle = new global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData(global::haxe.lang.Runtime.getField(value, "currentBattle", 960054865, true));
			}
			
		}
		
		public event global::System.Action<string> userIdChanged;
		public string userId { get { return this._get_userId(); } }
		protected string _get_userId() { return this._userId; }
		
		public event global::System.Action<int> pointsChanged;
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public event global::System.Action<int> attacksCountChanged;
		public int attacksCount { get { return this._get_attacksCount(); } }
		protected int _get_attacksCount() { return this._attacksCount; }
		
		public event global::System.Action<int[]> receivedRewardIdxsChanged;
		public int[] receivedRewardIdxs { get { return this._get_receivedRewardIdxs(); } }
		protected int[] _get_receivedRewardIdxs() { return this._receivedRewardIdxs; }
		
		public event global::System.Action<bool?> finalRewardCollectedChanged;
		public bool? finalRewardCollected { get { return this._get_finalRewardCollected(); } }
		protected bool? _get_finalRewardCollected() { return this._finalRewardCollected; }
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData> currentBattleChanged;
		public global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData currentBattle { get { return this._get_currentBattle(); } }
		protected global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData _get_currentBattle() { return this._currentBattle; }
		
		/// <summary>
		/// Returns true when the top name is one of this class's fields and false otherwise. A path
		/// with currentBattle on top is handed on with only the names below it left on the stack.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp is true when more names remain after the popped one. That means the change
			// targets something inside the named field rather than the field itself.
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
				case "points":
				{
					if (!tmp)
					{
						this._points = global::haxe.lang.Runtime.toInt(value);
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
					}
				}
				break;
				case "attacksCount":
				{
					if (!tmp)
					{
						this._attacksCount = global::haxe.lang.Runtime.toInt(value);
						if (this.attacksCountChanged != null)
						{
							this.attacksCountChanged(this._attacksCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: attacksCount");
					}
				}
				break;
				case "receivedRewardIdxs":
				{
					if (!tmp)
					{
						// A whole-array update replaces the array. A null value clears it to null
						// instead of being converted.
						this._receivedRewardIdxs = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<int>(value, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.receivedRewardIdxsChanged != null)
						{
							this.receivedRewardIdxsChanged(this._receivedRewardIdxs);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: receivedRewardIdxs");
					}
				}
				break;
				case "finalRewardCollected":
				{
					if (!tmp)
					{
						this._finalRewardCollected = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.finalRewardCollectedChanged != null)
						{
							this.finalRewardCollectedChanged(this._finalRewardCollected);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: finalRewardCollected");
					}
				}
				break;
				case "currentBattle":
				{
					if (!tmp)
					{
						// Replacing currentBattle builds a new object, so handlers attached to the
						// old battle's events stop receiving its updates.
						this._currentBattle = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData(value) );
						if (this.currentBattleChanged != null)
						{
							this.currentBattleChanged(this._currentBattle);
						}
					}
					else
					{
						// A deeper change goes to the existing battle, which must be non-null
						// here. This method returns true whatever the nested Dispatch returns.
						this.currentBattle.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// The popped name is pushed back, so the caller gets the stack as it was and
					// can offer it to another dispatcher.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _userId;
		protected int _points;
		protected int _attacksCount;
		protected int[] _receivedRewardIdxs;
		protected bool? _finalRewardCollected;
		protected global::lanvetor.rambo.clanData.ClanWarMemberCurrentBattleData _currentBattle;
	}
}
