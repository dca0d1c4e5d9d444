/*
 * Keeps a view of the signed-in player's state drawn from Logic.Data: name, experience and the
 * level derived from it, expertise points and cards, battle rating, resources with their storage
 * limits, building levels, dock contents and hero boost consumables. OnDataInited copies the
 * current values through private setters and then subscribes those setters to the game data's
 * change events, so later updates arrive by the same path. OnSelfChanged repeats that step when
 * the player's state object is replaced. The setters update fields and raise public events for
 * views; the numeric ones do so only on a real change. Level tables and conversions come from
 * Logic.Defs and Logic.Queries, so most members need Logic to be set, and OnDispose detaches the
 * handlers.
 */
using Facebook.Unity;
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Configuration;
using Rambo.ServcieContainer;
using Rambo.Social;
using Rambo.Statistic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Statistic.Events;
using Rambo.Utils;


namespace Rambo.Models
{
	public class PlayerModel : ModelBase
    {
        public PlayerModel()
        {
            // Resources starts empty and is filled entry by entry through SetResource once
            // OnDataInited runs.
            Resources = new PlayerResources();
        }

        /// <summary>
        /// Holds the latest limit per resource as delivered by the game data. Its keys decide which
        /// resource types count as available, and null means no limits have arrived yet.
        /// </summary>
        private Dictionary<string, int> _resourceLimits;

        public PlayerResources Resources { get; private set; }

        public event Action<int> ExpChanged;
        public event Action<int> LevelChanged;
        public event Action<int> FreeExpertisePointsChanged;
        public event Action<int> ExpertiseCardsChanged;
        public event Action<int> RatingChanged;
        public event Action<int> RealSpentChanged;
        public event Action HeadquarterLevelChanged;
        public event Action<string> NameChanged;
        public event Action<string, int> ResourceChanged;
        public event Action<string, int> ResourceLimitChanged;
        public event Action<string> NewResourceTypeAvailable;
        public event Action<Dictionary<string, int>> ClanWarRewardGot;
       
        /// <summary>
        /// Handlers receive the change in count first and the consumable def id second.
        /// </summary>
        public event Action<int, string> SkillUpgradeConsumableChanged; 
        

        #region Fields

        private string _name;
        private int _exp;
        private int _freeExpertisePoints;
        private int _expertiseCards;
        private int _level;
        private int _rating;
		private int? _mercenaryCenterLevel;
		private int? _headquarterLevel;
       
        #endregion
        public string Name
        {
            get
            {
                // A null or empty stored name is shown as the localized "player" text, while the
                // setter keeps the raw value.
                return string.IsNullOrEmpty(_name) ? "player".Localize() : _name;
            }
            private set
            {
                _name = value;
                // Unlike the numeric setters, this raises NameChanged on every assignment, even
                // when the name is the same.
                if (NameChanged != null)
                {
                    NameChanged(_name);
                }
            }
        }
        /// <summary>
        /// A missing realSpent value reads as 0.
        /// </summary>
        public int RealSpent { get { return Logic.Data.self.realSpent ?? 0; } }
        public int BattleRating
        {
            get { return _rating; }
            private set
            {
                if (_rating != value)
                {
                    _rating = value;
                    if (RatingChanged != null)
                    {
                        RatingChanged(_rating);
                    }
                }
            }
        }
        public int FreeExpertisePoints
        {
            get { return _freeExpertisePoints; }
            private set
            {
                if (_freeExpertisePoints != value)
                {
                    _freeExpertisePoints = value;
                    if (FreeExpertisePointsChanged != null)
                    {
                        FreeExpertisePointsChanged(_freeExpertisePoints);
                    }
                }
            }
        }
        public int ExpertiseCards
        {
            get { return _expertiseCards; }
            private set
            {
                if (_expertiseCards == value) return;
                var oldExpertiseCards = _expertiseCards;
                _expertiseCards = value;

                // ExpertiseCardsChanged gets the difference rather than the new total: going from
                // 2 to 5 cards passes 3, and a drop passes a negative number.
                if (ExpertiseCardsChanged != null)
                {
                    ExpertiseCardsChanged(_expertiseCards - oldExpertiseCards);
                }
            }
        }
        public int Experience
        {
            get { return _exp; }
            private set
            {
                if (_exp != value)
                {
                    _exp = value;
                    if (ExpChanged != null)
                    {
                        ExpChanged(_exp);
                    }
                }
            }

        }
        public int CurLevelExperience
        {
            get
            {
                if (Logic == null)
                {
                    return -1;
                }

                // The table index is the level minus one, so level 1 reads entry 0, the experience
                // at which the current level starts. Level 0 gives -1 and returns 0, and a missing
                // Logic returns -1.
                var lvl = Level - 1;
                
                if (lvl < 0)
                {
                    return 0;
                }

                return Logic.Defs.playerLevelsTable[lvl].exp;
            }
        }
        public string PlayerId { 
            get { return Logic.Data.self.userId; } 
        }
        public int NextLevelExperience
        {
            get
            {
                // The entry at index Level is the threshold for the next level. With a 10-entry
                // table, level 10 or higher has no next level and returns -1, as does a missing
                // Logic.
                if (Logic == null || Logic.Defs.playerLevelsTable.Length <= Level) return -1;
                return Logic.Defs.playerLevelsTable[Level].exp;
            }
        }
        public string Region 
        {
            get { return Logic.Data.self.player.region; }
        }
        public int Level
        {
            get { return _level; }
            private set
            {
                if (_level == value) return;
                var oldLevel = _level;
                _level = value;

                if (oldLevel == 0) return; // level is read while logging in - so don't send an event

                UserLevelupEvent evt;
                if (StatisticSystem.TryCreateEvent(out evt))
                {
                    evt.Level = _level;
                    StatisticSystem.LevelUpEvent(evt);
                }

                if (LevelChanged != null)
                    LevelChanged(_level);
            }
        }
        public int AttackCost
        {

            get
            {                    
                // Clamps the index to the last table entry, so a level beyond the table (level 12
                // with 10 entries reads index 9) reuses the highest attack cost.
                int lvl = Math.Min(Level, Logic.Defs.playerLevelsTable.Length - 1);
                return Logic.Defs.playerLevelsTable[lvl].attackCost;

            }
        }

