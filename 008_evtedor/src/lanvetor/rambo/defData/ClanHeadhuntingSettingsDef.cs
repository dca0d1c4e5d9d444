/*
 * Parses the clan headhunting settings from one raw object into values that are only read
 * afterwards: durations and ratios as doubles, counts and costs as ints, and one flag. It also
 * builds lists and maps of nested definitions. The nested parts are handed to their own classes:
 * ClanHeadhuntingBaseCost and ClanHeadhuntingSerchRange for the two lists, ClanHeadhuntingChestDef
 * and HeadhuntingRewardDef for the two maps. The constructor reads entries in alphabetical order
 * and never re-reads them, so the properties return exactly what was parsed.
 */
using System;
using System.Collections.Generic;
namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Unlike ClanHeadhuntingChestDef, this class has no Dispatch method, so its own values change
	/// only by building a new instance.
	/// </summary>
	public class ClanHeadhuntingSettingsDef
	{
		public double stateCheckingInterval
		{
			get
			{
				return _get_stateCheckingInterval();
			}
		}
		public int speedupRealCost
		{
			get
			{
				return _get_speedupRealCost();
			}
		}
		public double scrollMapScale
		{
			get
			{
				return _get_scrollMapScale();
			}
		}
		/// <summary>
		/// Ordered as in the source list: index i holds element i.
		/// </summary>
		public string[] rewardsConcordance
		{
			get
			{
				return _get_rewardsConcordance();
			}
		}
		public System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.HeadhuntingRewardDef> rewards
		{
			get
			{
				return _get_rewards();
			}
		}
		public int resetCost
		{
			get
			{
				return _get_resetCost();
			}
		}
		public lanvetor.rambo.defData.ClanHeadhuntingSerchRange[] ranges
		{
			get
			{
				return _get_ranges();
			}
		}
		public double progressRatio
		{
			get
			{
				return _get_progressRatio();
			}
		}
		public int minSelectebleBaseLeval
		{
			get
			{
				return _get_minSelectebleBaseLeval();
			}
		}
		/// <summary>
		/// Stored exactly as read, with no unit conversion; the min and max delays are separate
		/// entries.
		/// </summary>
		public double minCalculateResultDelay
		{
			get
			{
				return _get_minCalculateResultDelay();
			}
		}
		public int minBasesForReset
		{
			get
			{
				return _get_minBasesForReset();
			}
		}
		public int maxSelectebleBaseLeval
		{
			get
			{
				return _get_maxSelectebleBaseLeval();
			}
		}
		public double maxCalculateResultDelay
		{
			get
			{
				return _get_maxCalculateResultDelay();
			}
		}
		public double initializationDuration
		{
			get
			{
				return _get_initializationDuration();
			}
		}
		public double expirationPrizesDelay
		{
			get
			{
				return _get_expirationPrizesDelay();
			}
		}
		/// <summary>
		/// Keyed by int, parsed from the raw field names, so look chests up with the numeric key,
		/// not its string form.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef> chests
		{
			get
			{
				return _get_chests();
			}
		}
		/// <summary>
		/// The only boolean entry; it is converted with Runtime.toBool rather than a cast.
		/// </summary>
		public bool canBuyAttacks
		{
			get
			{
				return _get_canBuyAttacks();
			}
		}
		public int basesToShow
		{
			get
			{
				return _get_basesToShow();
			}
		}
		public int basesDeficitPercent
		{
			get
			{
				return _get_basesDeficitPercent();
			}
		}
		public lanvetor.rambo.defData.ClanHeadhuntingBaseCost[] basesCost
		{
			get
			{
				return _get_basesCost();
			}
		}
		public double baseResetDuration
		{
			get
			{
				return _get_baseResetDuration();
			}
		}
		public int attacksCount
		{
			get
			{
				return _get_attacksCount();
			}
		}
		public string activityId
		{
			get
			{
				return _get_activityId();
			}
		}
		/// <summary>
		/// value must hold every entry read below; a failure at any read ends construction without
		/// an instance.
		/// </summary>
		public ClanHeadhuntingSettingsDef(object value)
		{
			_activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "activityId", 1492434826, true));
			// The int cast truncates toward zero, so a raw 3.6 gives 3 attacks, not 4. The other
			// int entries here follow the same rule.
			_attacksCount = ((int)(haxe.lang.Runtime.getField_f(value, "attacksCount", 907949348, true)));
			_baseResetDuration = haxe.lang.Runtime.getField_f(value, "baseResetDuration", 1662905714, true);
			haxe.root.Array basesCostRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "basesCost", 1617549999, true)));
			// Countdown copy: a length of 2 fills index 1 and then index 0, and an empty list
			// gives an empty array.
			int basesCostIndex = basesCostRaw.length;
			lanvetor.rambo.defData.ClanHeadhuntingBaseCost[] basesCostResult = new lanvetor.rambo.defData.ClanHeadhuntingBaseCost[basesCostIndex];
			while (((basesCostIndex--) > 0))
			{
				// Each element is its own raw object, parsed by ClanHeadhuntingBaseCost.
				basesCostResult[basesCostIndex] = new lanvetor.rambo.defData.ClanHeadhuntingBaseCost(basesCostRaw.__get(basesCostIndex));
			}
			_basesCost = basesCostResult;
			// Read as an int like the other counts, so a raw 12.5 becomes 12.
			_basesDeficitPercent = ((int)(haxe.lang.Runtime.getField_f(value, "basesDeficitPercent", 415424573, true)));
			_basesToShow = ((int)(haxe.lang.Runtime.getField_f(value, "basesToShow", 1769650426, true)));
			_canBuyAttacks = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "canBuyAttacks", 1109948725, true));
			object chestsRaw = haxe.lang.Runtime.getField(value, "chests", 974865042, true);
			System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef> chestsResult = new System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef>();
			int chestsIndex = 0;
			// Reflect.fields lists the map's field names as strings; each one becomes a key after
			// parsing.
			haxe.root.Array chestsKeys = haxe.root.Reflect.fields(chestsRaw);
			while ((chestsIndex < chestsKeys.length))
			{
				string chestsKey = haxe.lang.Runtime.toString(chestsKeys.__get(chestsIndex));
				chestsIndex++;
				// Std.parseInt turns a field name such as "5" into 5 before it is used as the key.
				// Add throws ArgumentException if two names parse to the same number, such as "5"
				// and "05".
				chestsResult.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(chestsKey)), new lanvetor.rambo.defData.ClanHeadhuntingChestDef(haxe.root.Reflect.field(chestsRaw, chestsKey)));
			}
			_chests = chestsResult;
			_expirationPrizesDelay = haxe.lang.Runtime.getField_f(value, "expirationPrizesDelay", 2000199475, true);
			_initializationDuration = haxe.lang.Runtime.getField_f(value, "initializationDuration", 1050837140, true);
			_maxCalculateResultDelay = haxe.lang.Runtime.getField_f(value, "maxCalculateResultDelay", 1893633636, true);
			_maxSelectebleBaseLeval = ((int)(haxe.lang.Runtime.getField_f(value, "maxSelectebleBaseLeval", 56589441, true)));
			_minBasesForReset = ((int)(haxe.lang.Runtime.getField_f(value, "minBasesForReset", 877982326, true)));
			_minCalculateResultDelay = haxe.lang.Runtime.getField_f(value, "minCalculateResultDelay", 580837458, true);
			_minSelectebleBaseLeval = ((int)(haxe.lang.Runtime.getField_f(value, "minSelectebleBaseLeval", 281821779, true)));
			// Kept as a double, so a fractional ratio such as 0.25 is preserved.
			_progressRatio = haxe.lang.Runtime.getField_f(value, "progressRatio", 717535774, true);
			// Each element becomes one ClanHeadhuntingSerchRange, in source order.
			haxe.root.Array rangesRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "ranges", 932274198, true)));
			int rangesIndex = rangesRaw.length;
			lanvetor.rambo.defData.ClanHeadhuntingSerchRange[] rangesResult = new lanvetor.rambo.defData.ClanHeadhuntingSerchRange[rangesIndex];
			while (((rangesIndex--) > 0))
			{
				rangesResult[rangesIndex] = new lanvetor.rambo.defData.ClanHeadhuntingSerchRange(rangesRaw.__get(rangesIndex));
			}
			_ranges = rangesResult;
			// Truncated like the other costs, so 99.9 becomes 99.
			_resetCost = ((int)(haxe.lang.Runtime.getField_f(value, "resetCost", 129025980, true)));
			// Unlike chests, reward keys stay strings, and each value is parsed by
			// HeadhuntingRewardDef.
			object rewardsRaw = haxe.lang.Runtime.getField(value, "rewards", 733865508, true);
			System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.HeadhuntingRewardDef> rewardsResult = new System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.HeadhuntingRewardDef>();
			int rewardsIndex = 0;
			haxe.root.Array rewardsKeys = haxe.root.Reflect.fields(rewardsRaw);
			// The loop runs once per field name; an empty raw map gives an empty dictionary.
			while ((rewardsIndex < rewardsKeys.length))
			{
				string rewardsKey = haxe.lang.Runtime.toString(rewardsKeys.__get(rewardsIndex));
				rewardsIndex++;
				rewardsResult.Add(rewardsKey, new lanvetor.rambo.defData.HeadhuntingRewardDef(haxe.root.Reflect.field(rewardsRaw, rewardsKey)));
			}
			_rewards = rewardsResult;
			// A plain string list, copied element by element with Runtime.toString.
			haxe.root.Array concordanceRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "rewardsConcordance", 747221931, true)));
			int concordanceIndex = concordanceRaw.length;
			string[] concordanceResult = new string[concordanceIndex];
			while (((concordanceIndex--) > 0))
			{
				concordanceResult[concordanceIndex] = haxe.lang.Runtime.toString(concordanceRaw.__get(concordanceIndex));
			}
			_rewardsConcordance = concordanceResult;
			// Kept as a double, like the other scale and timing values.
			_scrollMapScale = haxe.lang.Runtime.getField_f(value, "scrollMapScale", 2080515963, true);
			_speedupRealCost = ((int)(haxe.lang.Runtime.getField_f(value, "speedupRealCost", 1870698637, true)));
			_stateCheckingInterval = haxe.lang.Runtime.getField_f(value, "stateCheckingInterval", 1715094704, true);
		}
		/// <summary>
		/// Fields are protected, and within this class only the constructor writes them. Each _get_
		/// method returns its field unchanged, and the public property calls that method.
		/// </summary>
		protected string _activityId;
		protected string _get_activityId()
		{
			return this._activityId;
		}
		protected int _attacksCount;
		protected int _get_attacksCount()
		{
			return this._attacksCount;
		}
		protected double _baseResetDuration;
		protected double _get_baseResetDuration()
		{
			return this._baseResetDuration;
		}
		protected lanvetor.rambo.defData.ClanHeadhuntingBaseCost[] _basesCost;
		protected lanvetor.rambo.defData.ClanHeadhuntingBaseCost[] _get_basesCost()
		{
			return this._basesCost;
		}
		protected int _basesDeficitPercent;
		protected int _get_basesDeficitPercent()
		{
			return this._basesDeficitPercent;
		}
		protected int _basesToShow;
		protected int _get_basesToShow()
		{
			return this._basesToShow;
		}
		protected bool _canBuyAttacks;
		protected bool _get_canBuyAttacks()
		{
			return this._canBuyAttacks;
		}
		/// <summary>
		/// The dictionary is returned as the same instance, holding the same
		/// ClanHeadhuntingChestDef objects. An update applied through a chest's Dispatch is
		/// therefore seen by everyone reading this map.
		/// </summary>
		protected System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef> _chests;
		protected System.Collections.Generic.Dictionary<int, lanvetor.rambo.defData.ClanHeadhuntingChestDef> _get_chests()
		{
			return this._chests;
		}
		protected double _expirationPrizesDelay;
		protected double _get_expirationPrizesDelay()
		{
			return this._expirationPrizesDelay;
		}
		protected double _initializationDuration;
		protected double _get_initializationDuration()
		{
			return this._initializationDuration;
		}
		protected double _maxCalculateResultDelay;
		protected double _get_maxCalculateResultDelay()
		{
			return this._maxCalculateResultDelay;
		}
		protected int _maxSelectebleBaseLeval;
		protected int _get_maxSelectebleBaseLeval()
		{
			return this._maxSelectebleBaseLeval;
		}
		protected int _minBasesForReset;
		protected int _get_minBasesForReset()
		{
			return this._minBasesForReset;
		}
		protected double _minCalculateResultDelay;
		protected double _get_minCalculateResultDelay()
		{
			return this._minCalculateResultDelay;
		}
		protected int _minSelectebleBaseLeval;
		protected int _get_minSelectebleBaseLeval()
		{
			return this._minSelectebleBaseLeval;
		}
		protected double _progressRatio;
		protected double _get_progressRatio()
		{
			return this._progressRatio;
		}
		protected lanvetor.rambo.defData.ClanHeadhuntingSerchRange[] _ranges;
		protected lanvetor.rambo.defData.ClanHeadhuntingSerchRange[] _get_ranges()
		{
			return this._ranges;
		}
		protected int _resetCost;
		protected int _get_resetCost()
		{
			return this._resetCost;
		}
		/// <summary>
		/// Keys are the raw field names, kept as strings.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.HeadhuntingRewardDef> _rewards;
		protected System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.HeadhuntingRewardDef> _get_rewards()
		{
			return this._rewards;
		}
		protected string[] _rewardsConcordance;
		protected string[] _get_rewardsConcordance()
		{
			return this._rewardsConcordance;
		}
		protected double _scrollMapScale;
		protected double _get_scrollMapScale()
		{
			return this._scrollMapScale;
		}
		protected int _speedupRealCost;
		protected int _get_speedupRealCost()
		{
			return this._speedupRealCost;
		}
		protected double _stateCheckingInterval;
		protected double _get_stateCheckingInterval()
		{
			return this._stateCheckingInterval;
		}
	}
}
