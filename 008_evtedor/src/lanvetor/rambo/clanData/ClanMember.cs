/*
 * Tracks one clan member's standing: role, donation counts per key, speed-up and damage counts,
 * hero boost consumables from the clan, skip settings and creation time. The constructor requires
 * userId and copies the rest when present. Dispatch then applies updates named by a stack of
 * names, writing the field and firing its event. The two dictionaries are the only nested
 * dispatchers here, so only they accept paths that go below the field name; every other field
 * throws on a deeper path.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// One member of a clan: role, donations, speed-ups, damage and the consumables the clan gave.
	/// </summary>
	public class ClanMember : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanMember(object value)
		{
			// userId is read without hasField, so the source must carry it.
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			if (global::haxe.root.Reflect.hasField(value, "role"))
			{
				this._role = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "role", 1269754742, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "donateCount"))
			{
				// The key lambda keeps each key as given and the value lambda turns each value
				// into an int, so a source entry a: 3 yields key a with 3.
				this._donateCount = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "donateCount", 509227232, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "speedupCount"))
			{
				// A present null gives null rather than 0, so 0 remains a real count. A missing
				// key also leaves the field null.
				this._speedupCount = ( (global::haxe.lang.Runtime.getField(value, "speedupCount", 2138692557, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "speedupCount", 2138692557, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damageCount"))
			{
				this._damageCount = ( (global::haxe.lang.Runtime.getField(value, "damageCount", 717173216, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageCount", 717173216, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanHeroBoostConsumables"))
			{
				// Built the same way as donateCount, with keys kept as given and values converted
				// by toInt.
				this._clanHeroBoostConsumables = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "clanHeroBoostConsumables", 1256907549, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skipWarsState"))
			{
				this._skipWarsState = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "skipWarsState", 1061410119, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skipHeadhunting"))
			{
				// null, false and true stay distinct. The source value is read twice: once for the
				// null test and once to convert it.
				this._skipHeadhunting = ( (global::haxe.lang.Runtime.getField(value, "skipHeadhunting", 1540681936, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "skipHeadhunting", 1540681936, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "creationTime"))
			{
				// creationTime is kept as a double? and not truncated, unlike time in the log
				// entries.
				this._creationTime = ( (global::haxe.lang.Runtime.getField(value, "creationTime", 60652492, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "creationTime", 60652492, true))) );
			}
			
		}
		
		public event global::System.Action<string> userIdChanged;
		public string userId { get { return this._get_userId(); } }
		protected string _get_userId() { return this._userId; }
		
		public event global::System.Action<string> roleChanged;
		public string role { get { return this._get_role(); } }
		protected string _get_role() { return this._role; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> donateCountChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> donateCount { get { return this._get_donateCount(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_donateCount() { return this._donateCount; }
		
		public event global::System.Action<int?> speedupCountChanged;
		public int? speedupCount { get { return this._get_speedupCount(); } }
		protected int? _get_speedupCount() { return this._speedupCount; }
		
		public event global::System.Action<int?> damageCountChanged;
		public int? damageCount { get { return this._get_damageCount(); } }
		protected int? _get_damageCount() { return this._damageCount; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> clanHeroBoostConsumablesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> clanHeroBoostConsumables { get { return this._get_clanHeroBoostConsumables(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_clanHeroBoostConsumables() { return this._clanHeroBoostConsumables; }
		
		public event global::System.Action<string> skipWarsStateChanged;
		public string skipWarsState { get { return this._get_skipWarsState(); } }
		protected string _get_skipWarsState() { return this._skipWarsState; }
		
		public event global::System.Action<bool?> skipHeadhuntingChanged;
		public bool? skipHeadhunting { get { return this._get_skipHeadhunting(); } }
		protected bool? _get_skipHeadhunting() { return this._skipHeadhunting; }
		
		public event global::System.Action<double?> creationTimeChanged;
		public double? creationTime { get { return this._get_creationTime(); } }
		protected double? _get_creationTime() { return this._creationTime; }
		
		/// <summary>
		/// Each call handles exactly one update and returns true only if the top name belongs to
		/// this class.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp records whether more names follow the popped one, meaning the change targets an
			// entry inside that field.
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
				case "role":
				{
					if (!tmp)
					{
						this._role = global::haxe.lang.Runtime.toString(value);
						if (this.roleChanged != null)
						{
							this.roleChanged(this._role);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: role");
					}
				}
				break;
				case "donateCount":
				{
					if (!tmp)
					{
						// A whole-dictionary update builds a new DispatchingDictionary, or null
						// for a null value. Handlers on the old dictionary stay attached to it and
						// see no later changes.
						this._donateCount = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.donateCountChanged != null)
						{
							this.donateCountChanged(this._donateCount);
						}
					}
					else
					{
						// A deeper path, such as donateCount followed by one key, goes to the
						// existing dictionary, which must be non-null here. Its Dispatch result is
						// not checked, and true is returned.
						this.donateCount.Dispatch(path, value);
					}
				}
				break;
				case "speedupCount":
				{
					if (!tmp)
					{
						// A null value maps to null, so sending null clears the count instead of
						// setting it to 0.
						this._speedupCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.speedupCountChanged != null)
						{
							this.speedupCountChanged(this._speedupCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: speedupCount");
					}
				}
				break;
				case "damageCount":
				{
					if (!tmp)
					{
						this._damageCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.damageCountChanged != null)
						{
							this.damageCountChanged(this._damageCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: damageCount");
					}
				}
				break;
				case "clanHeroBoostConsumables":
				{
					if (!tmp)
					{
						this._clanHeroBoostConsumables = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.clanHeroBoostConsumablesChanged != null)
						{
							this.clanHeroBoostConsumablesChanged(this._clanHeroBoostConsumables);
						}
					}
					else
					{
						// Same forwarding as donateCount: the dictionary receives the rest of the
						// path and must already exist.
						this.clanHeroBoostConsumables.Dispatch(path, value);
					}
				}
				break;
				case "skipWarsState":
				{
					if (!tmp)
					{
						// skipWarsState is stored as whatever string arrives, with no check
						// against a set of allowed states.
						this._skipWarsState = global::haxe.lang.Runtime.toString(value);
						if (this.skipWarsStateChanged != null)
						{
							this.skipWarsStateChanged(this._skipWarsState);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: skipWarsState");
					}
				}
				break;
				case "skipHeadhunting":
				{
					if (!tmp)
					{
						// Same null handling as in the constructor: a null value clears the
						// setting instead of meaning false.
						this._skipHeadhunting = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.skipHeadhuntingChanged != null)
						{
							this.skipHeadhuntingChanged(this._skipHeadhunting);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: skipHeadhunting");
					}
				}
				break;
				case "creationTime":
				{
					if (!tmp)
					{
						// The time is stored as given, fraction included.
						this._creationTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.creationTimeChanged != null)
						{
							this.creationTimeChanged(this._creationTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: creationTime");
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back and false is returned, so the caller's stack
					// comes back intact and another dispatcher can try it.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _userId;
		protected string _role;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _donateCount;
		protected int? _speedupCount;
		protected int? _damageCount;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _clanHeroBoostConsumables;
		protected string _skipWarsState;
		protected bool? _skipHeadhunting;
		protected double? _creationTime;
	}
}
