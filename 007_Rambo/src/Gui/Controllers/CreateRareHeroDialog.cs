/*
 * Dialog for creating a rare hero of a chosen definition by sacrificing owned heroes. Init picks a
 * sacrifice sorter, builds the receipt and sacrifice controllers, and collects the eligible
 * definitions for previous/next browsing. The two controllers are linked through their
 * SelectionChanged events. A sacrifice change updates receipt selection and the stat-increase
 * preview. A receipt change updates the sacrifice items and the create button. Creating runs the
 * war-lock check and the cost confirmation, then sends the command. On success it sends spend
 * statistics, closes, and opens AddRareHeroManager for the newest hero id.
 */
namespace Rambo.Gui.Controllers {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Common;
    using Elements;
    using Heroes;
    using Data.Heroes;
    using Fx.Chest;
    using HeroAbilities;
    using Elravan.Locale;
    using Services.ModelServices;
    using Services.ViewServices;
    using SharedLogic;
    using Statistic;
    using Statistic.Events;
    using UnityEngine;
    using UnityEngine.UI;
    using Utils;

    [Resource("Gui/Heroes/CreateRareHeroDialog")]
    public class CreateRareHeroDialog : HeroSelectionDialog {

        /// <summary>
        /// Eligible definitions in display order. It stays null until UpdateSortedHeroesList runs
        /// while the next button is active, and previous/next index into it through
        /// _currentDefIdKeeper.
        /// </summary>
        private List<string> _sortedDefs;
        private MapLayouts.CycleCounter _currentDefIdKeeper;

        [SerializeField] private ReceiptHeroSacrificeController _receiptSacrificeController;
        [SerializeField] private ReceiptHeroController _receiptController;
        [SerializeField] private GameObject _createButton;
        [SerializeField] private Text _createCostText;
        [SerializeField] private GameObject _createDisabledButton;
        [SerializeField] private Text _createCostDisabledText;

        /// <summary>
        /// Rare-specific when Init receives a definition id, generic otherwise. It is handed out
        /// through GetVictimHeroSorter.
        /// </summary>
        private MetaComparer<int> _sacrifaceHeroesSorter;
        /// <summary>
        /// Holds the result of the last UpdateCreateButton call and gates OnCreateButtonClicked.
        /// </summary>
        private bool _canCreate;

        public void Init(string defId = "", int[] preselectedHeroes = null) {
            _titleText.text = "rare_hero_creation".Localize().ToUpperInvariant();
            if(!string.IsNullOrEmpty(defId)) {
                SetDef(defId);
                _sacrifaceHeroesSorter = new SacrificeHeroItemsForRareComparer(_dataCenter, defId);
                // Records once, under the key definition id + "_rare_viewed", that this definition
                // was shown.
                if (!PlayerPrefs.HasKey(DefId + "_rare_viewed")) {
                    PlayerPrefs.SetInt(DefId + "_rare_viewed", 1);
                }
            }
            else {
                _sacrifaceHeroesSorter = new SacrificeHeroItemsComparer(_dataCenter);
            }

            // Content is built before the definition list. UpdatePrevNextButtons runs last, so the
            // buttons reflect the freshly built list. If the list was never built it returns early
            // and the buttons keep their state.
            UpdateContent(preselectedHeroes);
            UpdateSortedHeroesList();

            // Only the first rareHeroCost entry is shown; First throws if the collection is empty.
            var costText = _logic.Defs.rareHeroesSettings.rareHeroCost.First().Value.ToString();
            _createCostText.text = costText;
            _createCostDisabledText.text = costText;
            UpdatePrevNextButtons();
        }

        public MetaComparer<int> GetVictimHeroSorter() {
            return _sacrifaceHeroesSorter;
        }

        public void UpdateContent(int[] preselectedHeroes = null) {
            // With preselected ids the receipt is rebuilt first, and the sacrifice list is then
            // initialised with those ids. Without them the order is reversed.
            if(preselectedHeroes != null) {
                UpdateReceipt();
                UpdateSacrifice(preselectedHeroes);
            }
            else {
                UpdateSacrifice();
                UpdateReceipt();
            }
            UpdateCreateButton();
        }

