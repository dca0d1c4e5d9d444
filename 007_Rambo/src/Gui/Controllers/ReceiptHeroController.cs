/*
 * Shows a rare hero's recipe as a carousel of slots, where each slot is a hero definition and
 * minimum rank that a sacrificed hero must meet. InitReceiptElements builds the slot data from the
 * hero definition, and the carousel builds the slot elements through Create. When the player
 * selects or deselects a sacrifice hero, UpdateItemsSelection toggles the matching slot and
 * records the pairing in _receiptSatisfactionList. UpdateItemsState then recomputes every slot's
 * look from that list and the owned heroes. Slots that can't be filled open a preview of the
 * required hero when clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Extension;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data.Heroes;
using Rambo.Services.ViewServices;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    public class ReceiptHeroController : HeroBoostDialogContent, ICarouselFactory<SacrificeEntry>
    {
        [SerializeField] private GameObject _sacrificeHeroPrefab = null;

        public event Action SelectionChanged;
        public List<BoostHeroDialogSacrificeElement> ReceiptElements => _receiptElements;
        [SerializeField] private CarouselHorizontalScroller _scrollRect;
        private HeroDisabler _heroDisabler;
        private Carousel<SacrificeEntry> _carousel;

        private readonly List<BoostHeroDialogSacrificeElement> _receiptElements = new List<BoostHeroDialogSacrificeElement>();
        
        private List<SacrificeEntry> _receiptData = new List<SacrificeEntry>();
        
        /// <summary>
        /// Each pair is a recipe slot and the selected hero that fills it. Heroes listed here no
        /// longer count as available for other slots.
        /// </summary>
        private List<Pair<SacrificeEntryHeroDef, SacrificeEntryHero>> _receiptSatisfactionList =
            new List<Pair<SacrificeEntryHeroDef, SacrificeEntryHero>>();

        public override void InitContent(int HeroId)
        {
        }

        public void InitContent(string defId)
        {
            InitReceiptElements();
        }

        /// <summary>
        /// defReceiptIndex is how many times this defId has appeared in the recipe so far. If the
        /// recipe lists hero A twice and the player owns one A of high enough rank, the first slot
        /// gets count 1 ≥ 1 and stays enabled, while the second gets 1 &lt; 2 and is disabled for
        /// good.
        /// </summary>
        private bool CheckReceiptItemSureDisabled(int defReceiptIndex, string defId, int fusionCounter)
        {
            var enoughHeroCount = _dataCenter.HeroesModel.Heroes.Where(x =>
                !_receiptSatisfactionList.Exists(y => y.Value.HeroId == x.Key) && x.Value.Data.defId == defId &&
                x.Value.Data.fusionCounter >= fusionCounter).Count();
            if (enoughHeroCount < defReceiptIndex)
            {
                return true;
            }

            return false;
        }

        public void InitReceiptElements()
        {
            // Clear also empties the satisfaction list, so the availability counts below exclude
            // no heroes while the recipe is being built.
            Clear();

            var receipt = new List<SacrificeEntry>();
            // The recipe comes from the _defId field, not from the defId argument passed to
            // InitContent.
            HeroDef def = _logic.Defs.heroes[_defId];
            Dictionary<string, int> counter = new Dictionary<string, int>();
            foreach (HeroDef_rareReceipt_element element in def.rareReceipt)
            {
                // Counts occurrences by defId alone, whatever rank each occurrence requires.
                if (counter.ContainsKey(element.defId))
                    counter[element.defId]++;
                else
                    counter.Add(element.defId, 1);

                // ButtonId uses the slot's zero-based position, because Count is read before the
                // slot is added.
                receipt.Add(new SacrificeEntryHeroDef()
                {
                    ButtonId = "hero-" + receipt.Count,
                    DefId = element.defId,
                    FusionCounter = element.fusionCounter,
                    AcceptorId = -1,
                    sureDisabled = CheckReceiptItemSureDisabled(counter[element.defId], element.defId,
                        element.fusionCounter)
                });
            }
            _receiptData = receipt;

            _carousel = new Carousel<SacrificeEntry>(_scrollRect, this);
            _carousel.ResetScroller();

            // Removing the handler before adding it leaves exactly one subscription.
            _carousel.swapUpdate -= UpdateItemsState;
            _carousel.swapUpdate += UpdateItemsState;

            // The carousel's elements come from Create, which this class provides as the
            // carousel's factory.
            _carousel.Init(_receiptData);
            UpdateItemsState();
            HideNotAvailable();
        }

        public void Clear()
        {
            foreach (var elm in _receiptElements)
            {
                // Detaching first takes the element out of the layout right away, since Unity's
                // Destroy only happens at the end of the frame.
                elm.transform.SetParent(null);
                Destroy(elm.gameObject);
            }

            _receiptElements.Clear();
            _receiptData.Clear();
            _receiptSatisfactionList.Clear();
        }

        public void UpdateItemsSelection(SacrificeEntryHero entry)
        {
            // A newly selected hero fills only the first unselected slot it satisfies. If no slot
            // matches, no pairing is recorded.
            if (entry.Selected)
            {
                foreach (BoostHeroDialogSacrificeElement elm in _receiptElements)
                {
                    var data = elm.Data as SacrificeEntryHeroDef;
                    if (!elm.Data.Selected && CheckEntrySatisfaction(entry, data))
                    {
                        elm.OnSelectClick();
                        _receiptSatisfactionList.Add(new Pair<SacrificeEntryHeroDef, SacrificeEntryHero>(data, entry));
                        break;
                    }
                }
            }
            else
            {
                // Deselecting needs a recorded pairing for this hero, because First throws when
                // none exists. The slot is then found by reference equality with the recorded slot
                // data.
                Pair<SacrificeEntryHeroDef, SacrificeEntryHero> data =
                    _receiptSatisfactionList.First(x => x.Value.HeroId == entry.HeroId);

                foreach (BoostHeroDialogSacrificeElement elm in _receiptElements)
                {
                    if (elm.Data.Selected && elm.Data as SacrificeEntryHeroDef == data.Key)
                    {
                        elm.OnSelectClick();
                        _receiptSatisfactionList.Remove(data);
                        break;
                    }
                }
            }

            UpdateItemsState();
        }

        public void UpdateItemsState()
        {
            foreach (BoostHeroDialogSacrificeElement elm in _receiptElements)
            {
                // A slot is active unless it was disabled for good at build time or no free owned
                // hero currently fits it.
                SetItemActive(elm, !(elm.Data as SacrificeEntryHeroDef).sureDisabled && !checkElementDisabled(elm.Data));
            }
        }

        /// <summary>
        /// Selected slots are never disabled. An unselected slot is disabled once no owned hero
        /// outside the satisfaction list has the required defId and at least the required rank.
        /// </summary>
        private bool checkElementDisabled(SacrificeEntry data)
        {
            var res = false;
            if (!data.Selected)
            {
                var dataReceipt = data as SacrificeEntryHeroDef;
                var enoughHeroCount = _dataCenter.HeroesModel.Heroes
                    .Where(x =>
                        !_receiptSatisfactionList.Exists(y => y.Value.HeroId == x.Key) &&
                        x.Value.Data.defId == dataReceipt.DefId &&
                        x.Value.Data.fusionCounter >= dataReceipt.FusionCounter).Count();
                if (enoughHeroCount == 0)
                {
                    res = true;
                }
            }

            return res;
        }

        private void SetItemActive(BoostHeroDialogSacrificeElement elm, bool val)
        {
            // Inverted on purpose: the button can be clicked only while the slot is inactive,
            // which is the case OnItemClicked handles.
            elm.GetComponent<UnityEngine.UI.Button>().interactable = !val;
            if (val)
            {
                GuiEffect.Reset(elm.gameObject, this);
            }
            else
            {
                GuiEffect.Desaturate(elm.gameObject, this, true);
            }
        }

        private bool CheckEntrySatisfaction(SacrificeEntryHero sacrificeEntry, SacrificeEntryHeroDef reciptEntry)
        {
            var entryHero = _logic.Data.self.heroes[sacrificeEntry.HeroId];
            return (entryHero.defId == reciptEntry.DefId && entryHero.fusionCounter >= reciptEntry.FusionCounter);
        }

        public override void SetEnv(string defId, IGuiManager guiManager, Services.ModelServices.IDataCenter data,
            SharedLogic.ISharedLogic logic, HeroSelectionDialog heroSelectionDialog)
        {
            _heroDisabler = new BoostTabHeroDisabler(data, logic);
            base.SetEnv(defId, guiManager, data, logic, heroSelectionDialog);
        }
        
        public override HeroDisabler GetHeroDisabler()
        {
            return _heroDisabler;
        }

        public ICarouselItem<SacrificeEntry> Create(RectTransform parent)
        {
            // Each created element is kept in _receiptElements so Clear, selection and state
            // updates can reach it.
            var instance = _sacrificeHeroPrefab.InstantiateInParent<BoostHeroDialogSacrificeElement>(parent);
            instance.SetEnvironment(_dataCenter, OnSelectionChanged);
            _receiptElements.Add(instance);
            return instance;
        }

        private void OnSelectionChanged(BoostHeroDialogSacrificeElement element)
        {
            // The element argument is dropped, so subscribers learn only that something changed.
            SelectionChanged?.Invoke();
        }


        public void OnItemClicked(BoostHeroDialogSacrificeElement element)
        {
            
            var data = element.Data as SacrificeEntryHeroDef;
            // Only a slot that can't be filled reacts, by asking the dialog, which must be a
            // CreateRareHeroDialog, to preview the required hero.
            if (data.sureDisabled || checkElementDisabled(element.Data))
            {
                var dataReceipt = element.Data as SacrificeEntryHeroDef;
                (_heroSelectionDialog as CreateRareHeroDialog).ShowReceiptHeroPreview(dataReceipt.DefId);
            }
        }

        public override IComparer<ScreenHeroSelectData> GetHeroComparer()
        {
            // The predicate counts a hero as disabled only when it has an id and the current
            // disabler disables it. It is handed to BoostHeroComparer.
            return new BoostHeroComparer(heroId => heroId.HasValue && GetHeroDisabler().IsDisabled(heroId));
        }
    }
}
