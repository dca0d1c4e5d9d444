/*
 * Tracks a clan chest period: its start and end times, optional offset, period and duration, the
 * clan's points, per-member entries, chest counts keyed by string, and the chosen reward index and
 * reward. The constructor builds this state from a raw object, wrapping members and chests in
 * DispatchingDictionary instances and reward in a CommonRewardDef. Dispatch then applies
 * path-addressed updates. Leaf fields are replaced and announced through their Changed events,
 * while deeper paths into members or chests are forwarded to those dictionaries' own Dispatch.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// The clan chest: points the members collected and the chest rewards of the period.
	/// </summary>
	public class ClanChestData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// startTime, endTime and points are read with no presence check, while every other key is
		/// read only if Reflect.hasField finds it. A missing optional key leaves null, since all of
		/// those fields are nullable or reference types.
		/// </summary>
		public ClanChestData(object value)
		{
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			if (global::haxe.root.Reflect.hasField(value, "offset"))
			{
				this._offset = ( (global::haxe.lang.Runtime.getField(value, "offset", 1614780307, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "offset", 1614780307, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "period"))
			{
				this._period = ( (global::haxe.lang.Runtime.getField(value, "period", 991650049, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "period", 991650049, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				this._duration = ( (global::haxe.lang.Runtime.getField(value, "duration", 344854356, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true))) );
			}
			
			// getField_f yields a double and the cast truncates toward zero, so a raw 12.9 is
			// stored as 12.
			this._points = ((int) (global::haxe.lang.Runtime.getField_f(value, "points", 1999508003, true)) );
			if (global::haxe.root.Reflect.hasField(value, "members"))
			{
				// The dictionary receives the raw members object together with an identity key
				// lambda and a lambda that wraps each raw value in ClanChestData_members_value.
				this._members = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanChestData_members_value, global::lanvetor.rambo.clanData.ClanChestData_members_value>((k) => k, (v) => new global::lanvetor.rambo.clanData.ClanChestData_members_value(v), global::haxe.lang.Runtime.getField(value, "members", 443559129, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				// Built the same way as members, but each value is converted with Runtime.toInt
				// rather than wrapped in an object.
				this._chests = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardIdx"))
			{
				this._rewardIdx = ( (global::haxe.lang.Runtime.getField(value, "rewardIdx", 58667022, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rewardIdx", 58667022, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// A null reward stays null; any other raw value is handed whole to the
				// CommonRewardDef constructor.
				this._reward = ( (global::haxe.lang.Runtime.getField(value, "reward", 186260335, true) == default(object)) ? null : new global::lanvetor.rambo.defData.CommonRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true)) );
			}
			
		}
		
		public event global::System.Action<double> startTimeChanged;
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public event global::System.Action<double?> offsetChanged;
		public double? offset { get { return this._get_offset(); } }
		protected double? _get_offset() { return this._offset; }
		
		public event global::System.Action<double?> periodChanged;
		public double? period { get { return this._get_period(); } }
		protected double? _get_period() { return this._period; }
		
		public event global::System.Action<double?> durationChanged;
		public double? duration { get { return this._get_duration(); } }
		protected double? _get_duration() { return this._duration; }
		
		public event global::System.Action<int> pointsChanged;
		public int points { get { return this._get_points(); } }
		protected int _get_points() { return this._points; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanChestData_members_value, global::lanvetor.rambo.clanData.ClanChestData_members_value>> membersChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanChestData_members_value, global::lanvetor.rambo.clanData.ClanChestData_members_value> members { get { return this._get_members(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanChestData_members_value, global::lanvetor.rambo.clanData.ClanChestData_members_value> _get_members() { return this._members; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> chestsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> chests { get { return this._get_chests(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_chests() { return this._chests; }
		
		public event global::System.Action<int?> rewardIdxChanged;
		public int? rewardIdx { get { return this._get_rewardIdx(); } }
		protected int? _get_rewardIdx() { return this._rewardIdx; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.CommonRewardDef> rewardChanged;
		public global::lanvetor.rambo.defData.CommonRewardDef reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.defData.CommonRewardDef _get_reward() { return this._reward; }
		
		/// <summary>
		/// Pops the field name from the path and then does one of four things. It replaces that
		/// field, or forwards the rest of the path into members or chests, or throws when a deeper
		/// path targets a scalar field, or restores the stack and returns false for a name it does
		/// not own. For example, with chests on top of the stack and a chest key below it, chests
		/// is popped, one segment remains, and chests.Dispatch receives the stack with only that
		/// key left.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when segments remain after the popped name; only members and chests accept that
			// case.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "startTime":
				{
					if (!tmp)
					{
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.startTimeChanged != null)
						{
							this.startTimeChanged(this._startTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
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
				case "offset":
				{
					if (!tmp)
					{
						this._offset = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.offsetChanged != null)
						{
							this.offsetChanged(this._offset);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: offset");
					}
				}
				break;
				case "period":
				{
					if (!tmp)
					{
						this._period = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.periodChanged != null)
						{
							this.periodChanged(this._period);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: period");
					}
				}
				break;
				case "duration":
				{
					if (!tmp)
					{
						this._duration = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.durationChanged != null)
						{
							this.durationChanged(this._duration);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: duration");
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
						// Here value goes straight to toInt, whereas the constructor reads points
						// as a double and truncates it.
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
				case "members":
				{
					if (!tmp)
					{
						// A whole-field update builds a new dictionary from value rather than
						// editing the current one. Code holding the old members instance keeps the
						// old entries, and subscribing to membersChanged is how to learn of the
						// replacement. A null value sets members to null.
						this._members = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanChestData_members_value, global::lanvetor.rambo.clanData.ClanChestData_members_value>((k) => k, (v) => new global::lanvetor.rambo.clanData.ClanChestData_members_value(v), value) );
						if (this.membersChanged != null)
						{
							this.membersChanged(this._members);
						}
					}
					else
					{
						// The remaining path, with members already popped, is handed to the
						// dictionary, which handles the next segment itself; this method still
						// returns true afterward.
						this.members.Dispatch(path, value);
					}
				}
				break;
				case "chests":
				{
					if (!tmp)
					{
						this._chests = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.chestsChanged != null)
						{
							this.chestsChanged(this._chests);
						}
					}
					else
					{
						// Same forwarding as members: the chest key and anything below it are
						// resolved by the chests dictionary.
						this.chests.Dispatch(path, value);
					}
				}
				break;
				case "rewardIdx":
				{
					if (!tmp)
					{
						this._rewardIdx = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.rewardIdxChanged != null)
						{
							this.rewardIdxChanged(this._rewardIdx);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rewardIdx");
					}
				}
				break;
				case "reward":
				{
					if (!tmp)
					{
						// Each non-null reward update builds a fresh CommonRewardDef, so
						// rewardChanged receives a different instance from the previous one.
						this._reward = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.CommonRewardDef(value) );
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: reward");
					}
				}
				break;
				default:
				{
					// Putting the name back leaves the stack as the caller passed it, so a false
					// return means nothing was consumed or changed.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected double _startTime;
		protected double _endTime;
		protected double? _offset;
		protected double? _period;
		protected double? _duration;
		protected int _points;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanChestData_members_value, global::lanvetor.rambo.clanData.ClanChestData_members_value> _members;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _chests;
		protected int? _rewardIdx;
		protected global::lanvetor.rambo.defData.CommonRewardDef _reward;
	}
}