        private void UpdateReceipt() {
            _receiptController.SetEnv(DefId, _guiManager, _dataCenter, _logic, this);
            _receiptController.InitContent(DefId);
            _receiptController.UpdateItemsState();
            // Removing the handler before adding it keeps repeated calls, one per previous/next
            // step, from stacking duplicate handlers.
            _receiptController.SelectionChanged -= ReceiptSelectionChanged;
            _receiptController.SelectionChanged += ReceiptSelectionChanged;
        }

        private void UpdateSacrifice(int[] preselectedHeroes = null) {
            _receiptSacrificeController.SetEnv(DefId, _guiManager, _dataCenter, _logic, this);
            // The handler is attached before InitContent, so any SelectionChanged raised while the
            // preselected heroes are applied reaches this dialog.
            _receiptSacrificeController.SelectionChanged -= SacrificeSelectionChanged;
            _receiptSacrificeController.SelectionChanged += SacrificeSelectionChanged;
            _receiptSacrificeController.InitContent(DefId, preselectedHeroes);
        }

        private void SacrificeSelectionChanged(SacrificeEntry entry) {
            // Non-hero entries arrive as null after the cast.
            _receiptController.UpdateItemsSelection(entry as SacrificeEntryHero);
            UpdateRareStatsIncrease();
        }

        private void UpdateRareStatsIncrease() {
            var selected = _receiptSacrificeController.GetSelectedSacrifices();
            // The selected donors are merged into one level, fusion counter and expertise value.
            // Stats computed from these are shown on the card as health and DPS increase. With no
            // selection the increase is reset to zero.
            if(selected.Count() > 0) {
                var rareData = _logic.Queries.Heroes.CalculateDonorsRareBoostData(selected);
                var clientHeroStats = _logic.Queries.CalculateHeroStats(DefId,
                    rareData.level.Value, rareData.fusionCounter.Value,
                    _logic.Queries.Heroes.GetExpertiseLevel(rareData.expertisePoints.Value));

                var heroDef = _logic.Defs.heroes[DefId];
                _heroCard.SetIncrease(clientHeroStats.health, DefTools.CalculateDPS(heroDef, clientHeroStats.damage));

            } else {
                _heroCard.SetIncrease(0, 0);
            }
        }

        private void ReceiptSelectionChanged() {
            _receiptSacrificeController.UpdateItemsState(_receiptController.ReceiptElements);
            UpdateCreateButton();
        }

        private void UpdateCreateButton() {
            // All returns true for an empty receipt, so a receipt without elements enables
            // creation.
            var creteButtonEnabled = _receiptController.ReceiptElements.All(x => x.Data.Selected);
            _canCreate = creteButtonEnabled;
            _createButton.gameObject.SetActive(creteButtonEnabled);
            _createDisabledButton.gameObject.SetActive(!creteButtonEnabled);
        }

        public void OnCreateButtonClicked() {
            if(_canCreate) {
                // When a selected hero is locked by war, the helper has already shown its own
                // dialog, so creation simply stops.
                if(HeroBoostDialogContent.HasWarHeroesInSelectedSacrifices(_dataCenter, _guiManager, _receiptSacrificeController.GetSelectedSacrifices()))
                    return;

                var costs = _logic.Defs.rareHeroesSettings.rareHeroCost;
                var selectedSacrefices = _receiptSacrificeController.GetSelectedSacrifices();
                // Events are built before the command runs, from the hero data as it stands at
                // this point.
                var events = GetHeroSpendEvents(selectedSacrefices, DefId);

                HeroAbilitiesHelper.CheckCost(_logic, _guiManager, "create_rare_hero_conformation_title".Localize(), "create_rare_hero_conformation_desc".Localize(), costs, delegate () {
                    BlockingOverlay.ShowConnecting(_guiManager);
                    _logic.Commands.BornRareHero(DefId, selectedSacrefices,
                        delegate () {
                            events.ForEach((evt) => StatisticSystem.SendEvent(evt));
                            BlockingOverlay.Hide(_guiManager);

                            Close();
                            var receiptManager = new AddRareHeroManager(this);
                            // Reads the id of the newly created hero from the data model; .Value
                            // throws if it is unset.
                            receiptManager.Init(_logic.Data.self.lastHeroId.Value);
                        }
                    );
                });
            }
            else {
                _guiManager.ShowAlert("receipt_not_satisfied".Localize());
            }
        }

