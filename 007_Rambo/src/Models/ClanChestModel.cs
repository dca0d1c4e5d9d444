/*
 * Tracks the team chest for the current player: which tier set applies, how far the team has
 * progressed into it, whether the chest is running, and whether the player can claim a reward.
 * Once game data is loaded it subscribes to team, chest, member-points and reward events. It keeps
 * one scheduled tick that asks the server to refresh the chest at the next moment its state can
 * change. Each refresh and each reward change reschedules that tick and raises
 * ClanChestStateChanged. The player's positive point gains are held until FetchEarnedPoints reads
 * them.
 */
using System;
using System.Linq;
using Elravan.Common;
using Rambo.ServcieContainer;

namespace Rambo.Models
{
	public class ClanChestModel : ModelBase
	{
		/// <summary>
		/// Compared with the player's own member reward string in IsRewardAvailable.
		/// </summary>
		private const string _rewardAvailable = "available";

		/// <summary>
		/// Handle of the one pending refresh; UpdateTick and DisposeTick dispose it before anything
		/// replaces it.
		/// </summary>
		private ITickEvent _updateClanChestTick;

		/// <summary>
		/// The player's last known points, used as the baseline for deltas in OnPointsChanged.
		/// </summary>
		private int _cachedPoints;
		private int? _lastEarnedPoints;
		/// <summary>
		/// Set only by the first UpdateClanChest; until then every Init call schedules the delayed
		/// first refresh.
		/// </summary>
		private bool _inited;
		
		public event Action ClanChestStateChanged;

		private float _initUpdateDelayMs = 600;

		/// <summary>
		/// Example with tier thresholds 100, 300, 600 and team points 350: tiers 0 and 1 are
		/// reached, so level is 1, points is 350-300=50 and capacity is 600-300=300. With 50 points
		/// the loop stops at tier 0, giving level -1, points 50 and capacity 100. With 700 points
		/// the last tier is reached and points is clamped to 300. The walk treats the set as
		/// ascending thresholds.
		/// </summary>
		public void GetCurChestInfo(lanvetor.rambo.clanData.ClanDataBase clan, out int points, out int capacity, out int level)
		{
			points = 0;
			level = -1;
			
			var sets = CurrentChestSet(clan);
			// This is read before the null check, so the chest set must hold at least one tier
			// even when there is no team.
			capacity = sets[0].points;
			if (clan == null || clan.clanChest == null)
				return;

			points = clan.clanChest.points;
			
			for (var i = 0; i < sets.Length; i++)
			{
				var chest = sets[i];
				if (i > 0)
					capacity = chest.points - sets[i - 1].points;
			
				if (chest.points > clan.clanChest.points)
					break;

				level = i;

				// Past the last tier there is no next tier to fill, so progress is reported as a
				// full last tier.
				if (i == sets.Length - 1 && clan.clanChest.points >= chest.points)
				{
					points = capacity;
					break;
				}
				
				points = clan.clanChest.points - chest.points;
			}
		}

		public lanvetor.rambo.defData.ClanChestDef[] CurrentChestSet(lanvetor.rambo.clanData.ClanDataBase clan)
		{
			// A missing team, offset or chest counts as 0 in the period arithmetic below.
			var offset = clan == null || !clan.tzOffset.HasValue ? 0d : clan.tzOffset.Value;
			var startTime = clan == null || clan.clanChest == null ? 0d : clan.clanChest.startTime;
			var curPeriodStartTime = Logic.Defs.clanChest.offset;
			var period = Logic.Defs.clanChest.period;
			// Example: start+offset-defOffset = 25 and period 10 give period 2; with a highest
			// week of 2 the modulus is 3, so week 2's tiers are chosen.
			var curPeriodNumber = (int)(Math.Abs(startTime + offset - curPeriodStartTime) / period);
			// Tier sets cycle through week values 0 to the highest week in the definitions.
			var mod = Logic.Defs.clanChest.chests.Max(a => a.week) + 1;
			var curChestNum = curPeriodNumber % mod;
			var sets = Logic.Defs.clanChest.chests;
			sets = sets.Where(a => a.week == curChestNum).ToArray();
			return sets;
		}

		public bool IsActive(lanvetor.rambo.clanData.ClanDataBase clan)
		{
			var curTime = Logic.TimeProvider.GetTime();
			// The window is half-open: active at startTime, inactive from endTime on, and inactive
			// once a team reward is set.
			return clan != null && clan.clanChest != null && clan.clanChest.reward == null && curTime >= clan.clanChest.startTime && curTime < clan.clanChest.endTime;
		}

		public bool IsRewardAvailable(lanvetor.rambo.clanData.ClanDataBase clan)
		{
			return clan != null && clan.clanChest != null && clan.clanChest.members.ContainsKey(Logic.Data.self.userId) && clan.clanChest.members[Logic.Data.self.userId].reward == _rewardAvailable;
		}

		public double GetNextStartTime(lanvetor.rambo.clanData.ClanDataBase clan)
		{
			var setts = Logic.Defs.clanChest;
			if (clan == null)
			{
				return 0;
			}

			var time = Logic.TimeProvider.GetTime();
			// The team's time zone offset is used, with 0 when it has none.
			var clanNumber = Logic.Queries.GetPeriodNumber(time, clan.tzOffset.GetValueOrDefault(), setts.offset, setts.period);
			return Logic.Queries.GetPeriodStartTime(clanNumber + 1, clan.tzOffset.GetValueOrDefault(), setts.offset, setts.period);
		}
		
