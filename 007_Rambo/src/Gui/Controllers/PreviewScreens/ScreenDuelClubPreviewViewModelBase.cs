/*
 * Builds the shared view model behind the duel club preview screens from init parameters.
 * Subclasses choose the map data, the enemy name and level, and whether energy, power attack and
 * units are shown. Init locates the duel club game by its mini game id, fills the base preview,
 * stores the map data and then sets each property, ending with a change notice for the modifier
 * list, which is rebuilt on every read. When this mini game changes stage or is destroyed, the
 * handlers set StateChanged, which the screen turns into a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Models;
using Rambo.Models.Competition;
using Rambo.Models.Competition.DuelClub;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices.Events;
using Elravan.Locale;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    public abstract class ScreenDuelClubPreviewViewModelBase<TInitParams> : ScreenPreviewViewModel, IScreenDuelClubPreviewViewModel
        where TInitParams : DuelClubPreviewInitParams
    {
        protected abstract bool IsEnergyRequired { get; }
        protected abstract bool IsPowerAttackRequired { get; }

        private static TInitParams _initParams;
        private DuelClubMapData _mapData;
        private string _miniGameId;

        protected ScreenDuelClubPreviewViewModelBase(IViewModelFactory factory) : base(factory) { }

        public bool HasProhibitedUnits { get; protected set; }
        public PowerAttackViewModel PowerAttackViewModel { get; private set; }
        public EnergyViewModel EnergyViewModel { get; private set; }
        public bool UnitsVisible { get; protected set; }
        public bool StateChanged { get; private set; }

        public LocalizedString StateChangedWindowTitle => "error_title".Localize();
        public LocalizedString StateChangedWindowText => "duel_club_state_changed".Localize();
        public LocalizedString StateChangedWindowOkText => "ok_button".Localize();

        public virtual List<DecoratedModifierViewModel> ModifierModels
        {
            get
            {
                // With no current modifiers this returns null, which the screen treats like an
                // empty list and hides the modifier grid.
                if (_mapData.currentModifiers.Count <= 0)
                {
                    return null;
                }

                List<DecoratedModifierViewModel> viewModels = new List<DecoratedModifierViewModel>();
                // Creates one child view model per pair: the key initializes it and the value sets
                // its state. A fresh list is built on every read.
                foreach (var pair in _mapData.GetRelevantModifierState(Model))
                {
                    DecoratedModifierViewModel viewModel = CreateChildViewModel<DecoratedModifierViewModel>();
                    viewModel.Init(pair.Key);
                    viewModel.SetState(pair.Value);
                    viewModels.Add(viewModel);
                }

                return viewModels;
            }
        }

        /// <summary>
        /// Looks up the game by _miniGameId, so it can only be used after Init has stored that id.
        /// </summary>
        protected DuelClubGameModel Model => DataCenter.DuelClubGamesModel[_miniGameId];

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Use<IEventDispatcher>().Subscribe<MiniGameStageChanged>(this, OnMiniGameStageChanged);
            Use<IEventDispatcher>().Subscribe<MiniGameDestroyed>(this, OnMiniGameDestroyed);
        }

        public virtual void Init(TInitParams initParams)
        {
            _initParams = initParams;
            // The id is stored before the calls below because the subclasses' GetEnemyName,
            // GetEnemyLevel and GetMapData reach the game through Model.
            _miniGameId = initParams.MiniGameId;
            Init(GetEnemyName(initParams), GetEnemyLevel(initParams), null, null);
            // Map data must be set before the prohibited-units check and the modifier notice
            // below, since both read it.
            _mapData = GetMapData(initParams);

            ChangeProperty(() => BackType, BackButtonType.Home);
            // Energy and power attack child view models are created only when the subclass
            // requires them; otherwise these properties are left unchanged.
            if (IsEnergyRequired)
            {
                ChangeProperty(() => EnergyViewModel, CreateEnergyViewModel());
            }
            if (IsPowerAttackRequired)
            {
                ChangeProperty(() => PowerAttackViewModel, CreatePowerAttackViewModel(initParams));
            }
            ChangeProperty(() => HasProhibitedUnits, CheckForProhibitedUnits(_mapData.GetActiveModifierIds()));
            ChangeProperty(() => UnitsVisible, GetUnitsVisible());
            // Raises only a change notice; the value comes from the ModifierModels getter, which
            // builds new child view models.
            PropertyChanged(() => ModifierModels);
        }

        protected EnergyViewModel CreateEnergyViewModel()
        {
            EnergyViewModel model = CreateChildViewModel<EnergyViewModel>();
            model.Initialize(_miniGameId);
            return model;
        }

        /// <summary>
        /// Gathers the prohibited unit ids of the given modifiers, skipping modifiers that have
        /// none and dropping duplicates. It then returns true at the first squad whose unit def id
        /// is in that list. For example, modifiers prohibiting [a, b] and [b] give [a, b], and a
        /// squad of b units returns true. An empty modifier list always returns false.
        /// </summary>
        protected bool CheckForProhibitedUnits(List<string> modifiersIds)
        {
            List<string> prohibitedUnits = new List<string>();
            foreach (var modifierId in modifiersIds)
            {
                string[] modifierProhibitedIds = Logic.Defs.battleModifiers[modifierId].modification.prohibitedUnits;
                if(modifierProhibitedIds != null)
                {
                    foreach (var id in modifierProhibitedIds)
                    {
                        if (!prohibitedUnits.Contains(id))
                        {
                            prohibitedUnits.Add(id);
                        }
                    }
                }
            }
            foreach (var squad in GetSquads())
            {
                if (prohibitedUnits.Contains(squad.Squad.units.defId))
                {
                    return true;
                }
            }
            return false;
        }

        public override void TryAttack()
        {
            PowerAttackViewModel.Launch();
        }

        public override void Reinit()
        {
            // Runs the whole Init again with the stored parameters, which creates new energy and
            // power attack child view models where they are required.
            Init(_initParams);
        }

        protected virtual PowerAttackViewModel CreatePowerAttackViewModel(TInitParams initParams)
        {
            PowerAttackViewModel viewModel = CreateChildViewModel<PowerAttackViewModel>();
            viewModel.Initialize(_miniGameId);
            return viewModel;
        }

        protected virtual bool GetUnitsVisible()
        {
            // Units count as visible when at least one squad is not empty; with no squads the
            // result is false.
            return GetSquads().Any(squad => !squad.IsEmpty());
        }

        protected abstract DuelClubMapData GetMapData(TInitParams initParams);
        protected abstract string GetEnemyName(TInitParams initParams);
        protected abstract int? GetEnemyLevel(TInitParams initParams);

        private void OnMiniGameStageChanged(MiniGameStageChanged args)
        {
            // Events for other mini games are ignored. A stage change or the destruction of this
            // game both end in StateChanged being set to true.
            if (args.GameId != _miniGameId)
            {
                return;
            }
            OnMiniGameStateChanged();
        }

        private void OnMiniGameDestroyed(MiniGameDestroyed args)
        {
            if (args.GameId != _miniGameId)
            {
                return;
            }
            OnMiniGameStateChanged();
        }

        private void OnMiniGameStateChanged()
        {
            ChangeProperty(() => StateChanged, true);
        }
    }
}
