/*
 * View model for editing the player's own squads as a troop template. Init resets the provider's
 * player squads buffer from the current squads model, while Restore reattaches to the buffer
 * without resetting it. Any hero or unit change marks the dialog modified and saving clears the
 * flag. Loading sets the flag only when the buffer still differs from the template, and the flag
 * feeds TitleText. Every hero and unit is allowed, and HireCost is null.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public class TroopsTemplatesViewModel : TroopBufferDialogViewModel
    {
        private bool _isModified;

        public override LocalizedString HelpText
        {
            get { return "troops_templates_manager_help".Localize(); }
        }

        public override LocalizedString BodyText
        {
            get { return "troops_templates_manager_body".Localize(); }
        }

        public override LocalizedString HireButtonText
        {
            get { return "apply".Localize(); }
        }

        public override object State
        {
            // Wraps the base memento so both the modified flag and the last slot id survive a
            // reopen.
            get { return new Memento(IsModified, base.State); }
        }

        public LocalizedString SaveTemplateButtonText
        {
            get { return "save_template".Localize(); }
        }

        public override PlayerResources HireCost
        {
            get { return null; }
        }

        public override bool IsModified
        {
            get { return _isModified; }
        }

        public TroopsTemplatesViewModel(IViewModelFactory factory) : base(factory) { }

        public void Init()
        {
            var buffer = GetDefaultBuffer();
            SetTroopBuffer(buffer);
            AllPropertiesChanged();
        }

        private TroopBuffer GetDefaultBuffer()
        {
            var buffer = GetTroopBuffer();
            // Clears whatever the provider's buffer held before refilling it from the squads model
            // with maximum unit counts.
            buffer.Clear();
            buffer.Init(DataCenter.SquadsModel);
            buffer.SetMaxUnitsCount();
            return buffer;
        }

        private TroopBuffer GetTroopBuffer()
        {
            return Use<ITroopBufferProvider>().PlayerSquadsBuffer;
        }

        public override void Restore(object state)
        {
            Restore((Memento)state);
        }

        private void Restore(Memento memento)
        {
            // Restores the base state first, so LastSlotId is set before AllPropertiesChanged
            // recomputes the title.
            base.Restore(memento.BaseMemento);

            var buffer = GetTroopBuffer();
            // Unlike Init, the buffer is not cleared here, so it keeps whatever it currently
            // holds.
            SetTroopBuffer(buffer);

            _isModified = memento.IsModified;
            AllPropertiesChanged();
        }

        protected override HeroAvailabilityWatcher CreateHeroAvailabilityWatcher()
        {
            var watcher = new PlayerSquadsHeroAvailabilityWatcher();
            ShareContainer(watcher);
            return watcher;
        }

        protected override UnitsAvailabilityChecker CreateUnitsAvailabilityChecker()
        {
            var checker = new PlayerSquadsUnitsAvailabilityChecker();
            ShareContainer(checker);
            return checker;
        }

        protected override void OnHeroChanged(SquadBuffer squadBuffer)
        {
            base.OnHeroChanged(squadBuffer);

            SetIsModified(true);
        }

        private void SetIsModified(bool isModified)
        {
            _isModified = isModified;
            // The title shows the modified format, so it is re-raised whenever the flag is set.
            PropertyChanged(() => TitleText);
        }

        protected override void OnUnitsChanged(SquadBuffer squadBuffer)
        {
            base.OnUnitsChanged(squadBuffer);

            SetIsModified(true);
        }

        protected override LocalizedString GetTitleText()
        {
            // Example: with LastSlotId null or empty the default title is used; otherwise the slot
            // id goes into the slot name format.
            return string.IsNullOrEmpty(LastSlotId)
                ? "troops_templates_manager_title_default".Localize()
                : "troops_templates_slot_name_format".Localize(LastSlotId);
        }

        public override HeroActionData CreateSelectHeroActionData(int? heroId)
        {
            return new HeroActionData
            {
                Type = HeroActionType.Select,
                ShowHeroes = true,
                ShowHeroBoostConsumables = false,
                ShowChests = false,
                ShowAddHero = false,
                ShowHeroDefs = false,
                HeroComparer = new TroopBufferHeroComparer(TroopBuffer, heroId),
            };
        }

        protected override Func<HeroData, DisabledHeroCardParams> CreateInternalHeroSelectDisabler(int? heroId)
        {
            // Disables no hero beyond the base check for the squad's own hero.
            return delegate(HeroData heroData)
            {
                return DisabledHeroCardParams.CreateCommonParams(null);
            };
        }

        protected override HireScenarioViewModel CreateHireScenarioViewModel()
        {
            return Use<IViewModelFactory>().CreateViewModel<PlayerSquadsHireScenarioViewModel>();
        }

        protected override void OnTemplateLoaded(TroopTemplate template)
        {
            base.OnTemplateLoaded(template);

            // Marks the dialog modified only if the buffer still differs from the template after
            // applying it.
            var isModified = !TroopBuffer.Equals(template);
            SetIsModified(isModified);
        }

        protected override void OnTemplateSaved()
        {
            base.OnTemplateSaved();

            // A just-saved buffer matches its slot, so the flag clears.
            SetIsModified(false);
        }

        private class Memento
        {
            public readonly bool IsModified;
            public readonly object BaseMemento;

            public Memento(bool isModified, object baseMemento)
            {
                IsModified = isModified;
                BaseMemento = baseMemento;
            }
        }
    }
}
