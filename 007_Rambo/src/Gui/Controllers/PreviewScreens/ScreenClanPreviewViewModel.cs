using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    /// <summary>
    /// Preview of a clan carrier or of an enemy clan member's base. GameStateManager calls PreInit
    /// before the map switch; the screen's view model then reads what was stored, so a view model
    /// created later (after a cancelled battle, for example) shows the same target.
    /// Units and the attack button appear only while the war is in its second period and the
    /// preview is of the enemy: the enemy carrier or an enemy member's base.
    /// </summary>
    public class ScreenClanPreviewViewModel : ScreenPreviewViewModel
    {
        #region Static fields

        /// <summary>
        /// The enemy member whose base is shown; null for a carrier.
        /// </summary>
        private static string _enemyId;

        #endregion

        #region Fields

        /// <summary>
        /// The squads of the attack this preview would start, watched so the empty slots and the
        /// attack button follow the troop dialog's edits.
        /// </summary>
        private ClanWarSquadsModel _squadsModel;

        #endregion

        public ScreenClanPreviewViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        /// <summary>
        /// Stores the preview's target: the member base's map id with the enemy member's id, or a
        /// clan id with no enemy for a carrier.
        /// </summary>
        public static void PreInit(string id, string enemyId, BackButtonType backType)
        {
            _mapId = id;
            _enemyId = enemyId;
            _backButtonType = backType;
        }

        #region Props

        private ClanManager ClanManager
        {
            get { return DataCenter.ClanManager; }
        }

        private bool IsEnemyPreview
        {
            get
            {
                var state = GameStateManager.GameState;
                return state == GameState.ClanWarCarrierPreview || state == GameState.ClanWarPlayerBasePreview;
            }
        }

        private bool IsAttackPeriod
        {
            get { return Logic.Clan != null && Logic.Clan.war != null && Logic.Clan.war.IsSecondPeriod(); }
        }

        private int RemainingAttacks
        {
            get { return ClanManager.GetRemainingAttacks(Logic.Data.self.userId); }
        }

        /// <summary>
        /// Attacks are used in index order, so the next attack's index is the count already used.
        /// </summary>
        private int CurrentAttackIndex
        {
            get { return ClanManager.GetUsedAttacks(Logic.Data.self.userId); }
        }

        private bool HasSquads
        {
            get { return _squadsModel != null && _squadsModel.Any(squad => !squad.IsEmpty()); }
        }

        public bool UnitsAndAttackVisible
        {
            get { return IsEnemyPreview && IsAttackPeriod; }
        }

        public bool NoAttacksLeft
        {
            get { return UnitsAndAttackVisible && RemainingAttacks <= 0; }
        }

        public bool AttackAvailable
        {
            get { return UnitsAndAttackVisible && RemainingAttacks > 0 && HasSquads; }
        }

        /// <summary>
        /// An attack is left but no squad is deployed for it.
        /// </summary>
        public bool AttackUnavailableWarning
        {
            get { return UnitsAndAttackVisible && RemainingAttacks > 0 && !HasSquads; }
        }

        /// <summary>
        /// The squad places the player has, less those filled for the next attack; 0 when no
        /// attack is left.
        /// </summary>
        public int EmptySquadSlots
        {
            get
            {
                if (!UnitsAndAttackVisible || RemainingAttacks <= 0)
                {
                    return 0;
                }

                var slots = DataCenter.SquadsModel.SquadIds.Count();
                var filled = _squadsModel == null ? 0 : _squadsModel.Count(squad => !squad.IsEmpty());
                return System.Math.Max(slots - filled, 0);
            }
        }

        #endregion

        #region Methods

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Reinit();
        }

        public override void Reinit()
        {
            WatchSquads();

            string name;
            int? level;
            int? rating;
            if (_enemyId != null)
            {
                // The member's own data comes with the switched map.
                var owner = Logic.Data.owner;
                name = owner != null ? owner.player.name : null;
                level = owner != null ? Logic.Queries.GetLevel(owner.player.exp ?? 0) : (int?)null;
                rating = owner != null ? owner.player.rating ?? 0 : (int?)null;
            }
            else
            {
                var clan = ClanManager.TargetClanDataBase;
                name = clan != null ? clan.name : null;
                level = clan != null ? ClanManager.GetLevel(clan.exp) : (int?)null;
                rating = clan != null ? clan.rating : (int?)null;
            }

            // Clan battles pay war points rather than resources, so no reward is shown.
            Init(name, level, rating, null);

            RefreshAttack();
        }

        public override void TryAttack()
        {
            if (!AttackAvailable)
            {
                return;
            }

            // No enemy member means the enemy carrier is attacked.
            GameStateManager.StartClanBattle(_enemyId, _enemyId != null ? _mapId : null);
        }

        protected override IEnumerable<SquadModel> GetSquads()
        {
            if (!UnitsAndAttackVisible || _squadsModel == null)
            {
                return Enumerable.Empty<SquadModel>();
            }

            return _squadsModel;
        }

        /// <summary>
        /// Clan battles give no rating.
        /// </summary>
        protected override int GetWinRating()
        {
            return 0;
        }

        /// <summary>
        /// Follows the squads of the next attack; with every attack used there is none to follow.
        /// </summary>
        private void WatchSquads()
        {
            UnwatchSquads();

            var index = CurrentAttackIndex;
            if (!index.InRange(0, Logic.Defs.clanWar.maxAttacksCount - 1))
            {
                return;
            }

            _squadsModel = ClanManager.GetSquadsModel(index);
            _squadsModel.SquadChanged += OnSquadChanged;
        }

        private void UnwatchSquads()
        {
            if (_squadsModel == null)
            {
                return;
            }

            _squadsModel.SquadChanged -= OnSquadChanged;
            _squadsModel = null;
        }

        private void OnSquadChanged(int squadId, SquadModel squad)
        {
            PropertyChanged(() => Units);
            RefreshAttack();
        }

        private void RefreshAttack()
        {
            PropertyChanged(() => UnitsAndAttackVisible);
            PropertyChanged(() => EmptySquadSlots);
            PropertyChanged(() => AttackAvailable);
            PropertyChanged(() => NoAttacksLeft);
            PropertyChanged(() => AttackUnavailableWarning);
            PropertyChanged(() => BackType);
        }

        protected override void OnDispose()
        {
            UnwatchSquads();

            base.OnDispose();
        }

        #endregion
    }
}