        #region Dock

        public Dictionary<string, int> DockResources
        {
            get { return Logic.Data.self.dockResources; }
        }

        public Dictionary<string, int> GetDockCapacity()
        {
            return Logic.Queries.Player.GetDockCapacity();
        }

        public Dictionary<string, int> GetDockSpace()
        {
            return Logic.Queries.Player.GetDockSpace();
        }
        #endregion

        protected override void OnDispose()
        {
            if (_resourceLimits != null)
            {
                _resourceLimits.Clear();
                _resourceLimits = null;
            }
            // Only these four events are cleared here, so subscribers of the other events stay
            // attached.
            ExpChanged = null;
            LevelChanged = null;
            ResourceChanged = null;
            ResourceLimitChanged = null;
            // Removing the handlers needs Logic.Data; when it is gone, no detaching is attempted.
            if (Logic.Data != null)
            {
                Logic.Data.self.realSpentChanged -= OnRealSpentChanged;
                Logic.Data.self.player.nameChanged -= SetName;
                Logic.Data.self.player.expChanged -= SetExp;
                Logic.Data.self.freeExpertisePointsChanged -= SetFreeExpertisePoints;
                Logic.Data.self.player.ratingChanged -= SetBattleRating;

                Logic.Data.self.levels.ItemChanged -= OnMapItemLevelChanged;

                Logic.Data.self.player.resources.ItemChanged -= SetResource;
                Logic.Data.selfChanged -= OnSelfChanged;
                Logic.Data.self.resourceLimitsChanged -= SetResourceLimits;

                Logic.Data.self.dockResourcesChanged -= OnDockResourcesChanged;

                Logic.Data.self.heroBoostConsumablesChanged -= HeroBoostConsumableChanged;
                // The item handler is attached to the consumables dictionary itself, so it can
                // only be removed while that dictionary exists.
                if (Logic.Data.self.heroBoostConsumables != null)
                    Logic.Data.self.heroBoostConsumables.ItemChangedWithValues -= HeroBoostConsumableItemChanged;
            }


            base.OnDispose();
        }

        private void OnRealSpentChanged(int? obj)
        {
            if (RealSpentChanged != null)
            {
                // A null amount is reported as 0.
                RealSpentChanged(obj ?? 0);   
            }
        }

        #region Resources

        public bool IsStorageFilled(string resourceType) 
        {
            var logic = Logic;

			return logic.Queries.IsStorageFilledFor(resourceType, 1);
        }

        public bool IsResourcesEnough(PlayerResources requireResources, out PlayerResources deficitResources)
        {
            // Compares against the current Resources, and deficitResources is null when everything
            // is covered.
            return Resources.IsEnough(requireResources, out deficitResources);
        }

