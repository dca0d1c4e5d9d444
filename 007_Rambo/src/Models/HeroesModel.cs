/*
 * Keeps client-side HeroModel wrappers for three groups of heroes: the player's own heroes, the
 * heroes of the map owner being viewed, and the heroes clan members placed on the clan carrier.
 * Own heroes are rebuilt from gameData.self when data is initialised and whenever self is
 * replaced, and are kept in step per item through ItemChanged. Owner heroes are rebuilt on
 * ownerChanged, and with no owner they are the own dictionary itself; clan heroes are built by
 * InitClan when the clan changes. CurrentLocationHeroes picks one of the three groups, while the
 * action, lock and "new" queries read the own group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Elravan.SharedLogic;
using Rambo.ServcieContainer;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.gameData;
using lanvetor.rambo.modules.npcChains;

namespace Rambo.Models
{
    public class HeroesModel : ModelBase
    {
        /// <summary>
        /// Raised by the listeners that UpdateListeners attaches when an own hero's mapId changes,
        /// passing the wrapper rather than the raw data.
        /// </summary>
        public event Action<HeroModel> HeroMapIdChanged;
        /// <summary>
        /// Raised after an own hero is added, replaced or removed, after self is replaced, and when
        /// a hero's not-applied slot or rare skill changes.
        /// </summary>
        public event Action OnHeroesChanged;

        /// <summary>
        /// Own heroes, keyed by the key of self.heroes; null before OnDataInited and after dispose.
        /// </summary>
        public virtual Dictionary<int, HeroModel> Heroes { get; private set; }

        /// <summary>
        /// May be the very same instance as Heroes when there is no owner data, so code that
        /// disposes its values must check for that, as OnOwnerChanged does.
        /// </summary>
        public virtual Dictionary<int, HeroModel> OwnerHeroes { get; private set; }

        /// <summary>
        /// Keyed by the owner's user id, parsed from the string keys of the clan data; null until
        /// clan heroes arrive.
        /// </summary>
        public virtual Dictionary<int, HeroModel> ClanHeroes { get; private set; }
		/// <summary>
		/// Held so that DisposeClanData can detach the handlers attached to this clan's data.
		/// </summary>
		private lanvetor.rambo.clanData.ClanDataBase _clanData;

        /// <summary>
        /// Carrier state takes priority and returns ClanHeroes, even when that is null; otherwise,
        /// on a map owned by another user id the owner set is returned, else the own set.
        /// </summary>
        public Dictionary<int, HeroModel> CurrentLocationHeroes
        {
            get
            {
                if (GameStateTools.IsCarrier(GameStateManager.GameState))
                {
                    return ClanHeroes;
                }

                if (Logic.Data.map.owner != Logic.Data.self.userId)
                {
                    return OwnerHeroes;
                }

                return Heroes;
            }
        }

        public HeroDisablers HeroDisablers { get; private set; }

        /// <summary>
        /// The ClanChanged subscription added here is removed in OnDispose; the HeroDisablers
        /// instance is created and shared once per container set.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Logic.ClanChanged += InitClan;

            HeroDisablers = new HeroDisablers();
            ShareContainer(HeroDisablers);
        }
        
        protected override void OnDispose()
        {
            Logic.ClanChanged -= InitClan;

            // Logic.Data is null if data was never initialised, and this guard avoids
            // dereferencing it.
            if (Logic.Data != null)
            {
                Logic.Data.ownerChanged -= OnOwnerChanged;
                Logic.Data.selfChanged -= OnSelfChanged;
                Logic.Data.self.heroes.ItemChanged -= OnHeroChanged;
            }

            HeroMapIdChanged = null;

            if (Heroes != null)
            {
                foreach (HeroModel hero in Heroes.Values)
                {
                    hero.Dispose();
                }

                Heroes.Clear();
                Heroes = null;
            }

            // When OwnerHeroes shares its instance with Heroes, Heroes.Clear above has already
            // emptied it, so this loop disposes nothing a second time.
            if (OwnerHeroes != null)
            {
                foreach (HeroModel hero in OwnerHeroes.Values)
                {
                    hero.Dispose();
                }

                OwnerHeroes.Clear();
                OwnerHeroes = null;
            }

            DisposeClanHeroes();
            DisposeClanData();

            base.OnDispose();
        }

        /// <summary>
        /// Only detaches the handlers; the _clanData reference itself stays set.
        /// </summary>
        private void DisposeClanData()
        {
            if (_clanData != null)
            {
                _clanData.heroesChanged -= OnClanHeroesChanged;
                if (_clanData.heroes != null)
                {
                    _clanData.heroes.ItemChanged -= OnClanHeroChanged;
                }
            }
        }

        private void DisposeClanHeroes()
        {
            if (ClanHeroes != null)
            {
                foreach (HeroModel hero in ClanHeroes.Values)
                {
                    hero.Dispose();
                }

                ClanHeroes.Clear();
                ClanHeroes = null;
            }
        }

        /// <summary>
        /// Looks up the id in whichever set CurrentLocationHeroes selects, so the same id can yield
        /// a clan, owner or own hero depending on state; a null id, a null set or a missing key all
        /// give null.
        /// </summary>
        public HeroModel GetHero(int? heroId)
        {
            if (heroId != null)
            {
                if (CurrentLocationHeroes != null &&
                    CurrentLocationHeroes.ContainsKey((int)heroId))
                {
                    return CurrentLocationHeroes[(int)heroId];
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetHero, this always reads the own set, whatever the location. It assumes
        /// OnDataInited has run, because Heroes is dereferenced without a null check.
        /// </summary>
        public HeroModel GetOwnHero(int? heroId)
        {
            if (heroId != null)
            {
                if (Heroes.ContainsKey((int)heroId))
                {
                    return Heroes[(int)heroId];
                }
            }

            return null;
        }

        public bool IsInNpcChain(int? heroId)
        {
            var heroModel = GetOwnHero(heroId);
            if (heroModel == null)
            {
                return false;
            }
            
            // A hero counts as in a chain when its data carries any non-empty npcChainId; unknown
            // ids give false.
            return !string.IsNullOrEmpty(heroModel.Data.npcChainId);
        }

        public bool IsLockedByNpcChain(int? heroId)
        {
            var heroModel = GetOwnHero(heroId);
            if (heroModel == null)
            {
                return false;
            }

            // The chain query takes string ids, so the int id is converted, for example 42 becomes
            // "42".
            return IsLockedByNpcChain(heroModel.Id.ToString());
        }

        private bool IsLockedByNpcChain(string heroId)
        {
            return Logic.Queries.NpcChain.IsHeroLocked(heroId);
        }

        public bool IsLockedByClanWar(int? heroId)
        {
            HeroModel hero = GetOwnHero(heroId);

            if (hero == null)
            {
                return false;
            }

            // Locked only when the hero sits on the carrier and the player's map restriction does
            // not allow removing carrier heroes.
            return IsOnCarrier(hero) && !DataCenter.ClanManager.GetSelfMapRestriction().CanRemoveCarrierHeroes(true);
        }

        public bool IsOnCarrier(HeroModel heroModel)
        {
            var playerId = DataCenter.PlayerModel.PlayerId;
            var mapItemId = heroModel.Data.mapItemId;
            // A hero is on the carrier when the clan's heroes hold an entry keyed by this player's
            // id whose mapItemId equals this hero's; with no clan or no clan heroes the result is
            // false.
            return Logic.Clan != null && Logic.Clan.heroes != null && Logic.Clan.heroes.Any(h => h.Key == playerId && h.Value.mapItemId == mapItemId);
        }
        
        public bool CheckRareHero(string defId, bool checkExistance)
        {
            return Logic.Queries.Heroes.CheckRareHero(defId, checkExistance);
        }

        public HeroActionData GetHeroAction(int? heroId)
        {
            // Free is the default, and it is returned unchanged for null or unknown ids.
            HeroActionData result = new HeroActionData();
            result.Type = HeroActionType.Free;

            if (heroId == null)
            {
                return result;
            }

            if (!Heroes.ContainsKey((int)heroId))
            {
                return result;
            }

            HeroModel heroModel = Heroes[(int)heroId];

            // An unfinished npc chain takes priority over map placement, which takes priority over
            // squad membership. For example, a hero with chainDefId set but eventCompleted true
            // falls through to the map checks.
            var npcChainStatus = Logic.Queries.NpcChain.GetHeroStatus(heroId.Value);
            if (!string.IsNullOrEmpty(npcChainStatus.chainDefId) && !npcChainStatus.eventCompleted)
            {
                result.Type = HeroActionType.NpcChain;
                result.NpcChainSlotId = npcChainStatus.chainDefId;
                result.SquadId = npcChainStatus.squadId;
            }
            else if (heroModel.Data.mapItemId != null)
            {
                // A placed hero on the player's primary map counts as Base; elsewhere the carrier
                // check comes next, and any other map counts as Mine.
                if (heroModel.Data.mapId == Logic.Data.self.primaryMap)
                {
                    result.Type = HeroActionType.Base;
                }
                else if (IsOnCarrier(heroModel))
                {
                    result.Type = HeroActionType.Carrier;
                }
                else
                {
                    result.Type = HeroActionType.Mine;
                }

                result.MapItemId = heroModel.Data.mapItemId;
                result.MapId = heroModel.Data.mapId;
            }
            else
            {
                // find squad
                foreach (SquadModel squadModel in DataCenter.SquadsModel)
                {
                    // The first squad whose heroId matches wins; if no squad matches, the result
                    // stays Free.
                    if (squadModel.heroId == null || squadModel.heroId != heroId)
                    {
                        continue;
                    }

                    result.Type = HeroActionType.Squad;
                    result.SquadId = squadModel.Id;
                    break;
                }
            }
            
            return result;
        }

        public lanvetor.rambo.client.queries.ReturnType_calculateHeroStats CalculateHeroStats(string defId, int level, int fusion, int expertiseLevel)
        {
            return Logic.Queries.CalculateHeroStats(defId, level, fusion, expertiseLevel);
        }

        /// <summary>
        /// Each lambda captures heroModel, so the events report the wrapper that was built together
        /// with this data object.
        /// </summary>
        private void UpdateListeners(HeroModel heroModel, Hero heroData)
        {
            heroData.mapIdChanged += (_) =>
            {
                if (HeroMapIdChanged != null)
                {
                    HeroMapIdChanged(heroModel);
                }
            };

            heroData.notAppliedSlotSkillChanged += (_) =>
            {
                if (OnHeroesChanged != null)
                {
                    OnHeroesChanged();
                }
            };

            heroData.notAppliedRareSkillChanged += (_) =>
            {
                if (OnHeroesChanged != null)
                {
                    OnHeroesChanged();
                }
            };
        }

        /// <summary>
        /// Handles per-item changes in self.heroes. Any existing wrapper is disposed and removed
        /// first, then a fresh one is built when the data is non-null, so null data means deletion
        /// and non-null data means add or replace. OnHeroesChanged fires in every case, even for an
        /// unknown id with null data.
        /// </summary>
        protected void OnHeroChanged(int heroId, Hero heroData)
        {
            HeroModel hero;
            if (Heroes.TryGetValue(heroId, out hero))
            {
                hero.Dispose();
                Heroes.Remove(heroId);
            }

            if (heroData != null)
            {
                // The positional true is the own flag and heroId is the collection id, matching
                // the named arguments used in OnDataInited.
                HeroModel heroModel = new HeroModel(heroData, Logic, DataCenter, Dispatcher, true, heroId);
                Heroes[heroId] = heroModel;
                UpdateListeners(heroModel, heroData);
            }

            if (OnHeroesChanged != null)
            {
                OnHeroesChanged();
            }
        }

        /// <summary>
        /// Runs for the first data and again from OnSelfChanged; removing each handler before
        /// adding it keeps a single ownerChanged and selfChanged subscription across repeated
        /// calls.
        /// </summary>
        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);

            
            gameData.ownerChanged -= OnOwnerChanged;
            gameData.ownerChanged += OnOwnerChanged;

            gameData.self.heroes.ItemChanged += OnHeroChanged;
            // The player's data comes anew (self) with each switch back to his own map: his heroes
            // are taken again from it.
            gameData.selfChanged -= OnSelfChanged;
            gameData.selfChanged += OnSelfChanged;

            // The dictionary is replaced outright, so the previous wrappers must already be
            // disposed by the caller, as OnSelfChanged does.
            Heroes = new Dictionary<int, HeroModel>();

            foreach (KeyValuePair<int, Hero> kvp in gameData.self.heroes)
            {
                int heroId = kvp.Key;
                Hero heroData = kvp.Value;
                HeroModel heroModel = new HeroModel(heroData, Logic, DataCenter, Dispatcher, own: true, collectionId: heroId);
                Heroes[heroId] = heroModel;
                UpdateListeners(heroModel, heroData);
            }

            // Passing null makes OwnerHeroes point at the newly built Heroes until ownerChanged
            // supplies owner data.
            OnOwnerChanged(null);
        }

        /// <summary>
        /// Disposes the old own wrappers before OnDataInited replaces the dictionary, then tells
        /// listeners the set changed.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            foreach (HeroModel hero in Heroes.Values)
            {
                hero.Dispose();
            }

            OnDataInited(Logic.Data);
            OnHeroesChanged?.Invoke();
        }

        /// <summary>
        /// Always tears down the previous clan's wrappers and handlers first. Heroes already
        /// present are built at once; otherwise only the player's own clan waits for heroesChanged.
        /// </summary>
        public void InitClan(lanvetor.rambo.clanData.ClanDataBase clanData)
        {
            DisposeClanHeroes();
            DisposeClanData();

            if (clanData != null)
            {
                _clanData = clanData;

                if (_clanData.heroes != null)
                {
                    OnClanHeroesChanged(clanData.heroes);
                }
                else if (IsOwnClan())
                {
                    _clanData.heroesChanged += OnClanHeroesChanged;
                }
            }
        }

        private bool IsOwnClan()
        {
            // Compares the id of the stored clan data with the id of the player's current clan.
            return Logic.Clan != null && _clanData != null && _clanData.id == Logic.Clan.id;
        }

        public bool IsOwnClanHero(int heroPlaceId)
        {
            if (!IsOwnClan())
            {
                return false;
            }

            // Clan heroes are keyed by owner user id, so the player's own entry is found by
            // parsing self.userId, for example "1057" becomes 1057; int.Parse throws on a
            // non-numeric id. The result is true only when that hero's mapItemId equals
            // heroPlaceId.
            int userId = int.Parse(Logic.Data.self.userId);
            return ClanHeroes != null && ClanHeroes.ContainsKey(userId) && ClanHeroes[userId].Data.mapItemId == heroPlaceId;
        }

        private void OnClanHeroesChanged(Dictionary<string, Hero> heroes)
        {
            if (heroes != null)
            {
                // Every wrapper is built with own set to false, keyed by the parsed owner id.
                ClanHeroes = heroes.ToDictionary(
                    kvp => int.Parse(kvp.Key),
                    kvp => new HeroModel(kvp.Value, Logic, DataCenter, Dispatcher, own: false, collectionId: int.Parse(kvp.Key)));

                // Per-item tracking is attached only for the player's own clan.
                if (IsOwnClan())
                {
                    _clanData.heroes.ItemChanged += OnClanHeroChanged;
                }
            }
        }

        private void OnClanHeroChanged(string ownerId, Hero hero)
        {
            int clanHeroId = int.Parse(ownerId);
            // A null hero means removal; an owner with no entry is only logged.
            if (hero == null)
            {
                if (ClanHeroes.ContainsKey(clanHeroId))
                {
                    ClanHeroes.Remove(clanHeroId);
                }
                else
                {
                    Tracer.LogWarning("Trying delete hero of unexisting owner: " + ownerId, TagType.Client);
                }

                return;
            }

            if (ClanHeroes == null)
            {
                ClanHeroes = new Dictionary<int, HeroModel>();
            }

            HeroModel heroModel;
            // Both branches build a fresh wrapper, marked own when the hero's heroId is also among
            // the player's heroes; an existing entry is overwritten.
            if (!ClanHeroes.ContainsKey(clanHeroId))
            {
                heroModel = new HeroModel(hero, Logic,DataCenter, Dispatcher, Logic.Data.self.heroes.ContainsKey(hero.heroId), clanHeroId);
                ClanHeroes.Add(clanHeroId, heroModel);
            }
            else
            {
                heroModel = new HeroModel(hero, Logic, DataCenter, Dispatcher, Logic.Data.self.heroes.ContainsKey(hero.heroId), clanHeroId);
                ClanHeroes[clanHeroId] = heroModel;
            }
        }

        /// <summary>
        /// Disposes the previous owner wrappers only when they are separate from Heroes, so own
        /// heroes survive. A null owner makes OwnerHeroes the Heroes instance; otherwise new
        /// non-own wrappers are keyed as in the owner data.
        /// </summary>
        private void OnOwnerChanged(OwnerData owner)
        {
            if (OwnerHeroes != null && OwnerHeroes != Heroes)
            {
                foreach (HeroModel hero in OwnerHeroes.Values)
                {
                    hero.Dispose();
                }
            }

            OwnerHeroes = (owner != null) ?
                owner.heroes.ToDictionary(
                    kvp => kvp.Key,
                    kvp => new HeroModel(kvp.Value, Logic, DataCenter, Dispatcher, false, kvp.Key))
                : Heroes;
        }

        /// <summary>
        /// Only own heroes can be new; unknown ids give false.
        /// </summary>
        public bool IsNewHero(int heroId)
        {
            HeroModel heroModel = GetOwnHero(heroId);
            if (heroModel == null)
            {
                return false;
            }

            return heroModel.IsNew();
        }

        public void MarkHeroesAsViewed()
        {
            foreach (var hero in Heroes.Values)
            {
                hero.View();
            }
        }

        /// <summary>
        /// Counts own heroes flagged as new and, when showChests is set, adds the number of chests.
        /// For example, 2 new heroes and 3 chests give 5; null chests add nothing.
        /// </summary>
        public int GetNewCount(bool showChests = true)
        {
            int result = Heroes.Values.Count(hero => hero.IsNew());

            if (showChests)
            {
                if (Logic.Data.self.chests != null)
                    result += Logic.Data.self.chests.Count;
            }

            return result;
        }
    }

}
