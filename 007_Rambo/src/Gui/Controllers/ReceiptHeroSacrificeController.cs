/*
 * Lists the player's heroes that can be donors for a rare hero's recipe, in a horizontal carousel.
 * InitContent clears the old items and collects the own heroes of the recipe's def ids, leaving
 * out rentable ones. It sorts them with the rare hero dialog's sorter when one exists, then hands
 * the entries to the carousel, which calls Create for each element. Taps go through
 * OnSelectionChanged, which blocks locked heroes and heroes in use in an npc chain before raising
 * SelectionChanged. UpdateItemsState greys out the elements that no free recipe slot could take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data.Heroes;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The donors of a rare hero's recipe: the own heroes of the kinds the recipe asks for, in the
    /// rare hero dialog's order. A tap selects a hero as a donor (the dialog fills the recipe slot
    /// it satisfies); a hero no free slot of the recipe would take is greyed and takes no taps.
    /// A selection can be restored when the dialog is opened again.
    /// </summary>
    public class ReceiptHeroSacrificeController : HeroBoostDialogContent, ICarouselFactory<SacrificeEntry>
    {
        [SerializeField] private GameObject _sacrificeHeroPrefab = null;
        [SerializeField] private CarouselHorizontalScroller _scrollRect = null;

        private HeroDisabler _heroDisabler;
        private Carousel<SacrificeEntry> _carousel;
        private List<SacrificeEntry> _sacrificeData = new List<SacrificeEntry>();
        private readonly List<BoostHeroDialogSacrificeElement> _sacrificeElements = new List<BoostHeroDialogSacrificeElement>();

        public event Action<SacrificeEntry> SelectionChanged;

        public override void SetEnv(string defId, IGuiManager guiManager, IDataCenter data, ISharedLogic logic,
            HeroSelectionDialog heroSelectionDialog)
        {
            // The disabler must exist before base.SetEnv runs, since GetHeroDisabler returns it.
            _heroDisabler = new BoostTabHeroDisabler(data, logic);
            base.SetEnv(defId, guiManager, data, logic, heroSelectionDialog);
        }

        public override HeroDisabler GetHeroDisabler()
        {
            return _heroDisabler;
        }

        public override IComparer<ScreenHeroSelectData> GetHeroComparer()
        {
            // Only a hero with an id that the disabler marks disabled counts as disabled for the
            // comparer.
            return new BoostHeroComparer(heroId => heroId.HasValue && GetHeroDisabler().IsDisabled(heroId));
        }

        /// <summary>
        /// The int overload does nothing here; this content is filled through the defId overload.
        /// </summary>
        public override void InitContent(int heroId)
        {
        }

        /// <summary>
        /// Lists the donors for the rare hero defId; the preselected heroes start selected, and the
        /// dialog hears of each so it can fill the recipe again.
        /// </summary>
        public void InitContent(string defId, int[] preselectedHeroes)
        {
            // Old elements go first, so an empty or null defId leaves an empty list.
            Clear();
            if (string.IsNullOrEmpty(defId))
            {
                return;
            }

            // The hero def is indexed directly, so defId must be a known hero.
            var recipe = _logic.Defs.heroes[defId].rareReceipt;
            var recipeDefs = new HashSet<string>(recipe.Select(element => element.defId));

            var heroIds = _dataCenter.HeroesModel.Heroes
                .Where(hero => recipeDefs.Contains(hero.Value.Data.defId) && !hero.Value.RentData.IsRentable)
                .Select(hero => hero.Key)
                .ToList();
            var dialog = _heroSelectionDialog as CreateRareHeroDialog;
            var sorter = dialog != null ? dialog.GetVictimHeroSorter() : null;
            // Without a CreateRareHeroDialog or its sorter, the heroes keep their model order.
            if (sorter != null)
            {
                heroIds.Sort(sorter);
            }

            _sacrificeData = heroIds
                .Select(id => (SacrificeEntry)new SacrificeEntryHero
                {
                    ButtonId = "hero-" + id,
                    HeroId = id,
                    AcceptorId = -1,
                    ShowFuseData = true
                })
                .ToList();

            _carousel = new Carousel<SacrificeEntry>(_scrollRect, this);
            _carousel.ResetScroller();
            // The carousel is rebuilt on each call, and Create adds the new elements to
            // _sacrificeElements.
            _carousel.Init(_sacrificeData);

            if (preselectedHeroes != null)
            {
                foreach (var entry in _sacrificeData.OfType<SacrificeEntryHero>())
                {
                    if (preselectedHeroes.Contains(entry.HeroId))
                    {
                        entry.Selected = true;
                        // Each preselected hero is reported to the dialog separately, so it can
                        // fill the slots one by one.
                        SelectionChanged?.Invoke(entry);
                    }
                }

                foreach (var element in _sacrificeElements)
                {
                    if (element.Data != null)
                    {
                        // Elements are re-initialised with their own data so they show the
                        // Selected flags set above.
                        element.Init(element.Data);
                    }
                }
            }

            // Items the current recipe can't take are greyed right after loading.
            HideNotAvailable();
        }

        public int[] GetSelectedSacrifices()
        {
            // Returns the selected hero ids computed by the base overload from this list.
            return GetSelectedSacrifices(_sacrificeData).Value;
        }

        /// <summary>
        /// A selected donor stays tappable (to take it back); an unselected one only while some
        /// recipe slot still free takes its kind and fusion.
        /// </summary>
        public void UpdateItemsState(List<BoostHeroDialogSacrificeElement> receiptElements)
        {
            var freeSlots = receiptElements
                .Where(slot => slot.Data != null && !slot.Data.Selected)
                .Select(slot => slot.Data as SacrificeEntryHeroDef)
                .Where(slot => slot != null)
                .ToList();

            foreach (var element in _sacrificeElements)
            {
                var entry = element.Data as SacrificeEntryHero;
                if (entry == null)
                {
                    continue;
                }

                var hero = _logic.Data.self.heroes[entry.HeroId];
                var usable = entry.Selected || freeSlots.Any(slot =>
                    slot.DefId == hero.defId && hero.fusionCounter >= slot.FusionCounter);
                SetItemActive(element, usable);
            }
        }

        public ICarouselItem<SacrificeEntry> Create(RectTransform parent)
        {
            var element = _sacrificeHeroPrefab.InstantiateInParent<BoostHeroDialogSacrificeElement>(parent, false);
            element.SetEnvironment(_dataCenter, OnSelectionChanged);
            // The element is kept so that UpdateItemsState, preselection and Clear can reach it.
            _sacrificeElements.Add(element);
            return element;
        }

        private void OnSelectionChanged(BoostHeroDialogSacrificeElement element)
        {
            // Locked and npc chain heroes get an alert, and the selection is not passed on.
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

            SelectionChanged?.Invoke(element.Data);
        }

        private void SetItemActive(BoostHeroDialogSacrificeElement element, bool active)
        {
            // Elements without a Button are only greyed, and their interactivity is left as it is.
            var button = element.GetComponent<UnityEngine.UI.Button>();
            if (button != null)
            {
                button.interactable = active;
            }

            if (active)
            {
                GuiEffect.Reset(element.gameObject, this);
            }
            else
            {
                GuiEffect.Desaturate(element.gameObject, this, true);
            }
        }

        private void Clear()
        {
            foreach (var element in _sacrificeElements)
            {
                if (element != null)
                {
                    // Unity's Destroy takes effect at the end of the frame. Detaching first
                    // removes the element from the carousel's hierarchy at once.
                    element.transform.SetParent(null);
                    Destroy(element.gameObject);
                }
            }

            _sacrificeElements.Clear();
            // A new list is made instead of clearing the old one, since the previous list was
            // handed to the carousel.
            _sacrificeData = new List<SacrificeEntry>();
        }
    }
}