        public bool IsResourcesEnough(PlayerResources requireResources)
        {
            return Resources.IsEnough(requireResources);
        }
        /// <summary>
        /// Replaces the limit table and raises events only for differences. A key absent from the
        /// old table raises NewResourceTypeAvailable and then ResourceLimitChanged, while a key
        /// whose value changed raises ResourceLimitChanged alone. Keys that disappear raise
        /// nothing, and a null table clears the limits without any event.
        /// </summary>
        private void SetResourceLimits(Dictionary<string, int> limits)
        {
            var oldLimits = _resourceLimits;
            _resourceLimits = limits;

            if (limits == null) return;
            foreach (var pair in limits)
            {
                if (oldLimits == null || !oldLimits.ContainsKey(pair.Key))
                {
                    if (NewResourceTypeAvailable != null) NewResourceTypeAvailable(pair.Key);
                    if (ResourceLimitChanged != null) ResourceLimitChanged(pair.Key, pair.Value);
                }
                else if (oldLimits[pair.Key] != pair.Value)
                {
                    if (ResourceLimitChanged != null)
                    {
                        ResourceLimitChanged(pair.Key, pair.Value);
                    }
                }
            }
        }

        public int GetCapacity(string resourceName)
        {
            // A resource type missing from the limit table has zero capacity. For the others, the
            // value comes from Logic.Queries rather than from the stored table.
            if (_resourceLimits == null || !_resourceLimits.ContainsKey(resourceName)) return 0;
            return Logic.Queries.GetPlayerResourceLimit(resourceName);
        }

        public IEnumerable<string> GetAvailableResources()
        {
            // Returns null before any limits arrive, whereas GetOrderedAvailableResources returns
            // an empty list. Otherwise it returns the dictionary's live key collection.
            return _resourceLimits != null ? _resourceLimits.Keys : null;
        }
        /// <summary>
        /// Lists, per resource, how much of the requested amount would not fit in storage.
        /// Resources that fit are left out, so an empty result means everything fits. For example,
        /// capacity 100, 80 held and a request of 30 give 20 free and an overhead of 10. A type
        /// with no limit has capacity 0, so with none held the whole request counts as overhead.
        /// </summary>
        public Dictionary<string, int> GetResourcesOverhead(Dictionary<string, int> resourcesToCheck)
        {
            var overhead = new Dictionary<string, int>();

            foreach (var kvp in resourcesToCheck)
            {
                var freeSpace = GetCapacity(kvp.Key) - Resources.GetResource(kvp.Key);
                if (freeSpace >= kvp.Value) continue;

                overhead.Add(kvp.Key, kvp.Value - freeSpace);
            }
            return overhead;
        }

        public IEnumerable<string> GetOrderedAvailableResources()
        {
            if (_resourceLimits == null) return new List<string>();

            // Keys are ordered by Comparers.PlayerResources, the same comparer PlayerResources
            // uses by default, and copied into a new list.
            var orderedKeys = _resourceLimits.Keys.OrderBy(k => k, Comparers.PlayerResources);
            return orderedKeys.ToList();
        }

        /// <summary>
        /// Base initialization runs first. Most values are applied from gameData before their
        /// change handler is attached. The name is stored straight into the field, so no
        /// NameChanged fires for it here. realSpent is not pushed at all, because RealSpent reads
        /// the data on demand.
        /// </summary>
        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
            Logic.Data.self.realSpentChanged += OnRealSpentChanged;
			_name = gameData.self.player.name;
			Logic.Data.self.player.nameChanged += SetName;
            SetExp(gameData.self.player.exp);
            gameData.self.player.expChanged += SetExp;
            SetFreeExpertisePoints(gameData.self.freeExpertisePoints);
            gameData.self.freeExpertisePointsChanged += SetFreeExpertisePoints;
            SetBattleRating(gameData.self.player.rating);
            gameData.self.player.ratingChanged += SetBattleRating;

            Logic.Data.self.levels.ItemChanged += OnMapItemLevelChanged;

            SetResourceLimits(gameData.self.resourceLimits);
            gameData.self.resourceLimitsChanged += SetResourceLimits;
            // Each stored resource goes through SetResource, so ResourceChanged fires once per
            // entry during initialization.
            foreach (KeyValuePair<string, int> kvp in (Dictionary<string, int>)gameData.self.player.resources)
            {
                SetResource(kvp.Key, kvp.Value);
            }

            gameData.self.player.resources.ItemChanged += SetResource;
            // This method runs again from OnSelfChanged, so removing before adding keeps a single
            // OnSelfChanged subscription.
            gameData.selfChanged -= OnSelfChanged;
            gameData.selfChanged += OnSelfChanged;

            gameData.self.heroBoostConsumablesChanged += HeroBoostConsumableChanged;
            // Called with null to attach the item handler to whatever consumables dictionary
            // already exists; the argument is ignored.
            HeroBoostConsumableChanged(null);
            // Reports dock contents that are already present, so ClanWarRewardGot listeners see
            // them without waiting for a change.
            OnDockResourcesChanged(gameData.self.dockResources);
            gameData.self.dockResourcesChanged += OnDockResourcesChanged;
        }

