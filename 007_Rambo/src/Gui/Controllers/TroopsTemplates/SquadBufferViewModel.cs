/*
 * Presents one SquadBuffer, meaning a squad's chosen hero, unit type and unit count, to a
 * SquadBufferView, and reports when the squad's overall availability may have changed. Init wires
 * in the buffer, the slot index, a hero availability watcher and a units checker. It then
 * subscribes to buffer changes, to the squad model's training ground level and to the watcher's
 * event. Hero or units changes raise property notifications for the view and then
 * SquadAvailabilityChanged, so a listener can re-read IsSquadAvailable. Setting a hero or units
 * goes through the buffer, whose change events drive the rest. Disposal disposes the watcher and
 * removes the buffer and squad model handlers.
 */
using System;
using Rambo.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public class SquadBufferViewModel : ViewModelBase
    {
        #region events

        public event Action SquadAvailabilityChanged;

        #endregion

        private SquadBuffer _squadBuffer;
        private int _squadIndex = 0;
        private HeroAvailabilityWatcher _heroAvailabilityWatcher;
        private UnitsAvailabilityChecker _unitsAvailabilityChecker;
        private bool _interactable = true;

        public int SquadId => _squadBuffer.SquadId;

        /// <summary>
        /// Bindings refresh only after Init has supplied a buffer, because most properties below
        /// read _squadBuffer or other fields that Init sets.
        /// </summary>
        public override bool CanRefreshBindings => _squadBuffer != null;

        public SquadBufferViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        /// <summary>
        /// The slot index is zero-based and shown one-based, so index 0 formats as squad 1.
        /// </summary>
        public LocalizedString TitleText => "squad_number_format".Localize((_squadIndex + 1));
        public bool HasHero => _squadBuffer.HasHero;
        public bool HasUnits => _squadBuffer.HasUnits;
        public int? HeroId => _squadBuffer.HeroId;
        public bool IsSquadAvailable => IsHeroAvailable && AreUnitsAvailable;
        public bool IsHeroAvailable => _heroAvailabilityWatcher.IsHeroAvailable;
        public bool AreUnitsAvailable => _unitsAvailabilityChecker.AreUnitsAvailable(UnitDefId);
        public DisabledHeroCardParams DisabledHeroCardParams => _heroAvailabilityWatcher.DisabledHeroCardParams;
        /// <summary>
        /// Passes the buffer's current nullable hero id to the heroes model.
        /// </summary>
        public HeroModel HeroModel => DataCenter.HeroesModel.GetOwnHero(HeroId);
        public string UnitDefId => _squadBuffer.UnitDefId;
        public string UnitsIconName => GetUnitsIconName(UnitDefId);
        public int UnitsAmount => _squadBuffer.UnitsCount;

        /// <summary>
        /// The model is resolved from the data center on every access, so both subscribing and
        /// unsubscribing look it up by SquadId.
        /// </summary>
        private SquadModel SquadModel => DataCenter.SquadsModel.GetModel(SquadId);

        public bool IsInteractable
        {
            get { return _interactable; }
            set
            {
                if (_interactable == value)
                    return;
                
                _interactable = value;
                PropertyChanged(() => IsInteractable);
            }
        }

        public LocalizedString HiddenHeroText
        {
            get;
            private set;
        }

        public bool AreAddButtonsHighlighted
        {
            get;
            private set;
        }

        public void Init(SquadBuffer squadBuffer, int squadIndex, HeroAvailabilityWatcher heroAvailabilityWatcher, UnitsAvailabilityChecker unitsAvailabilityChecker)
        {
            // A view model binds to one buffer for its lifetime, and a second Init throws.
            if (_squadBuffer != null)
                throw new InvalidOperationException("SquadBufferView is already inited");

            _squadIndex = squadIndex;
            _squadBuffer = squadBuffer;
            _heroAvailabilityWatcher = heroAvailabilityWatcher;
            _unitsAvailabilityChecker = unitsAvailabilityChecker;
            
            // The watcher gets the hero before subscription and before AllPropertiesChanged, so
            // the first reads of IsHeroAvailable and DisabledHeroCardParams already reflect this
            // hero.
            _heroAvailabilityWatcher.SetHero(_squadBuffer.HeroId);
            
            Subscribe();
            
            AllPropertiesChanged();
        }

        private void Subscribe()
        {
            SubscribeToSquadBufferChanges();
            SubscribeToSquadEvents();
            _heroAvailabilityWatcher.HeroAvailabilityChanged += OnHeroAvailabilityChanged;
        }

        private void SubscribeToSquadBufferChanges()
        {
            _squadBuffer.HeroChanged += OnHeroChanged;
            _squadBuffer.UnitsChanged += OnUnitsChanged;
        }

        private void OnHeroChanged(SquadBuffer buffer)
        {
            // The watcher must learn the new id before availability is re-read, otherwise the view
            // would show the previous hero's state.
            _heroAvailabilityWatcher.SetHero(HeroId);
            PropertyChanged(() => HasHero);
            
            UpdateHeroAvailability();
        }
        
        private void OnUnitsChanged(SquadBuffer buffer)
        {
            PropertyChanged(() => HasUnits);
            PropertyChanged(() => UnitsIconName);
            PropertyChanged(() => UnitsAmount);

            UpdateUnitsAvailability();
        }

        private void SubscribeToSquadEvents()
        {
            SquadModel.TrainingGroundLevelChanged += OnTrainingGroundLevelChanged;
        }

        private void OnTrainingGroundLevelChanged()
        {
            // A level change is surfaced only as a new units amount notification.
            PropertyChanged(() => UnitsAmount);
        }

        private void OnHeroAvailabilityChanged()
        {
            UpdateHeroAvailability();
        }

        private void UpdateHeroAvailability()
        {
            PropertyChanged(() => IsHeroAvailable);
            UpdateSquadAvailability();
        }

        private void UpdateUnitsAvailability()
        {
            PropertyChanged(() => AreUnitsAvailable);
            UpdateSquadAvailability();
        }

        private void UpdateSquadAvailability()
        {
            // Raised after every hero or units availability notification, even when the combined
            // value did not change.
            if (SquadAvailabilityChanged != null)
                SquadAvailabilityChanged();
        }

        private string GetUnitsIconName(string unitDefId)
        {
            // An empty slot has no unit type, so no icon name is produced.
            if (unitDefId == null)
                return null;

            int unitLevel = GetUnitsLevel(unitDefId);
            // The icon is taken from a provider built with the unit's researched level from
            // ResearchModel.
            var unitInfo = new UnitDefInfoProvider(unitDefId, unitLevel, Logic);
            return unitInfo.Icon;
        }

        private int GetUnitsLevel(string unitDefId)
        {
            return DataCenter.ResearchModel.GetUnitLevel(unitDefId);
        }
        
        public void SetUnits(string unitDefId)
        {
            _squadBuffer.SetUnits(unitDefId);
        }

        internal void InitHeroCard(HeroCardInfoMediator heroCard)
        {
            // Requires a hero in the buffer, because Value throws when HeroId is null, and the
            // view calls this only when HasHero is true.
            heroCard.InitOwnedHero(Logic, DataCenter, _squadBuffer.HeroId.Value); 
        }

        public void SetHero(int? heroId)
        {
            _squadBuffer.SetHero(heroId);
        }

        public void EnableAddButtonsHighlight(bool isEnabled)
        {
            this.ChangeProperty(() => AreAddButtonsHighlighted, isEnabled);
        }
            
        protected override void OnDispose()
        {
            // The watcher may be absent if Init never ran.
            if (_heroAvailabilityWatcher != null)
                _heroAvailabilityWatcher.Dispose();
            
            Unsubscribe();
            SquadAvailabilityChanged = null;
            base.OnDispose();
        }

        private void Unsubscribe()
        {
            if (_squadBuffer != null)
                UnsubscribeFromSquadBufferEvents();
            
            if (_squadBuffer != null)
                UnsubscribeFromSquadEvents();
        }

        private void UnsubscribeFromSquadBufferEvents()
        {
            _squadBuffer.HeroChanged -= OnHeroChanged;
            _squadBuffer.UnitsChanged -= OnUnitsChanged;
        }

        private void UnsubscribeFromSquadEvents()
        {
            SquadModel.TrainingGroundLevelChanged -= OnTrainingGroundLevelChanged;
        }

        public void ResetHiddenHeroState()
        {
            this.ChangeProperty(() => HiddenHeroText, null);
        }

        public void HideHero(LocalizedString text)
        {
            this.ChangeProperty(() => HiddenHeroText, text);
        }
    }
}
