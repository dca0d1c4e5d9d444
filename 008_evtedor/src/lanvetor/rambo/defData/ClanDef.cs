/*
 * Turns one dynamic clan settings object into typed C# values that are read once and then only
 * returned. The constructor reads each named entry off the raw object through the Haxe runtime. It
 * converts numbers, strings, lists and string-keyed maps into doubles, ints, arrays and
 * dictionaries, and stores them in protected fields. Each public property calls a matching
 * protected _get_ method that returns its field. Nested entries go to ClanMatchmakingDef and
 * ClanDef_powerPlaces_element, which read their own parts of the object in the same way.
 */
using System;
namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Holds one value per configuration entry. Every array and dictionary exposed here is the
	/// instance built in the constructor, not a copy, so a change made to an element through a
	/// property is seen by every other reader.
	/// </summary>
	public class ClanDef
	{
		public double activityTopPeriod
		{
			get
			{
				return _get_activityTopPeriod();
			}
		}
		/// <summary>
		/// Ordered like the source list: index i holds element i of the raw backColors array.
		/// </summary>
		public int[] backColors
		{
			get
			{
				return _get_backColors();
			}
		}
		public string[] backs
		{
			get
			{
				return _get_backs();
			}
		}
		public double bankTopPeriod
		{
			get
			{
				return _get_bankTopPeriod();
			}
		}
		/// <summary>
		/// Keys are the field names found on the raw object. Dictionary enumeration order is not
		/// guaranteed to follow the source, so look entries up by key.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> carrierCreationCost
		{
			get
			{
				return _get_carrierCreationCost();
			}
		}
		/// <summary>
		/// A raw double kept unchanged; the other period and cooldown values are read the same way.
		/// </summary>
		public double clanDonateCooldown
		{
			get
			{
				return _get_clanDonateCooldown();
			}
		}
		public int[] clanDonateLimitResetCost
		{
			get
			{
				return _get_clanDonateLimitResetCost();
			}
		}
		public double clanRejoinCooldown
		{
			get
			{
				return _get_clanRejoinCooldown();
			}
		}
		public System.Collections.Generic.Dictionary<string, int> creationCost
		{
			get
			{
				return _get_creationCost();
			}
		}
		public string[] descriptions
		{
			get
			{
				return _get_descriptions();
			}
		}
		/// <summary>
		/// Int list copied in source order by the same countdown loop as backColors.
		/// </summary>
		public int[] factorySpeedUpCounts
		{
			get
			{
				return _get_factorySpeedUpCounts();
			}
		}
		public double factoryTickTimeout
		{
			get
			{
				return _get_factoryTickTimeout();
			}
		}
		public int[] freeSpeedUpsLimit
		{
			get
			{
				return _get_freeSpeedUpsLimit();
			}
		}
		public int[] frontColors
		{
			get
			{
				return _get_frontColors();
			}
		}
		public string[] fronts
		{
			get
			{
				return _get_fronts();
			}
		}
		/// <summary>
		/// Integer copy of a numeric entry; the constructor's cast drops any fraction.
		/// </summary>
		public int kicksForCooldown
		{
			get
			{
				return _get_kicksForCooldown();
			}
		}
		/// <summary>
		/// Built once from the nested matchmaking object; reading the property never parses it
		/// again.
		/// </summary>
		public ClanMatchmakingDef matchmaking
		{
			get
			{
				return _get_matchmaking();
			}
		}
		public int maxIncomingRequests
		{
			get
			{
				return _get_maxIncomingRequests();
			}
		}
		public int maxLevelRestriction
		{
			get
			{
				return _get_maxLevelRestriction();
			}
		}
		public int maxMembers
		{
			get
			{
				return _get_maxMembers();
			}
		}
		public int maxRatingRestriction
		{
			get
			{
				return _get_maxRatingRestriction();
			}
		}
		public System.Collections.Generic.Dictionary<string, int> maxRoles
		{
			get
			{
				return _get_maxRoles();
			}
		}
		/// <summary>
		/// One element per entry of the raw powerPlaces list, in the same order.
		/// </summary>
		public ClanDef_powerPlaces_element[] powerPlaces
		{
			get
			{
				return _get_powerPlaces();
			}
		}
		/// <summary>
		/// Kept as doubles, unlike the other numeric lists here, so fractional coefficients
		/// survive.
		/// </summary>
		public double[] resourceCoef
		{
			get
			{
				return _get_resourceCoef();
			}
		}
		public System.Collections.Generic.Dictionary<string, int> roleNameColors
		{
			get
			{
				return _get_roleNameColors();
			}
		}
		/// <summary>
		/// value must hold every entry read below; entries are only read from it, never written
		/// back. The reads run in a fixed order, and an exception from any read or conversion ends
		/// construction, so no instance is returned.
		/// </summary>
		public ClanDef(object value)
		{
			// getField_f yields the entry as a double, which is stored unchanged for the period
			// values.
			_activityTopPeriod = haxe.lang.Runtime.getField_f(value, "activityTopPeriod", 209770919, true);
			haxe.root.Array backColorsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "backColors", 84978487, true)));
			// The length doubles as the loop counter. With 3 elements, the post-decrement test
			// sees 3, 2 and 1, and the body writes indexes 2, 1 and 0. With 0 elements the body
			// never runs and the array stays empty.
			int backColorsIndex = backColorsRaw.length;
			int[] backColorsResult = new int[backColorsIndex];
			while (((backColorsIndex--) > 0))
			{
				backColorsResult[backColorsIndex] = haxe.lang.Runtime.toInt(backColorsRaw.__get(backColorsIndex));
			}
			_backColors = backColorsResult;
			// Same countdown copy as backColors, but each element is converted with
			// Runtime.toString.
			haxe.root.Array backsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "backs", 766380140, true)));
			int backsIndex = backsRaw.length;
			string[] backsResult = new string[backsIndex];
			while (((backsIndex--) > 0))
			{
				backsResult[backsIndex] = haxe.lang.Runtime.toString(backsRaw.__get(backsIndex));
			}
			_backs = backsResult;
			_bankTopPeriod = haxe.lang.Runtime.getField_f(value, "bankTopPeriod", 18120218, true);
			// Map-shaped entries are read as plain objects, not arrays. Reflect.fields lists their
			// field names, and each name becomes a dictionary key with its value converted to int.
			object carrierCostRaw = haxe.lang.Runtime.getField(value, "carrierCreationCost", 699937828, true);
			System.Collections.Generic.Dictionary<string, int> carrierCostResult = new System.Collections.Generic.Dictionary<string, int>();
			int carrierCostIndex = 0;
			// If the raw map has no fields, the loop never runs and the dictionary stays empty.
			haxe.root.Array carrierCostKeys = haxe.root.Reflect.fields(carrierCostRaw);
			while ((carrierCostIndex < carrierCostKeys.length))
			{
				string carrierCostKey = haxe.lang.Runtime.toString(carrierCostKeys.__get(carrierCostIndex));
				// Add is used rather than the indexer, so a repeated key would throw
				// ArgumentException instead of overwriting the earlier value.
				carrierCostIndex++;
				carrierCostResult.Add(carrierCostKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(carrierCostRaw, carrierCostKey)));
			}
			_carrierCreationCost = carrierCostResult;
			_clanDonateCooldown = haxe.lang.Runtime.getField_f(value, "clanDonateCooldown", 272189104, true);
			// Same countdown pattern as backColors, giving int costs in source order.
			haxe.root.Array resetCostRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "clanDonateLimitResetCost", 1753273798, true)));
			int resetCostIndex = resetCostRaw.length;
			int[] resetCostResult = new int[resetCostIndex];
			while (((resetCostIndex--) > 0))
			{
				resetCostResult[resetCostIndex] = haxe.lang.Runtime.toInt(resetCostRaw.__get(resetCostIndex));
			}
			_clanDonateLimitResetCost = resetCostResult;
			_clanRejoinCooldown = haxe.lang.Runtime.getField_f(value, "clanRejoinCooldown", 681877598, true);
			// creationCost, and below it maxRoles and roleNameColors, are parsed exactly like
			// carrierCreationCost into string-to-int maps.
			object creationCostRaw = haxe.lang.Runtime.getField(value, "creationCost", 2019913228, true);
			System.Collections.Generic.Dictionary<string, int> creationCostResult = new System.Collections.Generic.Dictionary<string, int>();
			int creationCostIndex = 0;
			haxe.root.Array creationCostKeys = haxe.root.Reflect.fields(creationCostRaw);
			while ((creationCostIndex < creationCostKeys.length))
			{
				string creationCostKey = haxe.lang.Runtime.toString(creationCostKeys.__get(creationCostIndex));
				creationCostIndex++;
				creationCostResult.Add(creationCostKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(creationCostRaw, creationCostKey)));
			}
			_creationCost = creationCostResult;
			haxe.root.Array descriptionsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "descriptions", 1514853367, true)));
			int descriptionsIndex = descriptionsRaw.length;
			string[] descriptionsResult = new string[descriptionsIndex];
			while (((descriptionsIndex--) > 0))
			{
				descriptionsResult[descriptionsIndex] = haxe.lang.Runtime.toString(descriptionsRaw.__get(descriptionsIndex));
			}
			_descriptions = descriptionsResult;
			haxe.root.Array speedUpCountsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "factorySpeedUpCounts", 265466108, true)));
			int speedUpCountsIndex = speedUpCountsRaw.length;
			int[] speedUpCountsResult = new int[speedUpCountsIndex];
			while (((speedUpCountsIndex--) > 0))
			{
				speedUpCountsResult[speedUpCountsIndex] = haxe.lang.Runtime.toInt(speedUpCountsRaw.__get(speedUpCountsIndex));
			}
			_factorySpeedUpCounts = speedUpCountsResult;
			_factoryTickTimeout = haxe.lang.Runtime.getField_f(value, "factoryTickTimeout", 1366413338, true);
			haxe.root.Array freeSpeedUpsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "freeSpeedUpsLimit", 624170174, true)));
			int freeSpeedUpsIndex = freeSpeedUpsRaw.length;
			int[] freeSpeedUpsResult = new int[freeSpeedUpsIndex];
			while (((freeSpeedUpsIndex--) > 0))
			{
				freeSpeedUpsResult[freeSpeedUpsIndex] = haxe.lang.Runtime.toInt(freeSpeedUpsRaw.__get(freeSpeedUpsIndex));
			}
			_freeSpeedUpsLimit = freeSpeedUpsResult;
			haxe.root.Array frontColorsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "frontColors", 1459009337, true)));
			int frontColorsIndex = frontColorsRaw.length;
			int[] frontColorsResult = new int[frontColorsIndex];
			while (((frontColorsIndex--) > 0))
			{
				frontColorsResult[frontColorsIndex] = haxe.lang.Runtime.toInt(frontColorsRaw.__get(frontColorsIndex));
			}
			_frontColors = frontColorsResult;
			haxe.root.Array frontsRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "fronts", 902265770, true)));
			int frontsIndex = frontsRaw.length;
			string[] frontsResult = new string[frontsIndex];
			while (((frontsIndex--) > 0))
			{
				frontsResult[frontsIndex] = haxe.lang.Runtime.toString(frontsRaw.__get(frontsIndex));
			}
			_fronts = frontsResult;
			// The int cast truncates toward zero, so a raw 4.9 becomes 4 and -1.5 becomes -1. The
			// same rule holds for the max limits read below.
			_kicksForCooldown = ((int)(haxe.lang.Runtime.getField_f(value, "kicksForCooldown", 901758695, true)));
			// The nested object is passed through as it is. ClanMatchmakingDef does its own field
			// reads, so a failure inside it surfaces from this constructor.
			_matchmaking = new lanvetor.rambo.defData.ClanMatchmakingDef(haxe.lang.Runtime.getField(value, "matchmaking", 156730800, true));
			_maxIncomingRequests = ((int)(haxe.lang.Runtime.getField_f(value, "maxIncomingRequests", 996034574, true)));
			_maxLevelRestriction = ((int)(haxe.lang.Runtime.getField_f(value, "maxLevelRestriction", 125929388, true)));
			_maxMembers = ((int)(haxe.lang.Runtime.getField_f(value, "maxMembers", 76850837, true)));
			_maxRatingRestriction = ((int)(haxe.lang.Runtime.getField_f(value, "maxRatingRestriction", 1953741739, true)));
			object maxRolesRaw = haxe.lang.Runtime.getField(value, "maxRoles", 394030841, true);
			System.Collections.Generic.Dictionary<string, int> maxRolesResult = new System.Collections.Generic.Dictionary<string, int>();
			int maxRolesIndex = 0;
			haxe.root.Array maxRolesKeys = haxe.root.Reflect.fields(maxRolesRaw);
			while ((maxRolesIndex < maxRolesKeys.length))
			{
				string maxRolesKey = haxe.lang.Runtime.toString(maxRolesKeys.__get(maxRolesIndex));
				maxRolesIndex++;
				maxRolesResult.Add(maxRolesKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(maxRolesRaw, maxRolesKey)));
			}
			_maxRoles = maxRolesResult;
			// Elements are objects, so each one is wrapped in a ClanDef_powerPlaces_element that
			// reads maxPlace and percent from it.
			haxe.root.Array powerPlacesRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "powerPlaces", 1367559089, true)));
			int powerPlacesIndex = powerPlacesRaw.length;
			lanvetor.rambo.defData.ClanDef_powerPlaces_element[] powerPlacesResult = new lanvetor.rambo.defData.ClanDef_powerPlaces_element[powerPlacesIndex];
			while (((powerPlacesIndex--) > 0))
			{
				powerPlacesResult[powerPlacesIndex] = new lanvetor.rambo.defData.ClanDef_powerPlaces_element(powerPlacesRaw.__get(powerPlacesIndex));
			}
			_powerPlaces = powerPlacesResult;
			haxe.root.Array resourceCoefRaw = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "resourceCoef", 153598459, true)));
			int resourceCoefIndex = resourceCoefRaw.length;
			double[] resourceCoefResult = new double[resourceCoefIndex];
			while (((resourceCoefIndex--) > 0))
			{
				resourceCoefResult[resourceCoefIndex] = haxe.lang.Runtime.toDouble(resourceCoefRaw.__get(resourceCoefIndex));
			}
			_resourceCoef = resourceCoefResult;
			object roleColorsRaw = haxe.lang.Runtime.getField(value, "roleNameColors", 1172247921, true);
			System.Collections.Generic.Dictionary<string, int> roleColorsResult = new System.Collections.Generic.Dictionary<string, int>();
			int roleColorsIndex = 0;
			haxe.root.Array roleColorsKeys = haxe.root.Reflect.fields(roleColorsRaw);
			while ((roleColorsIndex < roleColorsKeys.length))
			{
				string roleColorsKey = haxe.lang.Runtime.toString(roleColorsKeys.__get(roleColorsIndex));
				roleColorsIndex++;
				roleColorsResult.Add(roleColorsKey, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(roleColorsRaw, roleColorsKey)));
			}
			_roleNameColors = roleColorsResult;
		}
		/// <summary>
		/// Fields are protected, so derived classes can read or replace them. Each _get_ method
		/// only returns its field, and the public property calls that method.
		/// </summary>
		protected double _activityTopPeriod;
		protected double _get_activityTopPeriod()
		{
			return this._activityTopPeriod;
		}
		protected int[] _backColors;
		protected int[] _get_backColors()
		{
			return this._backColors;
		}
		protected string[] _backs;
		protected string[] _get_backs()
		{
			return this._backs;
		}
		protected double _bankTopPeriod;
		protected double _get_bankTopPeriod()
		{
			return this._bankTopPeriod;
		}
		protected System.Collections.Generic.Dictionary<string, int> _carrierCreationCost;
		protected System.Collections.Generic.Dictionary<string, int> _get_carrierCreationCost()
		{
			return this._carrierCreationCost;
		}
		protected double _clanDonateCooldown;
		protected double _get_clanDonateCooldown()
		{
			return this._clanDonateCooldown;
		}
		protected int[] _clanDonateLimitResetCost;
		protected int[] _get_clanDonateLimitResetCost()
		{
			return this._clanDonateLimitResetCost;
		}
		protected double _clanRejoinCooldown;
		protected double _get_clanRejoinCooldown()
		{
			return this._clanRejoinCooldown;
		}
		protected System.Collections.Generic.Dictionary<string, int> _creationCost;
		protected System.Collections.Generic.Dictionary<string, int> _get_creationCost()
		{
			return this._creationCost;
		}
		protected string[] _descriptions;
		protected string[] _get_descriptions()
		{
			return this._descriptions;
		}
		protected int[] _factorySpeedUpCounts;
		protected int[] _get_factorySpeedUpCounts()
		{
			return this._factorySpeedUpCounts;
		}
		protected double _factoryTickTimeout;
		protected double _get_factoryTickTimeout()
		{
			return this._factoryTickTimeout;
		}
		protected int[] _freeSpeedUpsLimit;
		protected int[] _get_freeSpeedUpsLimit()
		{
			return this._freeSpeedUpsLimit;
		}
		protected int[] _frontColors;
		protected int[] _get_frontColors()
		{
			return this._frontColors;
		}
		protected string[] _fronts;
		protected string[] _get_fronts()
		{
			return this._fronts;
		}
		protected int _kicksForCooldown;
		protected int _get_kicksForCooldown()
		{
			return this._kicksForCooldown;
		}
		protected lanvetor.rambo.defData.ClanMatchmakingDef _matchmaking;
		protected lanvetor.rambo.defData.ClanMatchmakingDef _get_matchmaking()
		{
			return this._matchmaking;
		}
		protected int _maxIncomingRequests;
		protected int _get_maxIncomingRequests()
		{
			return this._maxIncomingRequests;
		}
		protected int _maxLevelRestriction;
		protected int _get_maxLevelRestriction()
		{
			return this._maxLevelRestriction;
		}
		protected int _maxMembers;
		protected int _get_maxMembers()
		{
			return this._maxMembers;
		}
		protected int _maxRatingRestriction;
		protected int _get_maxRatingRestriction()
		{
			return this._maxRatingRestriction;
		}
		protected System.Collections.Generic.Dictionary<string, int> _maxRoles;
		protected System.Collections.Generic.Dictionary<string, int> _get_maxRoles()
		{
			return this._maxRoles;
		}
		protected lanvetor.rambo.defData.ClanDef_powerPlaces_element[] _powerPlaces;
		protected lanvetor.rambo.defData.ClanDef_powerPlaces_element[] _get_powerPlaces()
		{
			return this._powerPlaces;
		}
		protected double[] _resourceCoef;
		protected double[] _get_resourceCoef()
		{
			return this._resourceCoef;
		}
		protected System.Collections.Generic.Dictionary<string, int> _roleNameColors;
		protected System.Collections.Generic.Dictionary<string, int> _get_roleNameColors()
		{
			return this._roleNameColors;
		}
	}
}
