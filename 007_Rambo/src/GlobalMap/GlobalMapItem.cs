/*
 * Wraps one global map cell for the view layer. The constructor snapshots the cell's ids, time and
 * level, looks up the cell definition, and subscribes to the cell's change events. Those handlers
 * update the cached properties and re-raise selected changes as this class's events. The other
 * members derive display and gameplay decisions from the definition type and ownership, and they
 * pass queries and commands to the shared logic with this cell's id. Dispose detaches the
 * handlers.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    public class GlobalMapItem
    {
        public event Action RewardChanged;
        public event Action<string, string> PlayerIdChanged;
        public event Action<long> TakeoverTimeChanged;
        public event Action<int?> LevelChanged;
        public event Action<string> NameChanged;

        private string _playerMapId;
        protected readonly Rambo.SharedLogic.ISharedLogic _logic;
        protected readonly IDataCenter _dataCenter;
        protected readonly ITickScheduler _tickScheduler;
        protected readonly GlobalMapCell _cell;

        public GlobalMapItem(GlobalMapCell cell, Rambo.SharedLogic.ISharedLogic logic, IDataCenter dataCenter, ITickScheduler tickScheduler)
        {
            _cell = cell;
            
            _logic = logic;
            _dataCenter = dataCenter;
            _tickScheduler = tickScheduler;
            // These values are copied once here and are kept current only through the handlers
            // subscribed below.
            Time = cell.time;
            PlayerMapId = cell.playerMapId;
            PlayerClanId = cell.playerClanId;
            NpcMapId = cell.npcMapId;
            PlayerId = cell.playerId;
            CellId = cell.cellId;
            // InitLevel runs before Def is assigned, so an override must not read Def.
            InitLevel();
            Def = _logic.Defs.globalMap.cells[CellId];
            cell.nameChanged += OnCellNameChanged;
            cell.timeChanged += OnCellTimeChanged;
            cell.battleRewardChanged += OnRewardChanged;
            cell.playerIdChanged += PlayerIdOnChanged;
            cell.npcMapIdChanged += CellOnNpcMapIdChanged;
            cell.playerMapIdChanged += CellOnPlayerMapIdChanged;
            cell.playerClanIdChanged += CellOnPlayerClanIdChanged;
            cell.takeoverTimeChanged += OnTakeoverTimeChanged;
            // Routing an existing reward through the handler sets Reward the same way a later
            // change does; RewardChanged has no subscribers yet at this point.
            if (cell.battleReward != null)
            {
                OnRewardChanged(cell.battleReward);
            }
        }

        public GlobalMapCellDef Def { get; private set; }
        public BattleRewardAtStake Reward { get; private set; }

        public string PlayerMapId
        {
            get => _playerMapId;
            private set
            {
                if (_playerMapId == value)
                {
                    return;
                }
                _playerMapId = value;
            }
        }

        public string PlayerClanId { get; private set; }

        public string PlayerId { get; private set; }
        public long LastTributeTime => (long)_logic.Queries.GetLastTributeTime(CellId);

        public double? Time { get; private set; }
        public string NpcMapId { get; private set; }
        public string CellId { get; private set; }

        public int? Level { get; protected set; }

        public bool IsOwn => PlayerId == _logic.Data.self.userId;

        public bool IsEverTakeover => _cell.takeoverTime.HasValue;

        /// <summary>
        /// Returns -1 when the cell was never taken over.
        /// </summary>
        public double TakeoverTime => _cell.takeoverTime ?? -1;
        public int TakeCount => _cell.takenCount ?? 0;

        private void OnCellNameChanged(string a)
        {
            // The new name argument is ignored; subscribers receive the Name property, which is
            // recomputed from the definition and the cell.
            NameChanged?.Invoke(Name);
        }

        protected virtual void InitLevel()
        {
            Level = _cell.level ?? 0;
            _cell.levelChanged += OnLevelChanged;
        }

        private void CellOnPlayerMapIdChanged(string s)
        {
            PlayerMapId = s;
        }

        private void CellOnPlayerClanIdChanged(string s)
        {
            PlayerClanId = s;
        }

        private void CellOnNpcMapIdChanged(string s)
        {
            NpcMapId = s;
        }

        private void PlayerIdOnChanged(string i)
        {
            PlayerId = i;
            PlayerIdChanged?.Invoke(CellId, i);
        }

        private void OnCellTimeChanged(double? time)
        {
            // A null time leaves the previous value in place.
            if (time.HasValue)
            {
                Time = time.Value;
            }
        }


        /// <summary>
        /// Player bases use a fixed localized name, and clan bases show the current clan's name or
        /// a localized fallback when there is no clan. Other cells localize the cell name as a key
        /// when no player map is attached; otherwise they show the player-set name, or a localized
        /// fallback when it is empty.
        /// </summary>
        public virtual string Name => Def switch
        {
            GlobalMapCellPlayerBaseDef _ => "player_base_name".Localize(),
            GlobalMapCellClanBaseDef _ => _logic.Clan == null ? "clans_header".Localize() : _logic.Clan.name,
            _ => _cell.playerMapId == null
                ? _cell.name.Localize()
                : string.IsNullOrEmpty(_cell.name)
                    ? "player".Localize()
                    : _cell.name
        };

        public virtual BattleRewardAtStake GetRewardWithBonus()
        {
            // The shared logic computes the bonus reward for the current time, so repeated calls
            // can differ as time passes.
            return _logic.Queries.CalculateCellRewardWithBonus(CellId, _logic.TimeProvider.GetTime());
        }

        private void OnRewardChanged(BattleRewardAtStake globalMapCellReward)
        {
            Reward = globalMapCellReward;
            RewardChanged?.Invoke();
        }

        private void OnTakeoverTimeChanged(double? time)
        {
            // Unlike TakeoverTime, a cleared takeover time is reported as 0 rather than -1, and
            // any fraction is truncated.
            TakeoverTimeChanged?.Invoke(time.HasValue ? (long)time.Value : 0);
        }

        private void OnLevelChanged(int? level)
        {
            // A null level keeps the previous one, but LevelChanged still fires with it.
            if (level.HasValue)
            {
                Level = level.Value;
            }
            InvokeLevelChanged();
        }


        protected void InvokeLevelChanged()
        {
            LevelChanged?.Invoke(Level);
        }

        public void ChangeEnemy()
        {
            _logic.Commands.ChangeEnemy(CellId);
        }

        public virtual void Dispose()
        {
            _cell.timeChanged -= OnCellTimeChanged;
            _cell.battleRewardChanged -= OnRewardChanged;
            _cell.playerIdChanged -= PlayerIdOnChanged;
            _cell.takeoverTimeChanged -= OnTakeoverTimeChanged;
            _cell.npcMapIdChanged -= CellOnNpcMapIdChanged;
            _cell.playerMapIdChanged -= CellOnPlayerMapIdChanged;
            _cell.playerClanIdChanged -= CellOnPlayerClanIdChanged;
            RewardChanged = null;
            NameChanged = null;
        }

        public bool AttackRemovesShield()
        {
            // Only zone and mine cells qualify, and only while another player holds them; an
            // unowned cell or one owned by the local player returns false.
            if (!(Def is GlobalMapCellZoneDef || Def is GlobalMapCellMineDef))
            {
                return false;
            }

            return PlayerId != null && !IsOwn;
        }

        public bool NeedShowMissionBubble()
        {
            return _dataCenter.Missions.CheckCompleteMissionConditionForStoryCell(CellId);
        }

        public virtual bool IsEnabled()
        {
            // Zone and mission cells with neither an NPC map nor a player map are disabled; an
            // empty NPC map id counts as none, but an empty player map id does not.
            if (string.IsNullOrEmpty(NpcMapId) && PlayerMapId == null)
            {
                if (Def.IsZone() || Def.IsMission())
                {
                    return false;
                }
            }

            // Cells owned by the local player are disabled unless their definition is always
            // displayable. Ownership here is checked against the data center's player id, while
            // IsOwn uses the shared logic's user id.
            if (PlayerId == _dataCenter.PlayerModel.PlayerId && !Def.IsAlwaysDisplayable())
            {
                return false;
            }

            return true;
        }
    }
}
