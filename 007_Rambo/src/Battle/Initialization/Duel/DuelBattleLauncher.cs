/*
 * Launches duel-club mini-game battles, either against an opponent's base or against the player's
 * own base. The shared abstract launcher looks up the mini-game model once and checks energy
 * before every start. If the player lacks energy, it opens an energy-buying scenario whose
 * callback restarts the same launcher. The two concrete launchers differ only in map source,
 * server start command and the statistics they attach to the battle event.
 */
using System;
using System.Linq;
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Models;
using Rambo.Models.Competition.DuelClub;
using Rambo.Scenarios;
using Rambo.SharedLogic;
using Rambo.Statistic.Events;

namespace Rambo.Battle.Initialization.Duel
{
    /// <summary>
    /// Subclasses supply MapId and the start tasks; energy, free-attack, shield and NPC behaviour
    /// are shared here.
    /// </summary>
    public abstract class DuelBattleLauncher : BattleLauncher
    {
        protected readonly String _miniGameId;
        protected readonly Int32 _attackTypeId;
        protected readonly DuelClubGameModel _model;

        public DuelBattleLauncher(IContainerDependent container, String miniGameId, int attackTypeId) : base(container)
        {
            _miniGameId = miniGameId;
            _attackTypeId = attackTypeId;
            // The model is fetched once by mini-game id and later reused for the energy, opponent
            // and modifier lookups.
            _model = DataCenter.DuelClubGamesModel[miniGameId];
        }

        bool IsMine
        {
            get { return false; }
        }

        protected override bool IsNpc
        {
            get { return true; }
        }

        protected override string ClanId
        {
            get { return null; }
        }

        protected override bool IgnoreShield
        {
            get { return true; }
        }

        protected abstract override string MapId { get; }

        protected override bool IsFreeAttack
        {
            get { return true; }
        }

        /// <summary>
        /// The base checks run first, so the energy scenario only opens when every other start
        /// condition already holds.
        /// </summary>
        protected override bool CheckState()
        {
            if (!base.CheckState())
            {
                return false;
            }

            if (!HasEnoughEnergy())
            {
                // Returning false stops this start attempt; the scenario later starts the battle
                // again through Restart once energy is bought.
                StartBuyEnergyScenario();
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The cost depends on the chosen attack type, so a stronger attack can fail this check
        /// where a plain attack would pass.
        /// </summary>
        private bool HasEnoughEnergy()
        {
            return _model.IsEnoughEnergy(_model.GetTotalAttackCost(_attackTypeId));
        }

        private void StartBuyEnergyScenario()
        {
            var factory = new ViewModelFactory();
            factory.SetContainer(Container);
            var viewModel = factory.CreateViewModel<StartDuelBattleScenarioViewModel>();
            viewModel.Initialize(_miniGameId);
            viewModel.SetPowerAttackId(_attackTypeId);
            // Restart hands this same launcher instance back to GameStateManager, so miniGameId,
            // attack type and opponent are kept.
            viewModel.SetCallback(Restart);
            Container.Use<IScenarioService>().StartScenario<EnergyScenario>(viewModel);
        }
        
        private void Restart()
        {
            GameStateManager.StartBattle(this);
        }
    }

    /// <summary>
    /// Fights a chosen opponent's base and reports how much competition score the battle earned.
    /// </summary>
    public class DuelOpponentBaseBattleLauncher : DuelBattleLauncher
    {
        private readonly string _opponentId;
        /// <summary>
        /// Competition score snapshot taken at construction; it stays 0 when no competition matches
        /// the mini-game.
        /// </summary>
        private readonly int _eventScoresAtStart;

        private const string EventObjectType = "duelCompetitionOponentBase";
        
        public DuelOpponentBaseBattleLauncher(IContainerDependent container, String miniGameId, int attackTypeId, 
            String opponentId) : base(container, miniGameId, attackTypeId)
        {
            _opponentId = opponentId;
            var competition = GetRelevantCompetition(miniGameId);
            if (competition != null)
            {
                _eventScoresAtStart = competition.Score;
            }
        }

        /// <summary>
        /// Takes the first competition whose MiniGameId matches, or null when none does.
        /// </summary>
        private CompetitionModel GetRelevantCompetition(string miniGameId)
        {
            return DataCenter.CompetitionsModel.FirstOrDefault(model => model.MiniGameId == miniGameId);
        }

        protected override string MapId
        {
            // Resolved on each read from the model's opponent data rather than cached.
            get { return _model.GetOpponentData(_opponentId).MapId; }
        }

        protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
        {
            Common.TaskQueueTools.AddCallbackTask(queue, req => Logic.ServerCommands.DuelClubStartOpponentBaseBattle(_opponentId, _miniGameId, _attackTypeId.ToString(), req));
        }

        protected override void FillEventData(BattleEventBase evt, bool? win)
        {
            evt.ObjectType = EventObjectType;
            // The opponent's modifiers are joined with underscores into ReasonType, so ["a","b"]
            // becomes "a_b".
            var modifiers = _model.OpponentsData.FirstOrDefault(o => o.UserId == _opponentId).Modifiers;
            evt.ReasonType = string.Join("_", modifiers);
            evt.DefenceUserId = _opponentId;
            var competition = GetRelevantCompetition(_miniGameId);
            if (competition != null)
            {
                var competitionScoresAtEnd = competition.Score;
                // The score gained is the difference between two snapshots; for example 120 at
                // start and 150 now gives UserScore 30.
                evt.UserScore = competitionScoresAtEnd - _eventScoresAtStart;
            }
        }
    }

    /// <summary>
    /// Fights the player's own base on a map passed in by the caller; the event records only the
    /// object type and the current modifiers.
    /// </summary>
    public class DuelOwnBaseBattleLauncher : DuelBattleLauncher
    {
        private readonly String _mapId;

        private const string EventObjectType = "duelCompetitionSelfBase";
        
        public DuelOwnBaseBattleLauncher(IContainerDependent container, String mapId, String miniGameId, int attackTypeId) : base(container, miniGameId, attackTypeId)
        {
            _mapId = mapId;
        }

        protected override string MapId
        {
            get { return _mapId; }
        }

        protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
        {
            // The attack type goes to the server as its decimal string, so 2 is sent as "2".
            Common.TaskQueueTools.AddCallbackTask(queue, req => Logic.Commands.StartDuelClubOwnBaseBattle(_miniGameId, _attackTypeId.ToString(), req));
        }

        protected override void FillEventData(BattleEventBase evt, bool? win)
        {
            evt.ObjectType = EventObjectType;
            var modifiers = _model.GetCurrentModifiers();
            evt.ReasonType = string.Join("_", modifiers);
        }
    }
}
