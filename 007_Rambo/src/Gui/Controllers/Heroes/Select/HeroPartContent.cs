/*
 * Builds the hero parts list from the player's stored part counts and keeps it current. Init
 * subscribes to changes of the whole collection and of single items, fills _entries, and sets the
 * title and select texts before the base setup runs. Any change goes through OnRefresh. Carousel
 * cards are made in Create, and each card's taps are routed back here. A card tap is passed on
 * through Select as a def id, and an info tap opens the hero info dialog directly. Clear and
 * OnDestroy both remove the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data.Heroes;
using UnityEngine;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    /// <summary>
    /// The hero parts tab of the hero selection screen: one card per hero the player holds parts
    /// of, with the parts collected out of those the hero needs. A tap on a card picks the hero's
    /// parts, its info button opens the hero's info. The list follows the player's hero parts.
    /// </summary>
    class HeroPartContent : ScreenHeroSelectContent<HeroPartData>
    {
        public event Action<string> Select;

        public override void Init()
        {
            // Subscriptions are made before the list is built, so a change arriving during setup
            // still triggers a refresh.
            AddListeners();
            _entries.AddRange(CreateHeroPartEntries());
            // The title shows the total part count over all entries. For example, entries with 3
            // and 5 parts give 8.
            SetTitle("heroes_label_text_heropart".Localize(_entries.Sum(entry => entry.Count)));
            SetSelectText("heroes_select_text_heropart", "heroes_select_no_heroparts", false);
            // base.Init runs last, after _entries and the texts are set.
            base.Init();
        }

        public override void Clear()
        {
            base.Clear();
            RemoveListeners();
        }

        public override ICarouselItem<HeroPartData> Create(RectTransform parent)
        {
            var item = _itemPrefab.InstantiateInParent<HeroPartElement>(parent);
            // Each card gets the defs before the click handlers are attached.
            item.SetEnvironment(_logic.Defs);
            item.Clicked += OnItemSelected;
            item.InfoClicked += OnInfoClicked;
            return item;
        }

        protected override HeroPartData GetScrollEntry(string defId)
        {
            // First throws when no entry has this id, so defId must come from the current entries.
            return _entries.First(entry => entry.DefId == defId);
        }

        private List<HeroPartData> CreateHeroPartEntries()
        {
            var entries = new List<HeroPartData>();
            var parts = _logic.Data.self.heroParts;
            // No stored parts gives an empty list rather than an error.
            if (parts == null)
                return entries;

            foreach (var part in parts)
            {
                // Zero or negative counts are skipped, and so are ids without a hero def. Every
                // entry therefore refers to a known hero, which OnInfoClicked relies on.
                if (part.Value > 0 && _logic.Defs.heroes.ContainsKey(part.Key))
                {
                    entries.Add(new HeroPartData(part.Key, part.Value));
                }
            }

            return entries;
        }

        private void AddListeners()
        {
            _logic.Data.self.heroPartsChanged += OnHeroPartsChanged;
            if (_logic.Data.self.heroParts != null)
            {
                _logic.Data.self.heroParts.ItemChanged += OnHeroPartChanged;
            }
        }

        private void RemoveListeners()
        {
            // Clear and OnDestroy both reach this method. Removing a handler that is already gone
            // has no effect, so a second call does no harm.
            if (!HasContainer)
                return;

            _logic.Data.self.heroPartsChanged -= OnHeroPartsChanged;
            if (_logic.Data.self.heroParts != null)
            {
                _logic.Data.self.heroParts.ItemChanged -= OnHeroPartChanged;
            }
        }

        private void OnHeroPartChanged(string defId, int? count)
        {
            // A change to one item and a change to the whole collection are treated alike: the
            // list is refreshed.
            OnRefresh();
        }

        private void OnHeroPartsChanged(Dictionary<string, int> parts)
        {
            OnRefresh();
        }

        private void OnItemSelected(string defId)
        {
            if (Select != null)
            {
                Select(defId);
            }
        }

        private void OnInfoClicked(string defId)
        {
            // Indexes the hero defs directly; the def exists because entries are built only for
            // ids found there.
            _guiManager.ShowDialog<InfoHeroDialog>().Init(defId, _logic.Defs.heroes[defId].boost);
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }
    }
}
