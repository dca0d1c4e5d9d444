using System;
using System.Collections.Generic;

namespace lanvetor.rambo.clanData
{
	#region ClanDataBase_new_711__Fun_0
	public   class ClanDataBase_new_711__Fun_0 : haxe.lang.Function
	{
		public    ClanDataBase_new_711__Fun_0() : base(1, 1)
		{
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// A float-typed call passes haxe.lang.Runtime.undefined as the dynamic argument, so
			// the double is boxed and used in its place.
			object v3 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(v3);
		}
		
		
		public static new ClanDataBase_new_711__Fun_0 __hx_current;
		
		public   int Delegate(object v3)
		{
			// Converts the loaded element value to int for the dictionary's value type.
			return haxe.lang.Runtime.toInt(v3);
		}
		
	}
	#endregion
	
	
	#region ClanDataBase_new_711__Fun
	public   class ClanDataBase_new_711__Fun : haxe.lang.Function
	{
		public    ClanDataBase_new_711__Fun() : base(1, 0)
		{
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// As in the int helper, a boxed double stands in when the dynamic argument is
			// undefined.
			object v2 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(v2);
		}
		
		
		public static new ClanDataBase_new_711__Fun __hx_current;
		
		public   DispatchingDictionary<string, int, System.Nullable<int>> Delegate(object v2)
		{
			// Both helper instances are created once and cached in __hx_current, so later calls
			// reuse the same delegates.
			if (ClanDataBase_new_711__Fun_1.__hx_current == null)
			{
				ClanDataBase_new_711__Fun_1.__hx_current = new ClanDataBase_new_711__Fun_1();
			}
			
			if (ClanDataBase_new_711__Fun_0.__hx_current == null)
			{
				ClanDataBase_new_711__Fun_0.__hx_current = new ClanDataBase_new_711__Fun_0();
			}
			
			// The first delegate maps keys, the second converts each value to int, and v2 is the
			// raw data the dictionary is built from.
			return new DispatchingDictionary<string, int, System.Nullable<int>>(new System.Func<string, string>(ClanDataBase_new_711__Fun_1.__hx_current.Delegate), new System.Func<object, int>(ClanDataBase_new_711__Fun_0.__hx_current.Delegate), v2);
		}
		
	}
	#endregion
	
	
	/// <summary>
	/// One row of the clan leaderboard: filled from loosely typed server data, then kept current by
	/// path-based change messages through Dispatch.
	/// </summary>
	public   class ClanDataTopEntry : global::lanvetor.rambo.gameData.IDispatcher
	{
		public    ClanDataTopEntry(object value)
		{
			this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			// Numeric fields are read as doubles and truncated by the int cast, so a value such as
			// 12.9 becomes 12.
			this._logo = ((int) (haxe.lang.Runtime.getField_f(value, "logo", 1203216235, true)) );
			this._memberCount = ((int) (haxe.lang.Runtime.getField_f(value, "memberCount", 1281756181, true)) );
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			this._rating = ((int) (haxe.lang.Runtime.getField_f(value, "rating", 998913053, true)) );
		}
		
		
		public event System.Action<int> ratingChanged;
		public event System.Action<string> nameChanged;
		public event System.Action<int> memberCountChanged;
		public event System.Action<int> logoChanged;
		public event System.Action<string> idChanged;
		
		
		public  int rating
		{
			get
			{
				return this._get_rating();
			}
		}
		
		
		public  string name
		{
			get
			{
				return this._get_name();
			}
		}
		
		
		public  int memberCount
		{
			get
			{
				return this._get_memberCount();
			}
		}
		
		
		public  int logo
		{
			get
			{
				return this._get_logo();
			}
		}
		
		
		public  string id
		{
			get
			{
				return this._get_id();
			}
		}
		
		
		protected   string _get_id()
		{
			return this._id;
		}
		
		
		protected   int _get_logo()
		{
			return this._logo;
		}
		
		
		protected   int _get_memberCount()
		{
			return this._memberCount;
		}
		
		
		protected   string _get_name()
		{
			return this._name;
		}
		
		
		protected   int _get_rating()
		{
			return this._rating;
		}
		
		
		/// <summary>
		/// Pops the next path segment and applies the change only when that segment is the last
		/// one; a deeper path under a scalar field throws. Returns false and pushes the segment
		/// back for an unknown name, leaving the stack as it was so another dispatcher can try it.
		/// </summary>
		public virtual   bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string path1 = path.Pop();
			// Checked after the pop: a path of exactly one segment leaves Count at 0, which is the
			// only accepted case here.
			bool rest = path.Count > 0;
			switch (path1)
			{
				case "id":
				{
					if (!rest)
					{
						// The field is stored before the event fires, so handlers reading the
						// property already see the new value.
						this._id = haxe.lang.Runtime.toString(value);
						// An event with no subscribers is null, hence the check before invoking.
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				case "logo":
				{
					if (!rest)
					{
						this._logo = haxe.lang.Runtime.toInt(value);
						if (this.logoChanged != null)
						{
							this.logoChanged(this._logo);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: logo");
					}
					
					break;
				}
				
				
				case "memberCount":
				{
					if (!rest)
					{
						this._memberCount = haxe.lang.Runtime.toInt(value);
						if (this.memberCountChanged != null)
						{
							this.memberCountChanged(this._memberCount);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: memberCount");
					}
					
					break;
				}
				
				
				case "name":
				{
					if (!rest)
					{
						this._name = haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null)
						{
							this.nameChanged(this._name);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: name");
					}
					
					break;
				}
				
				
				case "rating":
				{
					if (!rest)
					{
						this._rating = haxe.lang.Runtime.toInt(value);
						if (this.ratingChanged != null)
						{
							this.ratingChanged(this._rating);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: rating");
					}
					
					break;
				}
				
				
				default:
				{
					// Restores the stack for the caller; without this the unrecognised segment
					// would be lost.
					path.Push(path1);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   string _id;
		
		protected   int _logo;
		
		protected   int _memberCount;
		
		protected   string _name;
		
		protected   int _rating;
		
		private static System.Collections.Generic.Dictionary<string, int> la;
	}
	
	
	/// <summary>
	/// A clan's recruitment search state, loaded and updated like ClanDataTopEntry.
	/// </summary>
	public   class ClanHeadhuntingBaseData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public    ClanHeadhuntingBaseData(object value)
		{
			this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._level = ((int) (haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			this._score = ((int) (haxe.lang.Runtime.getField_f(value, "score", 2027516754, true)) );
			// searchingTime is optional in the server data; when it is absent the field stays null
			// rather than failing the lookup.
			if (haxe.root.Reflect.hasField(value, "searchingTime"))
			{
				this._searchingTime = ((double?) (haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "searchingTime", 452180903, true))) );
			}
			
			this._status = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "status", 100394802, true));
		}
		
		
		public event System.Action<string> statusChanged;
		public event System.Action<double?> searchingTimeChanged;
		public event System.Action<int> scoreChanged;
		public event System.Action<int> levelChanged;
		public event System.Action<string> idChanged;
		
		
		public  string status
		{
			get
			{
				return this._get_status();
			}
		}
		
		
		public  double? searchingTime
		{
			get
			{
				return this._get_searchingTime();
			}
		}
		
		
		public  int score
		{
			get
			{
				return this._get_score();
			}
		}
		
		
		public  int level
		{
			get
			{
				return this._get_level();
			}
		}
		
		
		public  string id
		{
			get
			{
				return this._get_id();
			}
		}
		
		
		protected   string _get_id()
		{
			return this._id;
		}
		
		
		protected   int _get_level()
		{
			return this._level;
		}
		
		
		protected   int _get_score()
		{
			return this._score;
		}
		
		
		protected   double? _get_searchingTime()
		{
			return this._searchingTime;
		}
		
		
		protected   string _get_status()
		{
			return this._status;
		}
		
		
		/// <summary>
		/// Same contract as ClanDataTopEntry.Dispatch: one-segment paths only, unknown names pushed
		/// back with false returned.
		/// </summary>
		public virtual   bool Dispatch(System.Collections.Generic.Stack<string> path, object value)
		{
			string path1 = path.Pop();
			bool rest = path.Count > 0;
			switch (path1)
			{
				case "id":
				{
					if (!rest)
					{
						this._id = haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				case "level":
				{
					if (!rest)
					{
						this._level = haxe.lang.Runtime.toInt(value);
						if (this.levelChanged != null)
						{
							this.levelChanged(this._level);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: level");
					}
					
					break;
				}
				
				
				case "score":
				{
					if (!rest)
					{
						this._score = haxe.lang.Runtime.toInt(value);
						if (this.scoreChanged != null)
						{
							this.scoreChanged(this._score);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: score");
					}
					
					break;
				}
				
				
				case "searchingTime":
				{
					if (!rest)
					{
						// A null change clears searchingTime to null, so listeners receive null
						// when the search time is removed.
						this._searchingTime = ( (value == null) ? default(double?) : ((double?) (haxe.lang.Runtime.toDouble(value)) ) );
						if (this.searchingTimeChanged != null)
						{
							this.searchingTimeChanged(this._searchingTime);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: searchingTime");
					}
					
					break;
				}
				
				
				case "status":
				{
					if (!rest)
					{
						this._status = haxe.lang.Runtime.toString(value);
						if (this.statusChanged != null)
						{
							this.statusChanged(this._status);
						}
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: status");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(path1);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   string _id;
		
		protected   int _level;
		
		protected   int _score;
		
		protected   double? _searchingTime;
		
		protected   string _status;
		
		private static System.Collections.Generic.Dictionary<string, int> lb;
	}
	
	
	/// <summary>
	/// The player's clan: the shared clan data and what only members see (resources, research,
	/// war invitations, requests, the factory and the clan's own headhunting).
	/// </summary>
	public class ClanData : global::lanvetor.rambo.clanData.ClanDataBase, global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanData(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "version"))
			{
				this._version = ( (global::haxe.lang.Runtime.getField(value, "version", 2096228120, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "version", 2096228120, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resources"))
			{
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "perkGradeResearch"))
			{
				this._perkGradeResearch = new global::lanvetor.rambo.clanData.PerkGradeResearch(global::haxe.lang.Runtime.getField(value, "perkGradeResearch", 2122359172, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "warInvitation"))
			{
				this._warInvitation = new global::lanvetor.rambo.clanData.ClanWarInvitation(global::haxe.lang.Runtime.getField(value, "warInvitation", 634727777, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "sentWarInvitation"))
			{
				this._sentWarInvitation = new global::lanvetor.rambo.clanData.ClanWarInvitation(global::haxe.lang.Runtime.getField(value, "sentWarInvitation", 301299945, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "findingEnemy"))
			{
				this._findingEnemy = ( (global::haxe.lang.Runtime.getField(value, "findingEnemy", 438350655, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "findingEnemy", 438350655, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastFactoryTime"))
			{
				this._lastFactoryTime = ( (global::haxe.lang.Runtime.getField(value, "lastFactoryTime", 1427759937, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastFactoryTime", 1427759937, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "factoryTickTimeout"))
			{
				this._factoryTickTimeout = ( (global::haxe.lang.Runtime.getField(value, "factoryTickTimeout", 1366413338, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "factoryTickTimeout", 1366413338, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "requests"))
			{
				this._requests = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>((k) => k, (v) => new global::lanvetor.rambo.clanData.ClanJoinRequest(v), global::haxe.lang.Runtime.getField(value, "requests", 801015364, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unusedReward"))
			{
				this._unusedReward = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "unusedReward", 528620837, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanHeadhunting"))
			{
				this._clanHeadhunting = new global::lanvetor.rambo.clanData.ClanHeadhuntingBaseData(global::haxe.lang.Runtime.getField(value, "clanHeadhunting", 491094233, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "donateLogs"))
			{
				this._donateLogs = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.DonateLog, global::lanvetor.rambo.clanData.DonateLog>((k) => k, (v) => new global::lanvetor.rambo.clanData.DonateLog(v), global::haxe.lang.Runtime.getField(value, "donateLogs", 612475006, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "creationTime"))
			{
				this._creationTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "creationTime", 60652492, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "freeSpeedUps"))
			{
				this._freeSpeedUps = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "freeSpeedUps", 881745213, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
		}
		
		public event global::System.Action<int?> versionChanged;
		public int? version { get { return this._get_version(); } }
		protected int? _get_version() { return this._version; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public event global::System.Action<global::lanvetor.rambo.clanData.PerkGradeResearch> perkGradeResearchChanged;
		public global::lanvetor.rambo.clanData.PerkGradeResearch perkGradeResearch { get { return this._get_perkGradeResearch(); } }
		protected global::lanvetor.rambo.clanData.PerkGradeResearch _get_perkGradeResearch() { return this._perkGradeResearch; }
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarInvitation> warInvitationChanged;
		public global::lanvetor.rambo.clanData.ClanWarInvitation warInvitation { get { return this._get_warInvitation(); } }
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _get_warInvitation() { return this._warInvitation; }
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarInvitation> sentWarInvitationChanged;
		public global::lanvetor.rambo.clanData.ClanWarInvitation sentWarInvitation { get { return this._get_sentWarInvitation(); } }
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _get_sentWarInvitation() { return this._sentWarInvitation; }
		
		public event global::System.Action<double?> findingEnemyChanged;
		public double? findingEnemy { get { return this._get_findingEnemy(); } }
		protected double? _get_findingEnemy() { return this._findingEnemy; }
		
		public event global::System.Action<double?> lastFactoryTimeChanged;
		public double? lastFactoryTime { get { return this._get_lastFactoryTime(); } }
		protected double? _get_lastFactoryTime() { return this._lastFactoryTime; }
		
		public event global::System.Action<double?> factoryTickTimeoutChanged;
		public double? factoryTickTimeout { get { return this._get_factoryTickTimeout(); } }
		protected double? _get_factoryTickTimeout() { return this._factoryTickTimeout; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>> requestsChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> requests { get { return this._get_requests(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> _get_requests() { return this._requests; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> unusedRewardChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> unusedReward { get { return this._get_unusedReward(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_unusedReward() { return this._unusedReward; }
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanHeadhuntingBaseData> clanHeadhuntingChanged;
		public global::lanvetor.rambo.clanData.ClanHeadhuntingBaseData clanHeadhunting { get { return this._get_clanHeadhunting(); } }
		protected global::lanvetor.rambo.clanData.ClanHeadhuntingBaseData _get_clanHeadhunting() { return this._clanHeadhunting; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.DonateLog, global::lanvetor.rambo.clanData.DonateLog>> donateLogsChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.DonateLog, global::lanvetor.rambo.clanData.DonateLog> donateLogs { get { return this._get_donateLogs(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.DonateLog, global::lanvetor.rambo.clanData.DonateLog> _get_donateLogs() { return this._donateLogs; }
		
		public event global::System.Action<double> creationTimeChanged;
		public double creationTime { get { return this._get_creationTime(); } }
		protected double _get_creationTime() { return this._creationTime; }
		
		public event global::System.Action<int[]> freeSpeedUpsChanged;
		public int[] freeSpeedUps { get { return this._get_freeSpeedUps(); } }
		protected int[] _get_freeSpeedUps() { return this._freeSpeedUps; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "version":
				{
					if (!tmp)
					{
						this._version = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.versionChanged != null)
						{
							this.versionChanged(this._version);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: version");
					}
				}
				break;
				case "resources":
				{
					if (!tmp)
					{
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						this.resources.Dispatch(path, value);
					}
				}
				break;
				case "perkGradeResearch":
				{
					if (!tmp)
					{
						this._perkGradeResearch = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.PerkGradeResearch(value) );
						if (this.perkGradeResearchChanged != null)
						{
							this.perkGradeResearchChanged(this._perkGradeResearch);
						}
					}
					else
					{
						this.perkGradeResearch.Dispatch(path, value);
					}
				}
				break;
				case "warInvitation":
				{
					if (!tmp)
					{
						this._warInvitation = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.ClanWarInvitation(value) );
						if (this.warInvitationChanged != null)
						{
							this.warInvitationChanged(this._warInvitation);
						}
					}
					else
					{
						this.warInvitation.Dispatch(path, value);
					}
				}
				break;
				case "sentWarInvitation":
				{
					if (!tmp)
					{
						this._sentWarInvitation = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.ClanWarInvitation(value) );
						if (this.sentWarInvitationChanged != null)
						{
							this.sentWarInvitationChanged(this._sentWarInvitation);
						}
					}
					else
					{
						this.sentWarInvitation.Dispatch(path, value);
					}
				}
				break;
				case "findingEnemy":
				{
					if (!tmp)
					{
						this._findingEnemy = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.findingEnemyChanged != null)
						{
							this.findingEnemyChanged(this._findingEnemy);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: findingEnemy");
					}
				}
				break;
				case "lastFactoryTime":
				{
					if (!tmp)
					{
						this._lastFactoryTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.lastFactoryTimeChanged != null)
						{
							this.lastFactoryTimeChanged(this._lastFactoryTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lastFactoryTime");
					}
				}
				break;
				case "factoryTickTimeout":
				{
					if (!tmp)
					{
						this._factoryTickTimeout = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.factoryTickTimeoutChanged != null)
						{
							this.factoryTickTimeoutChanged(this._factoryTickTimeout);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: factoryTickTimeout");
					}
				}
				break;
				case "requests":
				{
					if (!tmp)
					{
						this._requests = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>((k) => k, (v) => new global::lanvetor.rambo.clanData.ClanJoinRequest(v), value) );
						if (this.requestsChanged != null)
						{
							this.requestsChanged(this._requests);
						}
					}
					else
					{
						this.requests.Dispatch(path, value);
					}
				}
				break;
				case "unusedReward":
				{
					if (!tmp)
					{
						this._unusedReward = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.unusedRewardChanged != null)
						{
							this.unusedRewardChanged(this._unusedReward);
						}
					}
					else
					{
						this.unusedReward.Dispatch(path, value);
					}
				}
				break;
				case "clanHeadhunting":
				{
					if (!tmp)
					{
						this._clanHeadhunting = ( (value == default(object)) ? null : new global::lanvetor.rambo.clanData.ClanHeadhuntingBaseData(value) );
						if (this.clanHeadhuntingChanged != null)
						{
							this.clanHeadhuntingChanged(this._clanHeadhunting);
						}
					}
					else
					{
						this.clanHeadhunting.Dispatch(path, value);
					}
				}
				break;
				case "donateLogs":
				{
					if (!tmp)
					{
						this._donateLogs = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.DonateLog, global::lanvetor.rambo.clanData.DonateLog>((k) => k, (v) => new global::lanvetor.rambo.clanData.DonateLog(v), value) );
						if (this.donateLogsChanged != null)
						{
							this.donateLogsChanged(this._donateLogs);
						}
					}
					else
					{
						this.donateLogs.Dispatch(path, value);
					}
				}
				break;
				case "creationTime":
				{
					if (!tmp)
					{
						this._creationTime = global::haxe.lang.Runtime.toDouble(value);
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
				case "freeSpeedUps":
				{
					if (!tmp)
					{
						this._freeSpeedUps = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<int>(value, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.freeSpeedUpsChanged != null)
						{
							this.freeSpeedUpsChanged(this._freeSpeedUps);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: freeSpeedUps");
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
		
		protected int? _version;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		protected global::lanvetor.rambo.clanData.PerkGradeResearch _perkGradeResearch;
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _warInvitation;
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _sentWarInvitation;
		protected double? _findingEnemy;
		protected double? _lastFactoryTime;
		protected double? _factoryTickTimeout;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> _requests;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _unusedReward;
		protected global::lanvetor.rambo.clanData.ClanHeadhuntingBaseData _clanHeadhunting;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.rambo.clanData.DonateLog, global::lanvetor.rambo.clanData.DonateLog> _donateLogs;
		protected double _creationTime;
		protected int[] _freeSpeedUps;
	}
}
