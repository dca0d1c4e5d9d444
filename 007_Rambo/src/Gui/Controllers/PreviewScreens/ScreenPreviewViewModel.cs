/*
 * Builds the data for pre-battle preview screens. A subclass gathers the enemy and reward data and
 * passes them to the base Init, which stores the reward at stake and the enemy's name, level and
 * rating. Init then raises PropertyChanged so the bound view pulls UnitsTitle, AttackPrice,
 * Rewards, Units and EnemyParams. Rewards and Units are recomputed on every read from current game
 * data, the stored reward and overridable hooks such as GetTotalResources, GetWinRating,
 * GetSquads, GetClanChestRewardFromDef and UseDeadHeroes. SquadElementParams and EnemyScoutParams
 * are the plain value structs handed to the view.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.GlobalMap;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Utils;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    /// <summary>
    /// One entry of the unit strip: hero and unit icons, squad size, whether the hero is shown as
    /// dead, and whether the unit type spawns other units.
    /// </summary>
    public struct SquadElementParams
    {
        public string HeroIcon;
        public string UnitsIcon;
        public int Count;
        public bool IsHeroDead;
        public bool HasInnerGroups;

        public SquadElementParams(string heroIcon, string unitsIcon, int count, bool isHeroDead, bool hasInnerGroups)
        {
            HeroIcon = heroIcon;
            UnitsIcon = unitsIcon;
            Count = count;
            IsHeroDead = isHeroDead;
            HasInnerGroups = hasInnerGroups;
        }
    }

    /// <summary>
    /// Level and rating are nullable; the view passes them unchanged to the main screen's preview
    /// mode.
    /// </summary>
    public struct EnemyScoutParams
    {
        public string Name;
        public int? Level;
        public int? Rating;

		public EnemyScoutParams(string name, int? level, int? rating)
		{
			Name = name;
			Level = level;
			Rating = rating;
		}

    }

    public abstract class ScreenPreviewViewModel : ViewModelBase, IScreenPreviewViewModel
    {
        #region Static fields

        /// <summary>
        /// These are static, so the map id and back button type are shared by every preview view
        /// model instance and subclass and carry over from one instance to the next.
        /// </summary>
        protected static string _mapId;
        protected static BackButtonType _backButtonType;

        #endregion

        #region Fields

        /// <summary>
        /// Set by Init; GetRewardViewModels returns an empty list while this is null.
        /// </summary>
        private BattleRewardAtStake _reward;

        #endregion

        protected ScreenPreviewViewModel(IViewModelFactory factory)
            : base(factory)
        {
            // Binding refresh starts turned off; a subclass may turn it on, as the revenge view
            // model does in its Init.
            CanRefreshBindings = false;
        }

        #region Props

        public string UnitsTitle
        {
            get
            {
                // RtlPatternChooser picks which side of the localized text the colon goes on, for
                // right-to-left or left-to-right layouts.
                return string.Format(RtlPatternChooser.GetPattern(":{0}", "{0}:"), "available_units".Localize());
            }
        }

        public int AttackPrice
        {
            get { return DataCenter.PlayerModel.AttackCost; }
        }

        public bool IsInited { get; protected set; }

        public EnemyScoutParams EnemyParams { get; private set; }

        public sealed override bool CanRefreshBindings { get; protected set; }
        
        protected virtual bool UseDeadHeroes
        {
            get { return false; }
        }

        public BackButtonType BackType
        {
            get { return _backButtonType; }
            set { _backButtonType = value; }
        }

        public List<RewardAppearanceViewModel> Rewards { get { return GetRewardViewModels();} }
        public List<SquadElementParams> Units { get { return GetUnits();} }

        #endregion

        #region Methods

        public abstract void TryAttack();

        public abstract void Reinit();

        public void Init(string enemyName, int? enemyLevel, int? enemyRating, BattleRewardAtStake reward)
        {
            IsInited = true;
            // IsInited is raised before the reward is stored, so only the notifications after
            // _reward is set read the new reward.
            PropertyChanged(() => IsInited);
            _reward = reward;

            EnemyParams = new EnemyScoutParams(enemyName, enemyLevel, enemyRating);

            PropertyChanged(() => Rewards);
            PropertyChanged(() => EnemyParams);
            PropertyChanged(() => UnitsTitle);
            PropertyChanged(() => AttackPrice);
            PropertyChanged(() => Units);
        }

		public List<RewardAppearanceViewModel> GetRewardViewModels()
        {
            var result = new List<RewardAppearanceViewModel>();
		    var rating = GetWinRating();
		    // Nothing is shown unless there is a reward with a resource map that either has
		    // entries or comes with a positive win rating. A null resource map hides even the
		    // rating row.
		    var hasReward = _reward != null && _reward.resources != null && (_reward.resources.Count > 0 || rating > 0);
		    if (!hasReward) return result;

			var additionalReward = PlayerResources.Create(_reward.resources);
		    var total = GetTotalResources();
		    // dif is the part of the total that exceeds the stake. With a total of 150 of a
		    // resource and a stake of 100, the row gets 100 and 50.
		    var dif = total - additionalReward;
			var availableResources = DataCenter.PlayerModel.GetAvailableResources();

			foreach(var pair in additionalReward.GetDataSorted())
            {
				// Resources the player does not have available are left out, and zero or negative
				// amounts are skipped below.
				if (!availableResources.Contains(pair.Key))
				{
					continue;
				}

				if (pair.Value > 0)
				{
					var vm = CreateChildViewModel<ResourceRewardAppearanceViewModel>();
					var difValue = dif.GetResource(pair.Key);
					vm.SetItem(pair.Key, pair.Value, difValue);
					result.Add(vm);
				}
			}

            if (rating > 0)
            {
                var ratingVm = CreateChildViewModel<ResourceRewardAppearanceViewModel>();
                ratingVm.SetItem("rating", rating, 0);
                result.Add(ratingVm);
            }

            // Reputation entries are added whatever their value, unlike resources.
            if (_reward.reputation != null)
            {
                foreach(var pair in _reward.reputation)
                {
                    var vm = CreateChildViewModel<ResourceRewardAppearanceViewModel>();
                    vm.SetItem(pair.Key, pair.Value, 0);
                    result.Add(vm);
                }
            }

            if (_reward.consumables != null)
            {
                result.AddRange(_reward.consumables.Select(c =>
                {
                    var vm = CreateChildViewModel<ConsumableRewardAppearanceViewModel>();
                    vm.SetItem(c);
                    return vm;
                }).Where(vm => vm.AppearanceTypeType == RewardAppearanceType.Row).Cast<RewardAppearanceViewModel>());
            }

            var clanChestPoints = GetClanChestReward();
            if (clanChestPoints > 0)
            {
                var vm = CreateChildViewModel<ResourceRewardAppearanceViewModel>();
                vm.SetItem("clanChestPoints", clanChestPoints, 0);
                result.Add(vm);
            }

            return result;
        }

        protected int GetClanChestReward()
        {
            // Returns zero when there is no clan or chest, the player is not a chest member, the
            // chest already has a reward index, or its end time has passed. Otherwise it returns
            // the subclass's per-win points.
            if (Logic.Clan == null || Logic.Clan.clanChest == null || !Logic.Clan.clanChest.members.ContainsKey(Logic.Data.self.userId)
                || (Logic.Clan.clanChest.rewardIdx != null || Logic.TimeProvider.GetTime() > Logic.Clan.clanChest.endTime)) return 0;
            return GetClanChestRewardFromDef();
        }

        protected virtual int GetClanChestRewardFromDef()
        {
            return 0;
        }

        protected virtual List<SquadElementParams> GetUnits()
		{
			var result = new List<SquadElementParams>();
			var squads = GetSquads();
			foreach (var squad in squads)
			{
				if (squad.IsEmpty())
				{
					continue;
				}

				var defInfo = new UnitDefInfoProvider(squad.defId, DataCenter.ResearchModel.GetUnitLevel(squad.defId), Logic);
			    string heroIcon = null;
			    var isHeroDead = false;
                if (squad.heroId != null)
			    {
				    var hero = DataCenter.HeroesModel.Heroes[squad.heroId.Value];
				    heroIcon = hero != null ? hero.Def.smallIcon : null;
				    // A hero missing from the model fails at the indexing above. Dead heroes count
				    // as dead only when UseDeadHeroes is false.
				    isHeroDead = hero != null && !UseDeadHeroes && hero.Dead;
				}

				// HasInnerGroups is true when the unit definition lists spawning units. The unit
				// icon comes from the definition at the player's researched level.
				result.Add(new SquadElementParams(heroIcon, defInfo.SmallIcon, squad.count, isHeroDead, defInfo.SpawningUnits != null));
			}
			return result;
		}

		protected virtual int GetWinRating()
		{
			return Logic.Queries.GetWinRating();
		}

		protected virtual PlayerResources GetTotalResources()
		{
			return null;
		}

		/// <summary>
		/// Defaults to the player's own squads; subclasses can return other squads.
		/// </summary>
		protected virtual IEnumerable<SquadModel> GetSquads()
		{
			return DataCenter.SquadsModel;
		}

		#endregion
	}
}