        private List<HeroSpentEvent> GetHeroSpendEvents(int[] sacrifices, string rareHeroDef) {
            var events = new List<HeroSpentEvent>();
            foreach(var sacrific in sacrifices) {
                var item = _logic.Data.self.heroes[sacrific];
                // When the statistic system declines to create an event, that hero is skipped and
                // no event is sent for it.
                if(StatisticSystem.TryCreateEvent(out HeroSpentEvent heroEvent)) {
                    heroEvent.ReasonType = "RareHero";
                    heroEvent.ReasonSubType = rareHeroDef;
                    heroEvent.HeroId = item.defId;
                    // The reported level is the stored level plus one.
                    heroEvent.HeroLevel = item.level + 1;
                    heroEvent.HeroRank = item.fusionCounter;
                    events.Add(heroEvent);
                }
            }
            return events;
        }

        /// <summary>
        /// Scroll locking is not used by this dialog.
        /// </summary>
        public override void LockScroll(bool value) {}

        public override void OnChangeHeroClicked() {
            // The card handlers are detached before closing so the closed dialog no longer reacts
            // to card clicks. The definition selection screen then replaces it.
            _heroCard.AddHeroClicked -= OnChangeHeroClicked;
            _heroCard.ChangeHeroClicked -= OnChangeHeroClicked;
            Close();
            GuiManagerTools.ShowRareHeroDefSelectionScreen(_guiManager, _dataCenter);
        }

        private void UpdateSortedHeroesList() {
            // The list is built only while the next button is active in the hierarchy; otherwise
            // the previous list is kept.
            if(!_nextButton.gameObject.activeInHierarchy)
                return;

            if(_sortedDefs != null) {
                _sortedDefs.Clear();
                _sortedDefs = null;
            }

            var diasbler = new RareHeroDisabler(_dataCenter);
            _sortedDefs = new List<string>();
            foreach(var defId in _dataCenter.Defs.heroes.Keys) {
                // A definition is eligible when RareHeroDisabler does not disable it and
                // CheckRareHero(defId, true) accepts it.
                if(!diasbler.IsDisabled(defId) && _dataCenter.HeroesModel.CheckRareHero(defId, true)) {
                    _sortedDefs.Add(defId);
                }
            }
            // The counter is sized before sorting; sorting keeps the count, so the size stays
            // valid.
            _currentDefIdKeeper = new MapLayouts.CycleCounter(_sortedDefs.Count, 0);
            if(_sortedDefs.Count > 1)
                _sortedDefs.Sort(new RareHeroDefsComparer(_dataCenter));

            // IndexOf gives -1 when the current definition is not in the list, and that value is
            // passed to Set unchanged.
            if(!string.IsNullOrEmpty(DefId))
                _currentDefIdKeeper.Set(_sortedDefs.IndexOf(DefId));
        }

        private void UpdatePrevNextButtons() {
            if(_sortedDefs == null)
                return;
            var hideButtons = _sortedDefs.Count <= 1;
            _nextButton.gameObject.SetActive(!hideButtons);
            _prevButton.gameObject.SetActive(!hideButtons);
        }

        public void ShowReceiptHeroPreview(string previewDefId) {
            var screen = _guiManager.ShowScreen<ScreenHeroPresentation>();
            screen.Init(previewDefId);
            // When the preview closes, the dialog is reopened with the same definition and the
            // currently selected sacrifices, so the selection survives the preview.
            screen.CloseCallback += () => _guiManager.ShowDialog<CreateRareHeroDialog>().Init(DefId, _receiptSacrificeController.GetSelectedSacrifices());
        }

        protected override void OnHeroInfoClicked() {
            ShowReceiptHeroPreview(DefId);
        }

        public override void NextHeroClicked() {
            // The counter wraps around the sorted list. UpdateContent without preselected ids
            // rebuilds both controllers for the new definition.
            SetDef(_sortedDefs[_currentDefIdKeeper.Next()]);
            UpdateContent();
        }

        public override void PrevHeroClicked() {
            SetDef(_sortedDefs[_currentDefIdKeeper.Prev()]);
            UpdateContent();
        }
    }
}
