/*
 * Tracks the clan headhunting event for the current user, answers queries about the clan's enemy
 * bases, and schedules refreshes from the server. Once shared logic reports its data is ready, the
 * model follows clan changes. A non-null clan hooks its headhunting changes and schedules a
 * delayed server update; a null clan drops the pending boundary tick. When the event is available
 * and data is present, each completed server update sets one global tick for the next event
 * boundary and rebuilds per-member tickers that finish a member's unfinished battle at its end
 * time. Base queries read status, level and id from clan data and look up definitions by level,
 * then by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class ClanHeadhantingModel : ModelBase
    {
        /// <summary>
        /// Tick for the next event boundary; UpdateTick disposes the previous one before assigning,
        /// so only one is held here.
        /// </summary>
        private Elravan.Common.ITickEvent _updateTick;
        /// <summary>
        /// Delay in milliseconds handed to GlobalTicks.AddIn before the first server update after a
        /// clan is set.
        /// </summary>
        private float _initUpdateDelayMs = 600f;
        /// <summary>
        /// One ticker per headhunting member, rebuilt on each successful update; stays null until
        /// the first one.
        /// </summary>
        private List<ClanHeadhuntingMemberBattleTicker> _memberBattleTickers;

        /// <summary>
        /// Raised at the end of every server update callback, whether or not the event is still
        /// available.
        /// </summary>
        public event Action EventPeriodChanded;

        public HeadHuntingCompetitionModel Competition {get; private set;}

        private ISharedLogic Logic
        {
            get { return Use<ISharedLogic>(); }
        }

        /// <summary>
        /// Subscribes to DataInited and creates the competition model, which shares this model's
        /// container so its Use calls resolve the same services.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Logic.DataInited += OnDataInited;

            Competition = new HeadHuntingCompetitionModel();
            ShareContainer(Competition);
        }

        /// <summary>
        /// Looks up the current user's id among the member keys; this assumes Logic.Clan and its
        /// headhunting data are non-null.
        /// </summary>
        public bool IsUserParticipateInEvent()
        {
            return
                Logic.Clan.clanHeadhunting.members.Keys.Contains(Logic.Data.self.userId);
        }
        
        
        public bool SkipHeadhuntingState()
        {
            return SkipHeadhuntingState(Logic.Data.self.userId);
        }

        /// <summary>
        /// Returns true when there is no clan; otherwise reads the member's flag and treats a null
        /// flag as false.
        /// </summary>
        public bool SkipHeadhuntingState(string userId)
        {
            return Logic.Clan == null ||
                   (Logic.Clan.members[userId].skipHeadhuntingState ?? false);
        }

        /// <summary>
        /// The completion callback is empty, so nothing here waits on or reacts to the server
        /// result.
        /// </summary>
        public void updateRivalsData(bool checkForEventStart = true)
        {
            Logic.ServerCommands.UpdateClanHeadhuntingRivalsData(checkForEventStart, () => { });
        }

        public void initRivalsData()
        {
            Logic.ServerCommands.InitClanHeadhuntingRivalsData( () => { });
        }

        /// <summary>
        /// Sends the reset only when clan ammo covers resetCost; otherwise it does nothing and
        /// reports nothing.
        /// </summary>
        public void ResetMap(int enemyBaseIndex)
        {
            if (IsEnoughAmmoToResetBase())
            {
                Logic.ServerCommands.ResetClanHeadhuntingBase(enemyBaseIndex, () => { });
            }
        }

        public bool IsEnoughAmmoToResetBase()
        {
            // A missing "ammo" key counts as 0, so with resetCost 5 and no ammo entry the check
            // returns false.
            var userAmmoCount = Use<IDataCenter>().ClanManager.OwnClan.resources.ContainsKey("ammo")
                ? (int)Use<IDataCenter>().ClanManager.OwnClan.resources["ammo"]
                : 0;
            return userAmmoCount >= GetResetBaseCost();
        }
        
        /// <summary>
        /// Sends the speedup only when the user's "real" resource covers the cost computed from the
        /// remaining search time.
        /// </summary>
        public void SpeedupMapReset(int enemyBaseIndex)
        {
            if (EnoughMoneyForReset(enemyBaseIndex))
            {
                Logic.ServerCommands.SpeedupClanHeadhuntingBaseReset(enemyBaseIndex, () => { });
            }
        }

        /// <summary>
        /// Returns 0 for a non-participant instead of indexing a member entry that is not there.
        /// </summary>
        public int AttacksCount()
        {
            if (!IsUserParticipateInEvent())
            {
                return 0;
            }

            return Logic.Clan.clanHeadhunting.members[Logic.Data.self.userId].attacksCount;
        }

        public bool EnoughMoneyForReset(int enemyBaseIndex)
        {
            return Logic.Data.self.player.resources["real"] >=
                   GetCurrentSpeedupValue(enemyBaseIndex);
        }
       
        public void GotoBattlePreview(int enemyBaseIndex)
        {
            GameStateManager.ClanHeadhuntingMapPreview(GetMapIdByIndex(enemyBaseIndex),
                enemyBaseIndex, GetMapLocationByIndex(enemyBaseIndex));
        }
        
        public void StartBattle(int enemyBaseIndex)
        {
            
            // Level, id and points are read from the base's current state at the moment the battle
            // starts.
            GameStateManager.StartClanHeadhantingBattle(new ClanBattleHHParams
            {
                MapIndex = enemyBaseIndex,
                MapId = GetMapIdByIndex(enemyBaseIndex),
                Level = GetMapLevelByIndex(enemyBaseIndex),
                Points = GetMapPointsByIndex(enemyBaseIndex)
            });
        }


        /// <summary>
        /// The stored league value packs two numbers: division is league % 3 and league is league /
        /// 3, so a value of 7 gives league 2, division 1.
        /// </summary>
        public int GetMapDivisionByIndex(int enemyBaseIndex)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseIndex)][GetMapIdByIndex(enemyBaseIndex)].league % 3;
        }
        
        public int GetMapLeagueByIndex(int enemyBaseIndex)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseIndex)][GetMapIdByIndex(enemyBaseIndex)].league / 3;
        }

        public string GetMapLocationByIndex(int enemyBaseIndex)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseIndex)][GetMapIdByIndex(enemyBaseIndex)].location;
        }

        public int GetMapLevelByIndex(int enemyBaseIndex)
        {
            return Logic.Clan.clanHeadhunting.bases[enemyBaseIndex].level;
        }

        public string GetMapIdByIndex(int enemyBaseIndex)
        {
            return Logic.Clan.clanHeadhunting.bases[enemyBaseIndex].id;
        }

        /// <summary>
        /// Guards against a missing clan, missing event data and an index past the end; a negative
        /// index is not checked.
        /// </summary>
        public bool IsMapAvailable(int enemyBaseIndex)
        {
            return IsInClan() && Logic.Clan.clanHeadhunting != null &&
                   Logic.Clan.clanHeadhunting.bases.Length > enemyBaseIndex;
        }

        public bool IsInClan()
        {
            return Logic.Clan != null;
        }

        /// <summary>
        /// Needs both the index listed in activeBases and the status "active"; clanHeadhunting is
        /// not null-checked here.
        /// </summary>
        public bool IsMapAvailableForActions(int enemyBaseIndex)
        {
            return IsInClan() && Logic.Clan.clanHeadhunting.activeBases.Contains(enemyBaseIndex) &&
                   Logic.Clan.clanHeadhunting.bases[enemyBaseIndex].status == "active";
        }

        public bool IsMapAvailableForSpeedup(int enemyBaseIndex)
        {
            return IsInClan() &&
                   Logic.Clan.clanHeadhunting.bases[enemyBaseIndex].status == "searching";
        }

        /// <summary>
        /// Returns true when not in a clan, so callers treat that case like a base that is busy.
        /// </summary>
        public bool IsMapInBattle(int enemyBaseIndex)
        {
            return !IsInClan() ||
                   Logic.Clan.clanHeadhunting.bases[enemyBaseIndex].status == "inBattle";
        }

        /// <summary>
        /// Counts only bases whose status is "active", "excluded" or "inBattle"; "searching" bases
        /// and any other status are left out.
        /// </summary>
        public int GetAvailableMapsCount()
        {
            int mapsCounter = 0;
            foreach (var @base in Logic.Clan.clanHeadhunting.bases)
            {
                if (@base.status == "active" 
                    || @base.status == "excluded" 
                    || @base.status == "inBattle")
                {
                    mapsCounter++;
                }
            }
            return mapsCounter;
        }

        /// <summary>
        /// Reset is allowed when the counted bases reach minBasesForReset + basesToShow; for
        /// example, 3 + 5 needs at least 8 counted bases.
        /// </summary>
        public bool isBeseResetAvailable()
        {
            return Logic.Defs.clanHeadhunting.minBasesForReset + Logic.Defs.clanHeadhunting.basesToShow <=
                   GetAvailableMapsCount();
        }
        
        public Dictionary<string, int> GetMapRewardByIndex(int enemyBaseIndex)
        {
            return new Dictionary<string, int>{
                {"clanHeadhantingPoints", GetMapPointsByIndex(enemyBaseIndex)}
            };
        }

        public int GetMapPointsByIndex(int enemyBaseIndex)
        {
            // Points depend on both the base index and the total number of bases.
            return Logic.Queries.GetClanHeadhuntingBasePoints(enemyBaseIndex,Logic.Clan.clanHeadhunting.bases.Length);
        }

        public string GetPlayerNameByMapIndex(int enemyBaseIndex)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseIndex)][GetMapIdByIndex(enemyBaseIndex)].playerName;
        }
        
        public double GetMapSearchingEndTimeByIndex(int enemyBaseIndex)
        {
            // A null searchingTime gives 0, which makes the remaining reset time 0.
            return Logic.Clan.clanHeadhunting.bases[enemyBaseIndex].searchingTime ?? 0;
        }

        public int GetResetBaseCost()
        {
            return Logic.Defs.clanHeadhunting.resetCost;
        }

        /// <summary>
        /// The cost comes from the remaining search time and the full reset duration, and only its
        /// "real" entry is returned.
        /// </summary>
        public int GetCurrentSpeedupValue(int enemyBaseIndex)
        {
            var currentResetTime = GetCurrentResetTime(enemyBaseIndex);
            var baseResetDuration = GetBaseResetDuration();
            var cost = Logic.Queries.GetSpeedUpCost(currentResetTime, baseResetDuration);
            return cost["real"];
        }
        
        public double GetBaseResetDuration()
        {
            return Logic.Defs.clanHeadhunting.baseResetDuration;
        }
        
        /// <summary>
        /// Remaining search time, clamped at 0 and truncated: with end 1500.7 and now 1000 it
        /// returns 500, and with an end already passed it returns 0.
        /// </summary>
        public long GetCurrentResetTime(int enemyBaseIndex)
        {
            long now = Logic.TimeProvider.GetTime();
            double searchEndTime = GetMapSearchingEndTimeByIndex(enemyBaseIndex);
            var res = searchEndTime - now;
            if(res < 0){res = 0;}
            return (long)res;
        }
        
        public bool IsInitialized(ClanDataBase clan)
        {
            // Counts as initialized only when startTime is positive, so a zero start time means
            // not set up.
            return clan != null && clan.clanHeadhunting != null && clan.clanHeadhunting.startTime > 0;
        }

        /// <summary>
        /// Active means the event is available and now lies in the half-open range [startTime,
        /// endTime).
        /// </summary>
        public bool IsActive(ClanDataBase clan)
        {
            var now = Logic.TimeProvider.GetTime();
            return IsEventAvailable() &&
                   clan != null && clan.clanHeadhunting != null && now >= clan.clanHeadhunting.startTime &&
                   now < clan.clanHeadhunting.endTime;
        }

        /// <summary>
        /// Subscribes to ClanChanged only after data is ready, then handles a clan that is already
        /// set right away.
        /// </summary>
        private void OnDataInited(GameData gameData)
        {
            Logic.ClanChanged += OnClanChanged;
            if (Logic.Clan != null)
            {
                OnClanChanged(Logic.Clan);
            }
        }
        
        /// <summary>
        /// For a non-null clan, hooks InitClanHeadhunting and schedules a server update after
        /// _initUpdateDelayMs; for null, only the boundary tick is dropped.
        /// </summary>
        private void OnClanChanged(ClanData clanData)
        {
            if (clanData != null)
            {
                clanData.clanHeadhuntingChanged += InitClanHeadhunting;
                Logic.GlobalTicks.AddIn(_initUpdateDelayMs, UpdateClanHeadhunting);
            }
            else
            {
                DisposeTick();
            }
        }
        
        private void InitClanHeadhunting(ClanHeadhuntingData clanHeadhunting)
        {
            // Removing before adding leaves a single OnClanHeadhuntingChanged subscription on the
            // current clan, however often this runs.
            Logic.Clan.clanHeadhuntingChanged -= OnClanHeadhuntingChanged;
            Logic.Clan.clanHeadhuntingChanged += OnClanHeadhuntingChanged;
            
            UpdateTick(clanHeadhunting);
        }
        
        private void OnClanHeadhuntingChanged(ClanHeadhuntingData data)
        {
            UpdateClanHeadhunting();
        }
        
        private void DisposeTick()
        {
            if (_updateTick != null)
            {
                _updateTick.Dispose();
            }
            _updateTick = null;
        }
        
        /// <summary>
        /// Always drops the old tick first. Null data asks the server at once; otherwise the next
        /// tick is set by phase: before the defs start time, during the event (end of the current
        /// day), or after the end until prizes expire. Once that expiry time has passed, no tick is
        /// set.
        /// </summary>
        private void UpdateTick(ClanHeadhuntingData clanHeadhunting)
        {
            DisposeTick();
            
            if (clanHeadhunting == null)
            {
                UpdateClanHeadhunting();
                return;
            }

            if (!IsEventAvailable())
                return;

            
            var gameNow = Logic.TimeProvider.GetTime();
            if (gameNow <= Logic.Defs.clanHeadhunting.startTime)
            {
                // With now 100, defs start 200, clan end 50 and a delay of 30, expiry is 80; now
                // is past 80, so the tick fires at 200. With now 70 it would fire at 80.
                var exprTime = gameNow <= GetExpirationPrizesTime() ? GetExpirationPrizesTime() : Logic.Defs.clanHeadhunting.startTime;
                _updateTick = Logic.GlobalTicks.AddAt(exprTime, UpdateClanHeadhunting);
            }
            else if (gameNow <= clanHeadhunting.endTime)
            {
                _updateTick = Logic.GlobalTicks.AddAt(GetCurrentDayEndTime(clanHeadhunting), UpdateClanHeadhunting);
            }
            else if (gameNow <= GetExpirationPrizesTime())
            {
                _updateTick = Logic.GlobalTicks.AddAt(GetExpirationPrizesTime(), UpdateClanHeadhunting);
            }
        }

        private double GetExpirationPrizesTime()
        {
            // Reads Logic.Clan's data rather than the data passed to UpdateTick.
            return Logic.Clan.clanHeadhunting.endTime + Logic.Defs.clanHeadhunting.expirationPrizesDelay;
        }

        /// <summary>
        /// After the server answers, either reschedules and rebuilds the member tickers, or cancels
        /// the boundary tick; listeners are notified in both cases.
        /// </summary>
        private void UpdateClanHeadhunting()
        {
            Logic.ServerCommands.UpdateClanHeadhunting(()=> {
                if (IsEventAvailable() && Logic.Clan != null && Logic.Clan.clanHeadhunting != null)
                {
                    UpdateTick(Logic.Clan.clanHeadhunting);
                    // The old tickers are disposed before the rebuild, so they unsubscribe from
                    // member events and drop their pending ticks.
                    DisposeMemberBattleTickers();
                    _memberBattleTickers = new List<ClanHeadhuntingMemberBattleTicker>();
                    foreach (var member in Logic.Clan.clanHeadhunting.members.Values)
                    {
                        _memberBattleTickers.Add(new ClanHeadhuntingMemberBattleTicker(member, Logic));
                    }
                }
                else
                {
                    DisposeTick();
                }
                
                if (EventPeriodChanded != null)
                {
                    EventPeriodChanded();
                }
            } );
        }

        public double GetEventEndTime(ClanDataBase clan)
        {
            // Gives the end time while the event is active and the current time otherwise.
            return IsActive(clan) ? clan.clanHeadhunting.endTime : Logic.TimeProvider.GetTime();
        }

        private int GetExpiredEventDays(ClanHeadhuntingData headhuntingData, double currentTime)
        {
            // Number of milestone resets that have passed between the event start and currentTime,
            // as computed by the shared query.
            return Logic.Queries.GetCurrentClanHeadhuntingMilestoneResetsCount(headhuntingData.startTime, currentTime);
        }

        public int GetExpiredEventDays(ClanDataBase clan, double currentTime)
        {
	        // Returns 0 whenever the event is not active right now.
	        return IsActive(clan) ? GetExpiredEventDays(clan.clanHeadhunting, currentTime) : 0;
        }
        
        public int GetExpiredEventDays(ClanDataBase clan)
        {
            return GetExpiredEventDays(clan, Logic.TimeProvider.GetTime());
        }

        public int GetTotalEventDays(ClanDataBase clan)
        {
            // Passes endTime as the time but still goes through IsActive, so it returns 0 unless
            // the event is active now.
            return GetExpiredEventDays(clan, clan.clanHeadhunting.endTime);
        }
        
        /// <summary>
        /// Day end = start + (expiredDays + 1) * resetDuration; with start 1000, duration 100 and 2
        /// expired days this gives 1300.
        /// </summary>
        private long GetCurrentDayEndTime(ClanHeadhuntingData headhuntingData)
        {
            double eventStart = headhuntingData.startTime;
            double dayDuration = Logic.Defs.clanHeadhunting.resetDuration;
            int expiredDays = GetExpiredEventDays(headhuntingData, Logic.TimeProvider.GetTime());
            return (long)(eventStart + (expiredDays + 1) * dayDuration);
        }

        public long GetCurrentDayEndTime(ClanDataBase clan)
        {
	        return IsActive(clan) ? GetCurrentDayEndTime(clan.clanHeadhunting) : 0;
        }

        public bool IsEventAvailable()
        {
            return Logic.Queries.IsClanHeadhuntingEventAvailable();
        }


        /// <summary>
        /// Unsubscribes from DataInited, drops the boundary tick, disposes the member tickers and
        /// disposes the competition model.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            Logic.DataInited -= OnDataInited;
            DisposeTick();
            DisposeMemberBattleTickers();

            if (Competition != null)
            {
                Competition.Dispose();
            }
        }

        /// <summary>
        /// Disposes each ticker and empties the list; the list object itself is kept.
        /// </summary>
        public void DisposeMemberBattleTickers(){
            
            if (_memberBattleTickers != null)
            {
                foreach (ClanHeadhuntingMemberBattleTicker ticker in _memberBattleTickers)
                {
                    ticker.Dispose();
                }

                _memberBattleTickers.Clear();
            }
        }
        
        /// <summary>
        /// Schedules FinishBattle at the member's current battle end time and reschedules whenever
        /// that battle changes.
        /// </summary>
        private class ClanHeadhuntingMemberBattleTicker : IDisposable
        {
            private readonly ClanHeadhuntingMemberData _member;
            private readonly ISharedLogic _logic;
            private Elravan.Common.ITickEvent _tick;

            public ClanHeadhuntingMemberBattleTicker(ClanHeadhuntingMemberData member, ISharedLogic logic)
            {
                _member = member;
                _logic = logic;

                _member.currentBattleChanged += OnCurrentBattleEndTimeChanged;
                // Called once on construction so a battle already in progress gets its end tick.
                OnCurrentBattleEndTimeChanged(_member.currentBattle);
            }

            private void OnCurrentBattleEndTimeChanged(ClanWarMemberCurrentBattleData battle)
            {
                // Drops any earlier tick so only the latest battle's end is scheduled; a null
                // battle leaves no tick.
                DisposeTick();
                
                if (battle != null)
                {
                    _tick = _logic.GlobalTicks.AddAt(battle.endTime, FinishBattle);
                }
            }
            
            private void FinishBattle()
            {
                DisposeTick();
                _logic.ServerCommands.FinishIncompleteClanHhBattle(_member.userId, false);
            }
            
            private void DisposeTick()
            {
                if (_tick != null)
                {
                    _tick.Dispose();
                    _tick = null;
                }
            }
            
            /// <summary>
            /// Unsubscribes first so the member data no longer calls into this disposed ticker.
            /// </summary>
            public void Dispose()
            {
                _member.currentBattleChanged -= OnCurrentBattleEndTimeChanged;
                DisposeTick();
            }
        }
        
                /// <summary>
                /// Uses the clan's own chest list when it has one, otherwise the default chests
                /// from the definitions.
                /// </summary>
                public ClanHeadhuntingChestDef[] GetChestsData() {
            return Logic.Clan.clanHeadhunting.chests != null
                ? Logic.Clan.clanHeadhunting.chests
                : Logic.Defs.clanHeadhunting.chests;
        }


    }
}