        /// <summary>
        /// Runs when a switch home replaces the player's state: takes its values (resources, limits,
        /// experience, levels, dock, consumables) and attaches their handlers to it, as at the start.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            OnDataInited(Logic.Data);
        }

        private void HeroBoostConsumableChanged(DispatchingDictionary<string, int, int?> consumables)
        {
            // Ignores its argument and attaches to the dictionary that Logic.Data.self holds now,
            // checking each link of the chain for null.
            if (Logic.Data != null && Logic.Data.self != null && Logic.Data.self.heroBoostConsumables != null)
                Logic.Data.self.heroBoostConsumables.ItemChangedWithValues += HeroBoostConsumableItemChanged;
        }

        public PlayerResources GetResourcesCost(PlayerResources res)
        {
            // A null cost throws ArgumentException before any query runs.
            if (res == null)
                throw new ArgumentException("res == null");

            // Prices the resource amounts under the "default" key and wraps the resulting
            // dictionary in a new PlayerResources.
            return PlayerResources.Create(Logic.Queries.GetResourcesCost(res.GetData(), "default"));
        }

        public int GetResource(string resourceName)
        {
            return Resources.GetResource(resourceName);
        }

        private void SetResource(string resourceName, int? value)
        {
            // A null value removes the entry, and listeners then receive 0.
            Resources.SetResource(resourceName, value);
            if (ResourceChanged != null) ResourceChanged(resourceName, value ?? 0);
        }

        private void HeroBoostConsumableItemChanged(string defId, int? oldValue, int? newValue)
        {
            // Fires only for consumables whose def type is "skillUpgrade", and only when at least
            // one of the two values exists. It passes the change with a missing value taken as 0,
            // so a count going from 3 to none passes -3.
            if (SkillUpgradeConsumableChanged != null && (newValue.HasValue || oldValue.HasValue) &&
                Logic.Defs.heroBoostConsumables[defId].type == "skillUpgrade")
                SkillUpgradeConsumableChanged((newValue ?? 0) - (oldValue ?? 0), defId);
        }
        #endregion


        #region Exp & Level

        private void SetName(string name)
        {
            Name = name;
        }
        private void SetExp(int? exp)
        {
            // Null updates are ignored, which keeps the last known values.
            if (exp == null) return;

            // Level is set before Experience, so LevelChanged handlers run while Experience still
            // holds the previous value.
            Level = GetLevelFromExp((int)exp);
            Experience = (int) exp;
        }
        private void SetFreeExpertisePoints(int? points)
        {
            if (points == null) return;

            // Cards are derived from the raw points by Logic.Queries and updated first, so
            // ExpertiseCardsChanged fires before FreeExpertisePointsChanged.
            ExpertiseCards = GetExpertiseCardsFromPoints((int)points);
            FreeExpertisePoints = (int) points;
        }
               
        public int GetExpertiseCardsFromPoints(int points)
        {
            return Logic.Queries.GetExpertiseCards(points);
        }

        public int GetLevelFromExp(int exp)
        {
            return Logic.Queries.GetLevel(exp);
        }

        #endregion

        private void SetBattleRating(int? rating)
        {
            // A null rating counts as 0, which raises RatingChanged if the rating was nonzero.
            BattleRating = rating ?? 0;
        }

		/// <summary>
		/// Returns -1 when the levels table holds no entry for the def id.
		/// </summary>
		public int GetMapItemLevel(string defId)
		{
			if (Logic.Data.self.levels.ContainsKey(defId))
			{
				return Logic.Data.self.levels[defId];
			}

			return -1;
		}

		public int MercenaryCenterLevel
		{
			get { return GetMapItemLevel("mercenaryCenter"); }
		}

		/// <summary>
		/// Only a change to "headquarters" is forwarded. HeadquarterLevelChanged carries no value,
		/// so listeners read the level through GetMapItemLevel.
		/// </summary>
		private void OnMapItemLevelChanged(string defId, int? level)
		{
			if (defId == "headquarters" && HeadquarterLevelChanged != null)
			{
				HeadquarterLevelChanged();
			}
		}

        #region Dock 

        public void CollectClanWarReward()
        {
            // Sends the collect command with a null argument and returns nothing. Listeners learn
            // of dock contents through ClanWarRewardGot whenever dockResourcesChanged delivers a
            // non-null dictionary.
            Logic.Commands.CollectDockResources(null);
        }

        private void OnDockResourcesChanged(Dictionary<string, int> resources) 
        {
            // A null dictionary is not forwarded.
            if (resources != null && ClanWarRewardGot != null)
            {
                ClanWarRewardGot(resources);
            }
        }
        #endregion
    }
}
