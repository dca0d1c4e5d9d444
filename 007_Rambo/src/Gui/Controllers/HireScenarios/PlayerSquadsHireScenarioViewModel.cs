/*
 * View model behind the player squad hire scenario. When the container is set, it loads the player
 * squads buffer and clears the finished flag. The scenario then reads its checks and either shows
 * the strengthen dialog built here or calls UseDefaultHireCommand; HireTroop runs whichever
 * command ends up stored. The command's completion sets IsHireFinished, which the scenario polls,
 * and SquadsCentralPoint afterwards gives the camera target.
 */
using System;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public class PlayerSquadsHireScenarioViewModel : HireScenarioViewModel
    {
        private PlayerSquadsHireCommand _hireCommand;
        
        public PlayerSquadsHireScenarioViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        /// <summary>
        /// True only on the map the player primarily owns; the scenario throws when this is false.
        /// </summary>
        public bool IsPlayerLocation { get { return DataCenter.MapModel.IsPrimaryOwnedMap(); } }

        public bool AreTrainingGroundsAvailable
        {
            get
            {
                // Only grounds whose item id is in the buffer count. When none match, All returns
                // true, so an empty selection counts as available.
                var trainingGrounds = DataCenter.MapModel.GetMapItems<TrainingGroundModel>()
                    .Where(model => TroopBuffer.Contains(model.ItemId));

                return trainingGrounds.All(model => Logic.Queries.IsGroundAvailableForTraining(model.ItemId));
            }
        }

        public LocalizedString ConfirmPartialHiringTitleText
        {
            get { return "attention".Localize(); }
        }

        public LocalizedString ConfirmPartialHiringBodyText
        {
            get { return "confirm_partial_hiring_body".Localize(); }
        }

        public LocalizedString ConfirmPartialHiringYesText
        {
            get { return "yes_button".Localize(); }
        }

        public LocalizedString ConfirmPartialHiringNoText
        {
            get { return "no_button".Localize(); }
        }

        public HireStrengthenSquadsDialogViewModel UnitsDialogViewModel
        {
            // Each read builds a new child dialog view model with fresh event subscriptions.
            get { return CreateUnitsDialogViewModel(); }
        }

        public bool IsUnitsHireRequired { get { return GetIsUnitsHireRequired(); } }

        public bool IsHireCommandSelected { get { return _hireCommand != null; } }

        public bool IsHireFinished { get; private set; }

        public Vector3 SquadsCentralPoint { get { return GetSquadsCentralPoint(); } }

        public bool SubscriptionWindowOpened { get; private set; }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            IsHireFinished = false;

            var playerSquadsBuffer = Use<ITroopBufferProvider>().PlayerSquadsBuffer;
            SetTroopBuffer(playerSquadsBuffer);
        }
        
        public void HireTroop()
        {
            // Runs whichever command was stored by the dialog event or by UseDefaultHireCommand;
            // that command's callback is what sets IsHireFinished.
            _hireCommand.Hire(OnHireCommandFinished);
        }

        private void OnHireCommandFinished()
        {
            IsHireFinished = true;
        }

        protected override PlacingHeroScenarioViewModelBase CreatePlacingHeroScenarioViewModel(int heroId)
        {
            var viewModel = CreateChildViewModel<PlayerSquadsPlacingHeroScenarioViewModel>();
            viewModel.Init(heroId, DataCenter.HeroesModel.GetHeroAction(heroId));
            return viewModel;
        }

        private bool GetIsUnitsHireRequired()
        {
            var squadBuffer = TroopBuffer;
            // Returns true as soon as one squad's training ground can be strengthened with that
            // squad's unit type, and false only when none can.
            foreach (var squad in squadBuffer)
            {
                var ground = GetTrainingGround(squad.SquadId);
                if (ground.CanStrengthenSquad(squad.UnitDefId))
                    return true;
            }

            return false;
        }

        private TrainingGroundModel GetTrainingGround(int id)
        {
            return DataCenter.MapModel.GetMapItem<TrainingGroundModel>(id);
        }
        
        private HireStrengthenSquadsDialogViewModel CreateUnitsDialogViewModel()
        {
            var viewModel = CreateChildViewModel<HireStrengthenSquadsDialogViewModel>();
            // The dialog reports the chosen command through this event; if the event never fires,
            // IsHireCommandSelected stays false.
            viewModel.HireCommandSelected += OnHireCommandSelected;
            viewModel.SubscriptionWindowOpened += () => SubscriptionWindowOpened = true;
            return viewModel;
        }

        private void OnHireCommandSelected(HireStrengthenSquadsDialogViewModel viewModel, PlayerSquadsHireCommand hireCommand)
        {
            SetHireCommand(hireCommand);
        }

        private void SetHireCommand(PlayerSquadsHireCommand hireCommand)
        {
            _hireCommand = hireCommand;
        }

        public void UseDefaultHireCommand()
        {
            var command = new DefaultPlayerSquadsHireCommand(false);
            // The command resolves its buffer and shared logic from its container, so it must
            // share this container before Hire runs.
            ShareContainer(command);
            SetHireCommand(command);
        }

        /// <summary>
        /// Averages the slot positions of the buffered squads' training grounds: two squads on
        /// slots at (0, 0, 0) and (4, 0, 2) give (2, 0, 1).
        /// </summary>
        private Vector3 GetSquadsCentralPoint()
        {
            var result = Vector3.zero;
            var trainingGroundsCount = 0;
            foreach (var squad in TroopBuffer)
            {
                var squadId = squad.SquadId;
                var trainingGround = DataCenter.MapModel.GetMapItem<TrainingGroundModel>(squadId);
                var slotPosition = DataCenter.LocationView.LevelLocation.GetSlotPosition(trainingGround.SlotId).position;
                result += slotPosition;
                ++trainingGroundsCount;
            }

            result /= (float) trainingGroundsCount;

            return result;
        }
    }
}
