/*
 * Base for boost tabs in which the player picks other heroes as victims and spends their stars on
 * a roll for the chosen hero. UpdateControllerContent resets the selection and lets the subclass's
 * CheckState set the state. It then shows the invalid-hero text, the apply layout or the victim
 * carousel. The carousel builds its items through Create, and every toggle of an item recomputes
 * the victim ids and, in a selection state, the state itself. UpdateSelectionView then redraws the
 * star count, the optional bucks price and which sacrifice button is live, while subclasses supply
 * the required stars, the cost and the sacrifice itself.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data.Heroes;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Fx.Chest
{
    /// <summary>
    /// A boost dialog tab where heroes are sacrificed for stars to roll something for the hero (a
    /// skill slot, a rare skill), and the rolled result is then applied or rolled again. Each
    /// victim gives its fusion counter plus one star, twice as many when it is of the hero's
    /// kind; the sacrifice needs the tab's required stars.
    /// </summary>
    public abstract class SacrificeHeroesForStarsController : HeroBoostDialogContent, ICarouselFactory<SacrificeEntry>
    {
        /// <summary>
        /// Set by the subclass's CheckState. CheckSelection here only ever switches between
        /// NoSelection and HasSelection.
        /// </summary>
        public enum ControllerState
        {
            NoHero,
            InvalidHero,
            HasNotAppliedData,
            NoSelection,
            HasSelection
        }

        [SerializeField] private GameObject _sacrificeHeroPrefab = null;
        [SerializeField] private CarouselHorizontalScroller _scrollRect = null;
        [SerializeField] private GameObject _sacrificeLayout = null;
        [SerializeField] private GameObject _applyDataLayout = null;
        [SerializeField] private Text _starsText = null;
        [SerializeField] private PriceElement _priceElement = null;
        [SerializeField] private GameObject _sacrificeButton = null;
        [SerializeField] private GameObject _sacrificeDisabledButton = null;
        [SerializeField] protected ButtonHelpTooltip _disabledTooltip = null;

        protected ControllerState _state;
        protected HeroDisabler _heroDisabler;
        /// <summary>
        /// Value holds the chosen victim hero ids that GetSelectedStars adds up. It starts empty
        /// and is emptied again on each UpdateControllerContent.
        /// </summary>
        protected Pair<Dictionary<string, int>, int[]> _selectedSacrifices = NoSacrifices();

        private Carousel<SacrificeEntry> _carousel;
        private List<SacrificeEntry> _sacrificeData = new List<SacrificeEntry>();
        /// <summary>
        /// Every element the carousel created, kept so InitSacrificeElements can destroy them on a
        /// rebuild.
        /// </summary>
        private readonly List<BoostHeroDialogSacrificeElement> _sacrificeElements = new List<BoostHeroDialogSacrificeElement>();
        private MetaComparer<int> _heroItemsComparer;

        public ControllerState State
        {
            get { return _state; }
        }

        protected ISharedLogic Logic
        {
            get { return _logic; }
        }

        public override HeroDisabler GetHeroDisabler()
        {
            return _heroDisabler;
        }

        public override IComparer<ScreenHeroSelectData> GetHeroComparer()
        {
            // Heroes the disabler blocks are sorted as disabled; a missing id never counts as
            // disabled.
            return new BoostHeroComparer(heroId => heroId.HasValue && _heroDisabler.IsDisabled(heroId));
        }

        public override void InitContent(int heroId)
        {
            // Removing before adding keeps a single handler however often InitContent runs.
            _disabledTooltip.OnTooltipCreated -= OnTooltipCreated;
            _disabledTooltip.OnTooltipCreated += OnTooltipCreated;
            UpdateControllerContent(heroId, ((BoostHeroDialog)_heroSelectionDialog).GetVictimHeroSorter());
        }

        /// <summary>
        /// The state decides the layout: a hero that can't take it, a rolled result to apply, or
        /// the victims to choose.
        /// </summary>
        public virtual void UpdateControllerContent(int heroId, MetaComparer<int> heroItemsComparer)
        {
            _heroId = heroId;
            _heroItemsComparer = heroItemsComparer;
            // Cleared before CheckState, so the subclass judges the state with no victims chosen.
            _selectedSacrifices = NoSacrifices();

            CheckState();

            var applyData = _state == ControllerState.HasNotAppliedData;
            _applyDataLayout.SetActive(applyData);
            _sacrificeLayout.SetActive(!applyData);

            if (_state == ControllerState.InvalidHero)
            {
                ShowNotAvailableText();
            }
            else if (applyData)
            {
                HideNotAvailable();
                UpdateApplyDataLayout();
            }
            else
            {
                HideNotAvailable();
                InitSacrificeElements();
            }

            // Runs in every state, so the star text and buttons always match the state just set.
            UpdateSelectionView();
        }

        public virtual void OnTooltipCreated(HelpTooltipContentBase tooltip)
        {
            // With no hero the hint asks for a hero; otherwise it asks for victims.
            var text = _state == ControllerState.NoHero
                ? "boost_hero_dialog_select_hero_hint"
                : "boost_hero_dialog_select_heroes_hint";
            ((BoostHeroNotAvailableTooltip)tooltip).Init(text.Localize(), GoToNotAvailable);
        }

        protected virtual void GoToNotAvailable()
        {
            _disabledTooltip.Hide();
            _guiManager.TryGet<BoostHeroDialog>(dialog => dialog.OnChangeHeroClicked());
        }

        protected abstract void CheckState();

        protected abstract void UpdateApplyDataLayout();

        public abstract void SacrificeHeroes();

        protected abstract int GetRequiredStarsCount();

        protected abstract Dictionary<string, int> GetBuyCost();

        protected abstract void ShowNotAvailableText();

        /// <summary>
        /// Enough stars among the selected victims make a selection.
        /// </summary>
        protected void CheckSelection()
        {
            // For example, with 6 required, one same-kind victim with fusionCounter 1 gives (1 +
            // 1) × 2 = 4 and one other victim with fusionCounter 0 gives 1. The total of 5 is
            // below 6, so the state stays NoSelection.
            _state = GetSelectedStars() >= GetRequiredStarsCount() ? ControllerState.HasSelection : ControllerState.NoSelection;
        }

        public void SetScrollLock(bool value)
        {
            _scrollRect.enabled = !value;
        }

        public void ScrollToSacrificeButton(string buttonId)
        {
            // Ids look like hero-42, as built in InitSacrificeElements. An unknown id, or no
            // carousel yet, does nothing.
            var entry = _sacrificeData.FirstOrDefault(e => e.ButtonId == buttonId);
            if (_carousel != null && entry != null)
            {
                _carousel.ScrollTo(entry);
            }
        }

        public ICarouselItem<SacrificeEntry> Create(RectTransform parent)
        {
            var element = _sacrificeHeroPrefab.InstantiateInParent<BoostHeroDialogSacrificeElement>(parent, false);
            // Each element reports its toggles back to OnSelectionChanged.
            element.SetEnvironment(_dataCenter, OnSelectionChanged);
            _sacrificeElements.Add(element);
            return element;
        }

        private static Pair<Dictionary<string, int>, int[]> NoSacrifices()
        {
            return new Pair<Dictionary<string, int>, int[]>(new Dictionary<string, int>(), new int[0]);
        }

        private int GetSelectedStars()
        {
            // No hero means no stars, whatever is selected.
            if (!IsHeroDefined)
            {
                return 0;
            }

            var hero = _logic.Data.self.heroes[_heroId];
            var stars = 0;
            foreach (var victimId in _selectedSacrifices.Value)
            {
                var victim = _logic.Data.self.heroes[victimId];
                var victimStars = victim.fusionCounter + 1;
                // A victim with the same defId as the hero counts double.
                stars += victim.defId == hero.defId ? victimStars * 2 : victimStars;
            }

            return stars;
        }

        /// <summary>
        /// Every other own hero but the rented ones is a possible victim.
        /// </summary>
        private void InitSacrificeElements()
        {
            // Old elements are destroyed before the new carousel creates its own through Create.
            foreach (var element in _sacrificeElements)
            {
                Destroy(element.gameObject);
            }

            _sacrificeElements.Clear();

            var heroIds = new List<int>(_logic.Data.self.heroes.Keys);
            if (_heroItemsComparer != null)
            {
                // Without a comparer the ids keep the dictionary's key order.
                heroIds.Sort(_heroItemsComparer);
            }

            _sacrificeData = heroIds
                .Where(id => id != _heroId && !_dataCenter.HeroesModel.Heroes[id].RentData.IsRentable)
                .Select(id => (SacrificeEntry)new SacrificeEntryHero
                {
                    ButtonId = "hero-" + id,
                    HeroId = id,
                    AcceptorId = _heroId,
                    ShowFuseData = true
                })
                .ToList();

            // A new carousel is built on each rebuild and reset to the start before it gets the
            // entries.
            _carousel = new Carousel<SacrificeEntry>(_scrollRect, this);
            _carousel.ResetScroller();
            _carousel.Init(_sacrificeData);
        }

        private void OnSelectionChanged(BoostHeroDialogSacrificeElement element)
        {
            // Locked and NPC-chain heroes only raise an alert; the selection and the state stay as
            // they were.
            if (element.IsLocked)
            {
                _guiManager.ShowAlert("unlock_hero_for_sacrifice".Localize());
                return;
            }

            if (element.IsNpcChainUsed)
            {
                _guiManager.ShowAlert("hero_used_in_npc_chain".Localize());
                return;
            }

            _selectedSacrifices = GetSelectedSacrifices(_sacrificeData);
            // Other states, such as InvalidHero or HasNotAppliedData, are left unchanged by a
            // selection change.
            if (_state == ControllerState.NoSelection || _state == ControllerState.HasSelection)
            {
                CheckSelection();
            }

            UpdateSelectionView();
        }

        private void UpdateSelectionView()
        {
            // Shows, for example, 5/6.
            _starsText.text = GetSelectedStars() + "/" + GetRequiredStarsCount();

            var cost = GetBuyCost();
            int bucks = 0;
            // The price shows only when the cost has a bucks entry; with no cost it stays hidden.
            _priceElement.gameObject.SetActive(cost != null && cost.TryGetValue("bucks", out bucks));
            if (_priceElement.gameObject.activeSelf)
            {
                // The last argument is true when the player holds fewer bucks than the price.
                _priceElement.Init(null, bucks, _dataCenter.PlayerModel.Resources["bucks"] < bucks);
            }

            var canSacrifice = _state == ControllerState.HasSelection;
            _sacrificeButton.SetActive(canSacrifice);
            _sacrificeDisabledButton.SetActive(!canSacrifice);
            // The tooltip that explains the block works only on the disabled button.
            _disabledTooltip.enabled = !canSacrifice;
        }
    }
}
