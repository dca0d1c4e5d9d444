/*
 * This map building model turns several game-data notifications into one UpdateBoostStatus event.
 * The notifications are a replaced hero boost consumables dictionary, a change to one of its
 * entries, a change in the hero list and a level change. The constructor subscribes to these
 * sources, and Dispose removes the same handlers before the base dispose runs. The model also
 * reports whether a skill reroll sale is active and can start the hero crafting tutorial stage.
 */
using Elravan.Common;

using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

using System;
using System.Collections.Generic;

namespace Rambo.Models
{
    public class MercenaryCenterModel : MapItemModel<MercenaryCenterDef, MercenaryCenterLevelDef>
    {
        public event Action UpdateBoostStatus;
        public bool IsSkillRerandomDiscountAvailable()
        {
            return _dataCenter.SalesModel.GetActiveSkillRerandomSale() != null;
        }
        public MercenaryCenterModel(MapItem item, MercenaryCenterDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
                                    ObstaclesController obstaclesController, IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            _sharedLogic.Data.self.heroBoostConsumablesChanged += OnHeroBoostConsumablesChanged;
            // The consumables dictionary may be null at construction. In that case only the
            // dictionary-changed event is watched until a dictionary is present.
            if(_sharedLogic.Data.self.heroBoostConsumables!=null)
                _sharedLogic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
            _dataCenter.HeroesModel.OnHeroesChanged += OnHeroesChanged;
        }

        public override void Dispose()
        {
            _sharedLogic.Data.self.heroBoostConsumablesChanged -= OnHeroBoostConsumablesChanged;
            if (_sharedLogic.Data.self.heroBoostConsumables != null)
                _sharedLogic.Data.self.heroBoostConsumables.ItemChanged -= OnHeroBoostConsumableChanged;
            _dataCenter.HeroesModel.OnHeroesChanged -= OnHeroesChanged;
            base.Dispose();
        } 

        private void OnHeroesChanged()
        {
            CheckBoostStatusChanged();
        }

        private void OnHeroBoostConsumableChanged(string key, int? value)
        {
            CheckBoostStatusChanged();
        }

        private void OnHeroBoostConsumablesChanged(Dictionary<string, int> consumables)
        {
            // The per-entry handler is attached to the dictionary now held in
            // heroBoostConsumables, which covers the case where it was null when the model was
            // built.
            _sharedLogic.Data.self.heroBoostConsumables.ItemChanged += OnHeroBoostConsumableChanged;
            CheckBoostStatusChanged();
        }

        protected override void OnLevelChanged(int level)
        {
            base.OnLevelChanged(level);
            CheckBoostStatusChanged();
        }

        private void CheckBoostStatusChanged()
        {
            if(UpdateBoostStatus != null)
                UpdateBoostStatus();
        }

        public void TryStartHeroCraftTutorial()
        {
            // The stage starts only when the shared queries allow it and no tutorial is currently
            // active.
            if (_sharedLogic.Queries.CanStartHeroCraftTutorial() && !_dataCenter.Tutorial.IsTutorActive)
                _sharedLogic.Commands.StartTutorialStage("heroCrafting", false, null);
        }
    }
}
