/*
 * Parses tournament settings: a minimum player level, exclusion limits and cooldown, league
 * promotion and relegation percentages, a time offset and an ordered array of leagues. Each league
 * is parsed by TournamentLeagueDef. All seven fields are required and are read once in the
 * constructor. The class never writes them again, and the public properties only return what was
 * stored.
 */
using System;


namespace lanvetor.rambo.defData
{
	public class TournamentDef
	{
		protected int _excludeCooldown;
		protected double _leaguePromoteMaxPositionPercent;
		protected double _leagueRelegateMinPositionPercent;
		protected TournamentLeagueDef[] _leagues;
		protected int _maxExcludes;
		protected int _minPlayerLevel;
		protected double _timeOffset;

		public TournamentDef(object value)
		{
			// Integer settings are read as doubles and cast to int, which drops any fraction, so
			// 3.7 becomes 3.
			_excludeCooldown = (int)(haxe.lang.Runtime.getField_f(value, "excludeCooldown", 1309159589, true));
			// The two percent values stay doubles. Nothing here checks their range or how the
			// promotion and relegation values relate to each other.
			_leaguePromoteMaxPositionPercent = haxe.lang.Runtime.getField_f(value, "leaguePromoteMaxPositionPercent", 1589326665, true);
			_leagueRelegateMinPositionPercent = haxe.lang.Runtime.getField_f(value, "leagueRelegateMinPositionPercent", 202123536, true);
			// Array mapping
			haxe.root.Array valueArray19 = (haxe.root.Array)haxe.lang.Runtime.getField(value, "leagues", 191228388, true);
			// The loop fills from the last index down to zero, so each league keeps the index it
			// has in the source array. An empty array yields an empty leagues array.
			int lenArray19 = valueArray19.length;
			TournamentLeagueDef[] outputArray19 = new TournamentLeagueDef[lenArray19];
			while (lenArray19-- > 0)
			{
				outputArray19[lenArray19] = new TournamentLeagueDef(valueArray19.__get(lenArray19));
			}
			_leagues = outputArray19;
			_maxExcludes = (int)(haxe.lang.Runtime.getField_f(value, "maxExcludes", 385501981, true));
			_minPlayerLevel = (int)(haxe.lang.Runtime.getField_f(value, "minPlayerLevel", 494233073, true));
			// timeOffset is kept as a double, with no rounding.
			_timeOffset = haxe.lang.Runtime.getField_f(value, "timeOffset", 2114510720, true);
		}
		public double timeOffset
		{
			get
			{
				return _get_timeOffset();
			}
		}
		public int minPlayerLevel
		{
			get
			{
				return _get_minPlayerLevel();
			}
		}

		public int maxExcludes
		{
			get
			{
				return _get_maxExcludes();
			}
		}

		public TournamentLeagueDef[] leagues
		{
			get
			{
				return _get_leagues();
			}
		}

		public double leagueRelegateMinPositionPercent
		{
			get
			{
				return _get_leagueRelegateMinPositionPercent();
			}
		}

		public double leaguePromoteMaxPositionPercent
		{
			get
			{
				return _get_leaguePromoteMaxPositionPercent();
			}
		}

		public int excludeCooldown
		{
			get
			{
				return _get_excludeCooldown();
			}
		}

		protected int _get_excludeCooldown()
		{
			return _excludeCooldown;
		}

		protected double _get_leaguePromoteMaxPositionPercent()
		{
			return _leaguePromoteMaxPositionPercent;
		}

		protected double _get_leagueRelegateMinPositionPercent()
		{
			return _leagueRelegateMinPositionPercent;
		}

		protected TournamentLeagueDef[] _get_leagues()
		{
			return _leagues;
		}

		protected int _get_maxExcludes()
		{
			return _maxExcludes;
		}

		protected int _get_minPlayerLevel()
		{
			return _minPlayerLevel;
		}

		protected double _get_timeOffset()
		{
			return _timeOffset;
		}
	}
}
