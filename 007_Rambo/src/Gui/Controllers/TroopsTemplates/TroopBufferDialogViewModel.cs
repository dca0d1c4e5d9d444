/*
 * Base view model for dialogs that edit a troop buffer of squads, hire it, and load it from or
 * save it to named template slots. SetTroopBuffer builds one SquadBufferViewModel per squad and
 * subscribes to the buffer's events, so squads added later also get a view model. Hero and unit
 * changes re-raise CanHire and HireCost. Subclasses supply the title, the hero and unit
 * availability rules and the hire scenario. CanHire is true only when no squad view model reports
 * an unavailable hero or units. LastSlotId records the slot last loaded or saved and is the state
 * carried across a dialog reopen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Data.Heroes;
using Rambo.Gui.Tooltips;
using Rambo.Models;
using Rambo.Scenarios;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public abstract class TroopBufferDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept so that squad view models created after EnableSquadAddButtonsHighlight get the same
        /// highlight state in RefreshSquadBuffer.
        /// </summary>
        private bool _areSquadAddButtonsHighlighted;

        public abstract LocalizedString HelpText { get; }

        public abstract bool IsModified { get; }

        public abstract LocalizedString BodyText { get; }

        public abstract LocalizedString HireButtonText { get; }

        public abstract PlayerResources HireCost { get; }

        protected TroopBuffer TroopBuffer { get; private set; }

        /// <summary>
        /// Id of the slot last loaded or saved; it stays null until then, and while null no slot is
        /// highlighted in the selectors.
        /// </summary>
        protected string LastSlotId { get; set; }

        /// <summary>
        /// False until SetTroopBuffer has given the dialog a buffer.
        /// </summary>
        public override bool CanRefreshBindings
        {
            get { return TroopBuffer != null; }
        }

        public IList<SquadBufferViewModel> SquadBufferViewModels { get; private set; }

        public LocalizedString TitleText
        {
            get
            {
                var titleText = GetTitleText();

                if (IsModified)
                {
                    titleText = "troops_templates_manager_title_modified_format".Localize(titleText);
                }

                // The modified format wraps the plain title before upper-casing, so the whole
                // result is upper case.
                return titleText.ToUpper();
            }
        }

        /// <summary>
        /// Subclasses that override this must also override Restore, since Restore casts the state
        /// back to this class's private Memento and any other object throws an
        /// InvalidCastException.
        /// </summary>
        public virtual object State
        {
            get { return new Memento(LastSlotId); }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public bool CanLoadTemplate
        {
            get { return Model.HasSavedTemplate && !IsReadOnly; }
        }

        private LocalizedString NoSavedTemplatesAlertText
        {
            get { return "no_saved_templates".Localize(); }
        }

        public LocalizedString LoadTemplateButtonText
        {
            get { return "load_template".Localize(); }
        }

        /// <summary>
        /// Derived from the alert text, so the hire check and the message shown when it fails
        /// cannot disagree.
        /// </summary>
        public bool CanHire
        {
            get { return GetCantHireAlertText() == null; }
        }

        private LocalizedString HeroesAreUnavailableAlertText
        {
            get { return "killers_are_unavailable".Localize(); }
        }

        private LocalizedString UnitsAreUnavailableAlertText
        {
            get { return "units_are_unavailable".Localize(); }
        }

        public HireScenarioViewModel HireScenarioViewModel { get; private set; }

        protected TroopsTemplatesModel Model
        {
            get { return DataCenter.TroopsTemplates; }
        }

        public LocalizedString AlertText { get; private set; }

        protected TroopBufferDialogViewModel(IViewModelFactory factory) : base(factory)
        {
            SquadBufferViewModels = new List<SquadBufferViewModel>();
        }

        public virtual void Restore(object state)
        {
            Restore((Memento) state);
        }

        private void Restore(Memento memento)
        {
            LastSlotId = memento.LastSlotId;
        }

        private void RemoveTroopBuffer()
        {
            if (TroopBuffer == null)
            {
                return;
            }

            // View models are removed and disposed before unsubscribing, then the buffer is
            // dropped so a second call returns early.
            RemoveSquadBuffers();
            UnsubscribeFromBufferEvents(TroopBuffer);

            TroopBuffer = null;
        }

        protected void SetTroopBuffer(TroopBuffer troopBuffer)
        {
            // Clears the previous buffer's view models and handlers first, so setting the same or
            // another buffer again does not leave duplicate view models or double subscriptions.
            RemoveTroopBuffer();

            TroopBuffer = troopBuffer;

            AddSquadBuffers(TroopBuffer);
            // Subscribing after the view models exist covers the squads already present;
            // OnSquadBufferAdded handles both steps for squads added later.
            SubscribeToBufferEvents(TroopBuffer);
        }

        protected void RefreshSquadBuffers()
        {
            SquadBufferViewModels.ForEach(RefreshSquadBuffer);
        }

        protected virtual void RefreshSquadBuffer(SquadBufferViewModel viewModel)
        {
            viewModel.IsInteractable = !IsReadOnly;
            viewModel.EnableAddButtonsHighlight(_areSquadAddButtonsHighlighted);
        }

        private void RemoveSquadBuffers()
        {
            // Walks backwards so each index passed to ItemRemoved is the position just vacated and
            // the remaining indexes do not shift; each view model is disposed only after observers
            // are told.
            for (var i = SquadBufferViewModels.Count - 1; i >= 0; i--)
            {
                var viewModel = SquadBufferViewModels[i];

                SquadBufferViewModels.RemoveAt(i);
                ItemRemoved(() => SquadBufferViewModels, viewModel, i);

                viewModel.Dispose();
            }
        }

        private void AddSquadBuffers(TroopBuffer troopBuffer)
        {
            foreach (var squadBuffer in troopBuffer)
            {
                AddSquadBuffer(squadBuffer);
            }
        }

        private void AddSquadBuffer(SquadBuffer squadBuffer)
        {
            // The count before adding is the index the new view model will take; for example, with
            // 2 view models the next one gets index 2.
            var squadIndex = SquadBufferViewModels.Count;
            var viewModel = CreateSquadBufferViewModel(squadBuffer, squadIndex);

            // Configured before it is added, so observers first see it already in its interactable
            // and highlight state.
            RefreshSquadBuffer(viewModel);

            SquadBufferViewModels.Add(viewModel);
            ItemAdded(() => SquadBufferViewModels, viewModel, squadIndex);
        }

        private SquadBufferViewModel CreateSquadBufferViewModel(SquadBuffer squadBuffer, int squadIndex)
        {
            var viewModel = CreateChildViewModel<SquadBufferViewModel>();
            // Read-only dialogs skip the subclass watcher, so CreateHeroAvailabilityWatcher is
            // only called for editable ones.
            var heroAvailabilityWatcher = IsReadOnly ? CreateEmptyHeroAvailabilityWatcher() : CreateHeroAvailabilityWatcher();
            var unitsAvailabilityChecker = CreateUnitsAvailabilityChecker();
            viewModel.Init(squadBuffer, squadIndex, heroAvailabilityWatcher, unitsAvailabilityChecker);
            // A squad's availability change only affects CanHire, which OnSquadAvailabilityChanged
            // re-raises.
            viewModel.SquadAvailabilityChanged += OnSquadAvailabilityChanged;
            return viewModel;
        }

        private HeroAvailabilityWatcher CreateEmptyHeroAvailabilityWatcher()
        {
            var emptyHeroAvailabilityWatcher = new EmptyHeroAvailabilityWatcher();
            // Shares this view model's container with the watcher, as the subclasses do with the
            // watchers and checkers they create.
            ShareContainer(emptyHeroAvailabilityWatcher);
            return emptyHeroAvailabilityWatcher;
        }

        private void OnSquadAvailabilityChanged()
        {
            PropertyChanged(() => CanHire);
        }

        private void SubscribeToBufferEvents(TroopBuffer troopBuffer)
        {
            troopBuffer.SquadBufferAdded += OnSquadBufferAdded;
            troopBuffer.ForEach(SubscribeToSquadBuffer);
        }

        private void SubscribeToSquadBuffer(SquadBuffer squadBuffer)
        {
            squadBuffer.HeroChanged += OnHeroChanged;
            squadBuffer.UnitsChanged += OnUnitsChanged;
        }

        private void OnSquadBufferAdded(SquadBuffer squadBuffer)
        {
            AddSquadBuffer(squadBuffer);
            SubscribeToSquadBuffer(squadBuffer);
        }

        protected virtual void OnHeroChanged(SquadBuffer squadBuffer)
        {
            PropertyChanged(() => CanHire);
        }

        protected virtual void OnUnitsChanged(SquadBuffer squadBuffer)
        {
            // Unit changes can alter both whether hiring is allowed and what it costs; hero
            // changes only raise CanHire.
            PropertyChanged(() => CanHire);
            PropertyChanged(() => HireCost);
        }

        /// <summary>
        /// Builds the predicate used on the hero select screen for a squad whose current hero is
        /// heroId. Non-hero entries get common params with no text, the squad's own hero is marked
        /// as already selected, and every other hero goes to the subclass rule. Example: heroId 5
        /// marks hero 5, while a null heroId matches nothing, not even a hero with id 0.
        /// </summary>
        public Func<HeroData, DisabledHeroCardParams> CreateHeroSelectDisabler(int? heroId)
        {
            var internalDisabler = CreateInternalHeroSelectDisabler(heroId);
            return delegate(HeroData heroData)
            {
                if (heroData == null)
                {
                    return DisabledHeroCardParams.CreateCommonParams(null);
                }

                return heroData.HeroId == (heroId ?? 0) && heroId != null
                    ? DisabledHeroCardParams.CreateCommonParams("hero_is_already_selected".Localize())
                    : internalDisabler(heroData);
            };
        }

        public void Hire()
        {
            // When hiring is blocked only AlertText changes; otherwise a new hire scenario view
            // model is published for the view to start.
            if (!CanHire)
            {
                ChangeProperty(() => AlertText, GetCantHireAlertText());
                return;
            }

            ChangeProperty(() => HireScenarioViewModel, CreateHireScenarioViewModel());
        }

        protected virtual LocalizedString GetCantHireAlertText()
        {
            // Hero unavailability is checked first, so its message wins when both heroes and units
            // are unavailable.
            var hasUnavailableHero = SquadBufferViewModels.Any(buffer => !buffer.IsHeroAvailable);
            if (hasUnavailableHero)
            {
                return HeroesAreUnavailableAlertText;
            }

            var hasUnavailableUnits = SquadBufferViewModels.Any(buffer => !buffer.AreUnitsAvailable);
            if (hasUnavailableUnits)
            {
                return UnitsAreUnavailableAlertText;
            }

            // Null means hiring is allowed; CanHire depends on this.
            return null;
        }

        public TroopSlotSelectorViewModel GetSelectorLoadViewModel()
        {
            var viewModel = CreateChildViewModel<LoadTroopSlotSelectorViewModel>();
            HighlightLastSlot(viewModel);
            // Picking a slot loads its template into the buffer through LoadTemplate.
            viewModel.SlotSelected += LoadTemplate;
            return viewModel;
        }

        private void HighlightLastSlot(TroopSlotSelectorViewModel viewModel)
        {
            if (LastSlotId == null)
            {
                return;
            }

            viewModel.HighlightSlot(LastSlotId);
        }

        private void LoadTemplate(string slotId)
        {
            // The slot id must exist in the templates model; the template is applied to the
            // current buffer, then the slot is remembered and the subclass hook runs.
            var slot = Model[slotId];
            var template = slot.LoadTemplate();
            TroopBuffer.Apply(template);
            LastSlotId = slotId;
            OnTemplateLoaded(template);
        }

        public void OnLoadTemplateClicked()
        {
            // Only shows the no-templates alert; loading itself goes through the selector from
            // GetSelectorLoadViewModel.
            if (!CanLoadTemplate)
            {
                ChangeProperty(() => AlertText, NoSavedTemplatesAlertText);
            }
        }

        protected virtual void OnTemplateLoaded(TroopTemplate template)
        {
        }

        public TroopSlotSelectorViewModel GetSelectorSaveViewModel()
        {
            var viewModel = CreateChildViewModel<SaveTroopSlotSelectorViewModel>();
            HighlightLastSlot(viewModel);
            viewModel.SlotSelected += SaveCurrentBufferAsTemplate;
            return viewModel;
        }

        private void SaveCurrentBufferAsTemplate(string slotId)
        {
            var slot = Model[slotId];
            slot.SaveTemplate(TroopBuffer);
            LastSlotId = slotId;
            // Saving can make HasSavedTemplate true, so CanLoadTemplate is raised.
            PropertyChanged(() => CanLoadTemplate);
            OnTemplateSaved();
        }

        protected virtual void OnTemplateSaved()
        {
        }

        public abstract HeroActionData CreateSelectHeroActionData(int? heroId);

        protected abstract Func<HeroData, DisabledHeroCardParams> CreateInternalHeroSelectDisabler(int? heroId);

        protected abstract HeroAvailabilityWatcher CreateHeroAvailabilityWatcher();

        protected abstract UnitsAvailabilityChecker CreateUnitsAvailabilityChecker();

        protected void EnableSquadAddButtonsHighlight(bool isEnabled)
        {
            // Stored first so view models added later pick it up in RefreshSquadBuffer.
            _areSquadAddButtonsHighlighted = isEnabled;

            foreach (var viewModel in SquadBufferViewModels)
            {
                viewModel.EnableAddButtonsHighlight(isEnabled);
            }
        }

        protected override void OnDispose()
        {
            // Detaches the buffer handlers; UnsubscribeFromBufferEvents returns early when no
            // buffer was ever set.
            UnsubscribeFromBufferEvents(TroopBuffer);

            base.OnDispose();
        }

        private void UnsubscribeFromBufferEvents(TroopBuffer troopBuffer)
        {
            if (troopBuffer == null)
            {
                return;
            }

            troopBuffer.SquadBufferAdded -= OnSquadBufferAdded;

            foreach (var squadBuffer in troopBuffer)
            {
                squadBuffer.HeroChanged -= OnHeroChanged;
                squadBuffer.UnitsChanged -= OnUnitsChanged;
            }
        }

        protected abstract LocalizedString GetTitleText();

        protected abstract HireScenarioViewModel CreateHireScenarioViewModel();

        /// <summary>
        /// Base state carried through State and Restore, holding only the last slot id.
        /// </summary>
        private class Memento
        {
            public readonly string LastSlotId;

            public Memento(string lastSlotId)
            {
                LastSlotId = lastSlotId;
            }
        }
    }
}
