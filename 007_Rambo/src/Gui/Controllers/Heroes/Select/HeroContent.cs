/*
 * Supplies and orders the entries of the hero selection carousel. HeroDataComparer places HeroData
 * entries ahead of every other entry and orders heroes through a chain of single-criterion
 * comparers; HeroContent itself sorts with HeroSelectEntryComparer, optionally led by a comparer
 * from the action settings. On Init, HeroContent builds entries from hero defs, own heroes and
 * chests as the settings ask, applies the settings filter and then the label filter, sorts them,
 * and appends a banner and an add-hero entry at the end. Pooled items forward their hero, def and
 * disabled events as Select, SelectDef and SelectDisabled, while hero lock, label and filter
 * changes trigger a refresh until Clear detaches them.
 */
using lanvetor.rambo.defData;
using Elravan.SharedLogic;
using System;
using System.Linq;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;
using Rambo.Models;
using UnityEngine;
using Rambo.Gui.Data.Heroes;
using UnityEngine.UI;
using Rambo.Services.ModelServices;
using System.Collections.Generic;
using Rambo.Utils;
using Rambo.Utils.UIPool;
using evtedor;
using Elravan.Locale;
using Rambo.Locales;
using lanvetor;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    public class HeroDataComparer : IComparer<ScreenHeroSelectData>
    {
        private readonly HeroDataMetaComparer _defaultHeroComparer;

        public HeroDataComparer()
        {
            _defaultHeroComparer = new HeroDataMetaComparer();
        }

        /// <summary>
        /// Any HeroData sorts before any other entry; two HeroData go to the meta comparer, and two
        /// non-hero entries compare equal.
        /// </summary>
        public int Compare(ScreenHeroSelectData a, ScreenHeroSelectData b)
        {
            var ha = a as HeroData;
            var hb = b as HeroData;

            if (ha != null)
            {
                if (hb != null) return _defaultHeroComparer.Compare(ha, hb);

                return -1;
            }

            if (hb != null) return 1;

            return 0;
        }


        private class HeroDataMetaComparer : MetaComparer<HeroData>
        {
            public HeroDataMetaComparer()
            {
                // Criteria are registered in this order: disabled, rent unlock time, new, free,
                // squad, base or mine, locked, fusion counter.
                AddChildComparer(new DisabledComparer());
                AddChildComparer(new RentUnlockTimeComparer());
                AddChildComparer(new NewHeroComparer());
                // Passed true, so free heroes sort after busy ones.
                AddChildComparer(new InactiveComparer(true));
                AddChildComparer(new SquadComparer());
                AddChildComparer(new BasesMinesComparer());
                AddChildComparer(new LockedComparer());
                AddChildComparer(new FusionCounterComparer());
            }
        }


        private class RentUnlockTimeComparer : IComparer<HeroData>
        {
            public int Compare(HeroData a, HeroData b)
            {
                // Entries without a hero sort first.
                if (a.Hero == null && b.Hero != null) return -1;
                if (a.Hero != null && b.Hero == null) return 1;
                if (a.Hero == null && b.Hero == null) return 0;

                var hasValueA = a.Hero.RentData.RemainingUnlockTime.HasValue;
                var hasValueB = b.Hero.RentData.RemainingUnlockTime.HasValue;
                // Heroes with no remaining unlock time come before those that have one.
                if (!hasValueA || !hasValueB) {
                    if (hasValueA == hasValueB) return 0;
                    return hasValueA ? 1 : -1;
                }

                // Among heroes that both have a time, the shorter one sorts first: 30 against 90
                // returns -1.
                var timeA = a.Hero.RentData.RemainingUnlockTime.Value;
                var timeB = b.Hero.RentData.RemainingUnlockTime.Value;
                // Equal times return 0, so two heroes with the same remaining time compare equal.
                return timeA < timeB ? -1 : (timeA > timeB ? 1 : 0);
            }
        }

        private class NewHeroComparer : IComparer<HeroData>
        {
            public int Compare(HeroData a, HeroData b)
            {
                // New own heroes sort first; an entry without an own hero counts as not new.
                var isANew = a.OwnHero != null && a.OwnHero.IsNew();
                var isBNew = b.OwnHero != null && b.OwnHero.IsNew();

                if (isANew != isBNew)
                {
                    if (isANew) return -1;

                    return 1;
                }

                return 0;
            }
        }

        private class FusionCounterComparer : IComparer<HeroData>
        {
            private bool _reversive;

            public FusionCounterComparer(bool reversive = false)
            {
                _reversive = reversive;
            }

            public int Compare(HeroData a, HeroData b)
            {
                if (a.Hero == null && b.Hero != null) return -1;
                if (a.Hero != null && b.Hero == null) return 1;
                if (a.Hero == null && b.Hero == null) return 0;

                int counterA = a.Hero.Data.fusionCounter;
                int counterB = b.Hero.Data.fusionCounter;

                // By default the higher fusion counter sorts first, so 5 against 2 returns -1;
                // reversive flips the sign.
                if (counterA != counterB)
                {
                    if (counterA > counterB) return _reversive ? 1 : -1;
                    return _reversive ? -1 : 1;
                }
                return 0;
            }
        }

        private class LockedComparer : IComparer<HeroData>
        {
            private bool _reversive;

            public LockedComparer(bool reversive = false)
            {
                _reversive = reversive;
            }

            public int Compare(HeroData a, HeroData b)
            {
                if (a.Hero == null && b.Hero != null) return -1;
                if (a.Hero != null && b.Hero == null) return 1;
                if (a.Hero == null && b.Hero == null) return 0;

                // A missing locked value counts as unlocked; locked heroes sort first unless
                // reversive.
                bool lockedA = a.Hero.Data.locked.HasValue ? (bool)a.Hero.Data.locked : false;
                bool lockedB = b.Hero.Data.locked.HasValue ? (bool)b.Hero.Data.locked : false;

                if (lockedA != lockedB)
                {
                    if (lockedA) return _reversive ? 1 : -1;
                    return _reversive ? -1 : 1;
                }
                return 0;
            }
        }

        private class DisabledComparer : IComparer<HeroData>
        {
            public DisabledComparer()
            {

            }

            public int Compare(HeroData a, HeroData b)
            {
                var aDis = a.DisableReason != null;
                var bDis = b.DisableReason != null;
                // bool.CompareTo orders false before true, so entries without a disable reason
                // sort ahead of disabled ones.
                return aDis.CompareTo(bDis);
            }
        }

        private class InactiveComparer : IComparer<HeroData>
        {
            private bool _reversive;

            public InactiveComparer(bool reversive = false)
            {
                _reversive = reversive;
            }

            public int Compare(HeroData a, HeroData b)
            {
                var actionA = a.Action;
                var actionB = b.Action;
                // Entries without an action sort first; the squad and base comparers below use the
                // same rule.
                if (actionA == null && actionB != null) return -1;
                if (actionA != null && actionB == null) return 1;
                if (actionA == null && actionB == null) return 0;

                var isFreeA = actionA.Type == HeroActionType.Free;
                var isFreeB = actionB.Type == HeroActionType.Free;

                if (isFreeA != isFreeB)
                {
                    // With reversive false a free hero sorts first; the meta comparer passes true,
                    // which sends free heroes after busy ones.
                    if (isFreeA) return _reversive ? 1 : -1;
                    if (isFreeB) return _reversive ? -1 : 1;
                }
                return 0;
            }
        }

        private class SquadComparer : IComparer<HeroData>
        {
            private bool _reversive;
            public SquadComparer(bool reversive = false)
            {
                _reversive = reversive;
            }

            public int Compare(HeroData a, HeroData b)
            {
                var actionA = a.Action;
                var actionB = b.Action;
                if (actionA == null && actionB != null) return -1;
                if (actionA != null && actionB == null) return 1;
                if (actionA == null && actionB == null) return 0;

                var isSquadA = actionA.Type == HeroActionType.Squad;
                var isSquadB = actionB.Type == HeroActionType.Squad;

                // Two squad heroes are ordered by ascending squad id; otherwise a squad hero sorts
                // before a non-squad hero unless reversive.
                if (isSquadA && isSquadB) return ((int)actionA.SquadId).CompareTo((int)actionB.SquadId);
                if (isSquadA) return _reversive ? 1 : -1;
                if (isSquadB) return _reversive ? -1 : 1;

                return 0;
            }
        }

        private class BasesMinesComparer : IComparer<HeroData>
        {
            private bool _reversive;
            public BasesMinesComparer(bool reversive = false)
            {
                _reversive = reversive;
            }

            public int Compare(HeroData a, HeroData b)
            {
                var actionA = a.Action;
                var actionB = b.Action;
                if (actionA == null && actionB != null) return -1;
                if (actionA != null && actionB == null) return 1;
                if (actionA == null && actionB == null) return 0;

                // Heroes on a base or a mine sort before all others unless reversive.
                var isBaseMineA = actionA.Type == HeroActionType.Base || actionA.Type == HeroActionType.Mine;
                var isBaseMineB = actionB.Type == HeroActionType.Base || actionB.Type == HeroActionType.Mine;

                if (isBaseMineA != isBaseMineB)
                {
                    if (isBaseMineA) return _reversive ? 1 : -1;
                    return _reversive ? -1 : 1;
                }
                return 0;
            }
        }
    }

    class HeroContent : ScreenHeroSelectContent<ScreenHeroSelectData>
    {
        [SerializeField] protected GameObject _chestItemPrefab;
        [SerializeField] private HeroSelectFilterSelectView _filterView;

        public event Action<int> Select;
        public event Action<string> SelectDef;
        public event Action<HeroSelectItem, HeroModel> SelectDisabled;

        /// <summary>
        /// Created afresh in Init before the entries are built, because CreateHeroEntries sorts
        /// with it and may add a settings comparer to it.
        /// </summary>
        private HeroSelectEntryComparer _comparer;
        private bool _showInfoButton;
        private bool _showFilterButton;
        private Pool _pool;

        public override ICarouselItem<ScreenHeroSelectData> Create(RectTransform parent)
        {
            // Items come from the pool set up in Init; Usubscribe runs before this content
            // attaches its handlers.
            var item = _pool.SpawnInParent<HeroSelectItem>(parent, false);
            item.SetEnvironment(_logic, _guiManager, _dataCenter, _targetHeroActionData, OnOpenChestComplete, _heroDisabler, HeroFilter);
            item.Usubscribe();

            item.OnAddHero += ConfirmReturningHome;
            item.OnHero += OnHero;
            item.OnHeroDef += OnHeroDef;
            // OnDisabled is attached only if SelectDisabled already has a subscriber when the item
            // is created, so subscribing later does not reach items made earlier.
            if (SelectDisabled != null)
            {
                item.OnDisabled += OnDisabled;
            } 

            return item;
        }

        public override void Clear()
        {
            // After the base clears, hides the filter view and detaches hero and filter listeners.
            base.Clear();
            if (_filterView != null)
            {
                _filterView.SetActive(false);
            }
            RemoveListeners();
        }

        #region Public functionality

        public int GetFirstHeroId()
        {
            // Returns the id of the first HeroData in current entry order; when there is none,
            // such as a chests-only list, it logs an error and returns -1.
            foreach (var entry in _entries)
            {
                var hero = entry as HeroData;
                if (hero != null)
                {
                    return hero.HeroId;
                }
            }

            Debug.LogError("No killers in selection list!");
            return -1;
        }

        /// <summary>
        /// Read by CreateHeroEntries during Init, so it only takes effect when set before Init.
        /// </summary>
        public void SetShowInfoButton(bool showInfoButton)
        {
            _showInfoButton = showInfoButton;
        }

        /// <summary>
        /// Read in Init and CreateHeroEntries, so it must be set before Init to show the filter or
        /// apply the label filter.
        /// </summary>
        public void SetShowFilter(bool showFilter)
        {
            _showFilterButton = showFilter;
        }

        #endregion

        #region ICarouselContentProvider implementation

        public override void Init()
        {
            if (_filterView != null)
            {
                // Removing before adding keeps a repeated Init from subscribing OnRefresh twice.
                _filterView.ViewModel.SelectedFilterChanged -= OnRefresh;
                _filterView.ViewModel.SelectedFilterChanged += OnRefresh;
                _filterView.SetActive(_showFilterButton);
            }

            // The pool is needed by Create, and the comparer must exist before CreateHeroEntries
            // sorts.
            _pool = _itemPrefab.GetPool();
            _comparer = new HeroSelectEntryComparer();

            _entries.AddRange(CreateHeroEntries(_targetHeroActionData));
            // Uses the settings title when given; otherwise the default label is formatted with
            // the number of heroes in the heroes model.
            SetTitle(!string.IsNullOrEmpty(_targetHeroActionData.HeroSelectTitle) ? _targetHeroActionData.HeroSelectTitle.Localize() : "heroes_label_text".Localize(_dataCenter.HeroesModel.Heroes.Count));
            // The no-rare-defs text appears only when hero defs are listed, and in that case the
            // third argument to SetSelectText is false.
            var desc = _targetHeroActionData.ShowHeroDefs ? (string) "no_rare_hero_defs".Localize() : string.Empty;
            SetSelectText(_targetHeroActionData.HeroSelectText ?? "heroes_select_text", desc, !_targetHeroActionData.ShowHeroDefs);
            AddListeners();
            base.Init();
        }

        #endregion

        protected override ScreenHeroSelectData GetScrollEntry(string defId)
        {
            // First throws InvalidOperationException when nothing matches; a hero matches through
            // its model's def id and a chest through its own DefId.
            return _entries.First(e =>
            {
                var hero = e as HeroData;
                var chest = e as ChestData;
                return
                    hero != null && _dataCenter.HeroesModel.GetHero(hero.HeroId).Data.defId == defId ||
                    chest != null && chest.DefId == defId;
            });
        }

        private void OnOpenChestComplete(string chestId)
        {
            // After a chest opens, the screen updates the element named after that chest's def,
            // and the list is refreshed.
            _guiManager.TryGet<ScreenHeroSelect>(sc => { 
                sc.UpdateElement(_logic.Defs.chests[chestId].name);
                OnRefresh();
            });
        }

        private List<ScreenHeroSelectData> CreateHeroEntries(HeroActionData settings)
        {
            var entries = new List<ScreenHeroSelectData>();
            if (settings.ShowHeroDefs)
            {
                // When hero defs are listed, the scroll rect's left offset and both horizontal
                // offsets of the empty-list text are set to zero, keeping their y values.
                var offset = _scrollRect.RectTransform().offsetMin;
                _scrollRect.RectTransform().offsetMin = new Vector2(0, offset.y);
                offset = _noItemsText.gameObject.RectTransform().offsetMin;
                _noItemsText.gameObject.RectTransform().offsetMin = new Vector2(0, offset.y);
                offset = _noItemsText.gameObject.RectTransform().offsetMax;
                _noItemsText.gameObject.RectTransform().offsetMax = new Vector2(0, offset.y);
                foreach (var def in _logic.Defs.heroes.Keys)
                {
                    // Def-only entries carry no hero model, own hero or action, just the def id.
                    entries.Add(new HeroData(null, null, null, _showInfoButton, def));
                }

            }
            if (settings.ShowHeroes && _logic.Data.self.heroes != null)
            {
                foreach (var heroId in _logic.Data.self.heroes.Keys)
                {
                    var heroModel = _dataCenter.HeroesModel.Heroes[heroId];
                    var ownHero = _dataCenter.HeroesModel.GetOwnHero(heroId);
                    var heroActionData = _dataCenter.HeroesModel.GetHeroAction(heroId);
                    var heroData = new HeroData(heroModel, ownHero, heroActionData, _showInfoButton, string.Empty);
                    // Own heroes take the disable reason from _heroDisabler, which
                    // DisabledComparer then uses to move them down.
                    heroData.DisableReason = _heroDisabler(heroData).DisableReason;
                    entries.Add(heroData);
                }
            }
            if (settings.ShowChests && _logic.Data.self.chests != null)
            {
                foreach (var pair in _logic.Data.self.chests)
                {
                    entries.Add(new ChestData(pair.Key, pair.Value));
                }
            }

            // The settings filter runs first; the label filter below runs only while the filter
            // button is shown and a label selection is active.
            if (settings.HeroFilter != null)
            {
                entries = entries.Where(settings.HeroFilter).ToList();
            }
            
            if (_showFilterButton && _filterView != null && _filterView.ViewModel.SelectionActive())
            {
                // Keeps AddHeroData and hero entries whose hero matches the selected labels; any
                // entry that is not HeroData is removed here.
                entries = entries.Where(HeroFilter).ToList();
            }

            if (settings.HeroComparer != null)
            {
                // A comparer from the settings goes first in the chain, ahead of the default
                // criteria.
                _comparer.AddChildAsFirst(settings.HeroComparer);
            }
            entries.Sort(_comparer);

            // Banner and add-hero entries are appended after the sort, so they stay at the end of
            // the list in that order.
            if (IsBannerRequired(settings.ShowBanner))
            {
                var imageId = _logic.Defs.commonVariables.heroRentBanner;
                entries.Add(new BannerData(imageId));
            }

            if (settings.ShowAddHero)
            {
                entries.Add(new AddHeroData());
            }
            return entries;
        }

        private bool HeroFilter(lanvetor.rambo.gameData.Hero hero)
        {
            // With no active selection every hero passes; otherwise the hero's label must be one
            // of the selected ones.
            return !_filterView.ViewModel.SelectionActive() || _filterView.ViewModel.IsSelected(hero.label);
        }


        private bool HeroFilter(HeroModel heroModel)
        {
            // A null model never passes.
            return heroModel != null && HeroFilter(heroModel.Data);
        }

        private bool HeroFilter(ScreenHeroSelectData data)
        {
            if (data is AddHeroData)
            {
                return true;
            }

            var heroData = data as HeroData;

            return heroData != null && HeroFilter(heroData.Hero);
        }

        private bool IsBannerRequired(bool? value)
        {
            // An explicit setting wins; otherwise the banner shows when the subscription is
            // available and none of the player's heroes comes from it.
            return value.HasValue
                ? value.Value
                : _dataCenter.SubscriptionModel.IsSubscriptionAvailable(evtedor.ReservedDefId.NarcosClubSubscription) &&
                  !_dataCenter.SubscriptionModel.HasAnyHero(evtedor.ReservedDefId.NarcosClubSubscription, new List<HeroModel>(_dataCenter.HeroesModel.Heroes.Values));
        }

        private void OnHero(int heroId, HeroActionData heroActionData)
        {
            // Clicks that arrive while the screen is closing are ignored, here and in the other
            // item handlers.
            if (IsClosing)
            {
                return;
            }

            // PlaceHero reports the chosen id through OnItemSelected, and its last callback closes
            // the selection screen.
            PlacingHeroController.PlaceHero(_logic, _dataCenter, _guiManager, heroId, heroActionData, _targetHeroActionData, OnItemSelected, () =>
            {
                _guiManager.TryGet<ScreenHeroSelect>(sc => sc.Close());
            });
        }

        private void OnHeroDef(string defId)
        {
            if (IsClosing)
            {
                return;
            }

            OnItemSelected(defId);
        }

        private void OnDisabled(HeroSelectItem item, HeroModel hero)
        {
            if (IsClosing)
            {
                return;
            }

            if (SelectDisabled != null)
                SelectDisabled(item, hero);
        }

        private void OnHeroLocked(bool? locked)
        {
            OnRefresh();
        }

        private void AddListeners()
        {
            // Without a heroes dictionary no per-hero listeners are added; RemoveListeners checks
            // the same condition before detaching.
            if (_logic.Data.self.heroes == null)
            {
                return;
            }

            foreach (var pair in _logic.Data.self.heroes)
            {
                // A lock change refreshes the list because LockedComparer ranks locked heroes
                // first.
                _logic.Data.self.heroes[pair.Key].lockedChanged += OnHeroLocked;
                _logic.Data.self.heroes[pair.Key].labelChanged += HeroLabelChanged;
            }
        }

        private void HeroLabelChanged(string obj)
        {
            // A label change can alter the list only while a label filter is active.
            if (_filterView.ViewModel.SelectionActive())
            {
                OnRefresh();
            }
        }

        private void RemoveListeners()
        {
            // Nothing is detached when there is no container.
            if (!HasContainer)
            {
                return;
            }

            if (_logic.Data.self.heroes != null)
            {
                foreach (var pair in _logic.Data.self.heroes)
                {
                    _logic.Data.self.heroes[pair.Key].lockedChanged -= OnHeroLocked;
                    _logic.Data.self.heroes[pair.Key].labelChanged -= HeroLabelChanged;
                }
            }

            if (_filterView != null && _filterView.ContainsViewModel)
            {
                _filterView.ViewModel.SelectedFilterChanged -= OnRefresh;
            }
        }

        void OnDestroy()
        {
            // Clearing on destroy detaches the hero and filter listeners, so their events no
            // longer reach this object.
            Clear();
        }

        #region Event calls

        private void OnItemSelected(int id)
        {
            // Select and SelectDef are raised only when they have a subscriber.
            if (Select != null)
            {
                Select(id);
            }
        }
        private void OnItemSelected(string defId)
        {
            if (SelectDef != null)
            {
                SelectDef(defId);
            }
        }

        #endregion
    }
}