		protected override void OnDataInited(lanvetor.rambo.gameData.GameData gameData)
		{
			// Init also runs on every later team change, including a change to no team.
			Logic.ClanChanged += Init;
			if (Logic.Clan != null)
				Init(Logic.Clan);
		}

		private void Init(lanvetor.rambo.clanData.ClanData clanData)
		{
			if (clanData != null)
			{
				clanData.clanChestChanged += InitClanChest;
				InitClanChest(clanData.clanChest);
				if (!_inited)
				{
					// The first server refresh is delayed, not sent right away.
					Logic.GlobalTicks.AddIn(_initUpdateDelayMs, UpdateClanChest);
				}
			}
			else
			{
				DisposeTick();
			}
		}

		private void InitClanChest(lanvetor.rambo.clanData.ClanChestData clanChest)
		{
			if (clanChest != null)
			{
				clanChest.rewardIdxChanged += RewardChanged;
				if (clanChest.members.ContainsKey(Logic.Data.self.userId))
				{
					var member = clanChest.members[Logic.Data.self.userId];
					_cachedPoints = member.points;
					member.pointsChanged += OnPointsChanged;
					member.rewardChanged += OnRewardChanged;
				}
			}

			// Remove-then-add keeps a single subscription, although this method runs on every
			// chest change.
			Logic.ClanChanged -= OnClanChanged;
			Logic.ClanChanged += OnClanChanged;
			// Logic.Clan must be non-null here if the chest is null, because UpdateTick reads its
			// offset.
			UpdateTick(clanChest);
		}

		private void OnClanChanged(lanvetor.rambo.clanData.ClanData data)
		{
			UpdateClanChest();
		}

		private void OnRewardChanged(string status)
		{
			if (ClanChestStateChanged != null)
				ClanChestStateChanged();
		
		}

		private void OnPointsChanged(int points)
		{
			var delta = points - _cachedPoints;
			_cachedPoints = points;

			// A drop in points only moves the baseline and leaves the last gain unchanged.
			if (delta <= 0)
				return;
			
			_lastEarnedPoints = delta;
		}

		public int? GetEarnedPoints()
		{
			return _lastEarnedPoints;
		}

		/// <summary>
		/// Read-and-clear, so each gain is handed out once; GetEarnedPoints only peeks.
		/// </summary>
		public int? FetchEarnedPoints()
		{
			var value = _lastEarnedPoints;
			_lastEarnedPoints = null;
			return value;
		}

		private void DisposeTick()
		{
			if (_updateClanChestTick != null)
				_updateClanChestTick.Dispose();
			_updateClanChestTick = null;
		}

		private void UpdateTick(lanvetor.rambo.clanData.ClanChestData clanChest)
		{
			DisposeTick();
			var time = Logic.TimeProvider.GetTime();
			// With no chest, the refresh is set for the start of the current period, or the next
			// one if this period's chest duration has already passed.
			if (clanChest == null)
			{
				var offset = Logic.Clan.tzOffset.GetValueOrDefault();
				var clanNumber = Logic.Queries.GetPeriodNumber(time, offset, Logic.Defs.clanChest.offset, Logic.Defs.clanChest.period);
				var curPeriodStartTime = Logic.Queries.GetPeriodStartTime(clanNumber, offset, Logic.Defs.clanChest.offset, Logic.Defs.clanChest.period);
				if (curPeriodStartTime + Logic.Defs.clanChest.duration < time)
				{
					curPeriodStartTime = Logic.Queries.GetPeriodStartTime(clanNumber + 1, offset, Logic.Defs.clanChest.offset, Logic.Defs.clanChest.period);
				}
				
				_updateClanChestTick = Logic.GlobalTicks.AddAt(curPeriodStartTime, UpdateClanChest);				
			}
			else if (clanChest.rewardIdx.HasValue || time > clanChest.endTime)
			{
				// The player's own time zone offset is used here, not the team's.
				var offset = Logic.Data.self.tzOffset.GetValueOrDefault();
				var nextPeriodNumber = Logic.Queries.GetPeriodNumber(time, offset, Logic.Defs.clanChest.offset, Logic.Defs.clanChest.period);
				var nextPeriodStartTime = Logic.Queries.GetPeriodStartTime(nextPeriodNumber + 1, offset, Logic.Defs.clanChest.offset, Logic.Defs.clanChest.period);;
				_updateClanChestTick = Logic.GlobalTicks.AddAt(nextPeriodStartTime, UpdateClanChest);
			}
			else if (time <= clanChest.endTime)
			{
				// The chest is still running, so the refresh is set for its end.
				_updateClanChestTick = Logic.GlobalTicks.AddAt(clanChest.endTime, UpdateClanChest);
			}
		}

		private void RewardChanged(int? rewardIdx)
		{
			if (Logic.Clan != null)
			{
				UpdateTick(Logic.Clan.clanChest);
			}
			else
			{
				DisposeTick();
			}
			
			if (ClanChestStateChanged != null)
				ClanChestStateChanged();
		}

		private void UpdateClanChest()
		{
			if (!_inited)
				_inited = true;
			
			// The callback reschedules from whatever team data is current when the server replies.
			Logic.ServerCommands.UpdateClanChest(
				() =>
				{
					if (Logic.Clan != null)
					{
						UpdateTick(Logic.Clan.clanChest);
					}
					else
					{
						DisposeTick();
					}
			
					if (ClanChestStateChanged != null)
						ClanChestStateChanged();
				});
		}
	}
}
