/*
 * Holds the end time and optional target of a member's current battle, built from a dynamic object
 * and updated through Dispatch. endTime is always read as a double; targetId stays null when
 * absent. Both fields are scalars, so Dispatch accepts only one-segment paths and throws on
 * anything deeper.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// The battle a clan member fights now and when it ends.
	/// </summary>
	public class ClanWarMemberCurrentBattleData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarMemberCurrentBattleData(object value)
		{
			// endTime is read with no hasField check, so it is treated as always present.
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			if (global::haxe.root.Reflect.hasField(value, "targetId"))
			{
				this._targetId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "targetId", 1384999308, true));
			}
			
		}
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public event global::System.Action<string> targetIdChanged;
		public string targetId { get { return this._get_targetId(); } }
		protected string _get_targetId() { return this._targetId; }
		
		/// <summary>
		/// When called from ClanWarMember.Dispatch, the currentBattle segment is already popped, so
		/// the top here is endTime or targetId. Any other name is pushed back and false is
		/// returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "endTime":
				{
					if (!tmp)
					{
						// The new end time is stored before endTimeChanged fires, so handlers
						// reading endTime see it.
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				case "targetId":
				{
					if (!tmp)
					{
						this._targetId = global::haxe.lang.Runtime.toString(value);
						if (this.targetIdChanged != null)
						{
							this.targetIdChanged(this._targetId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetId");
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
		
		protected double _endTime;
		protected string _targetId;
	}
}
