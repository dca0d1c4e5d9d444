/*
 * Holds the state behind the NPC chain troop dialog: a troop buffer for one chain, seeded from
 * that chain's saved squads when the provider returns it empty. Init must run first, because
 * ChainId drives the hire cost, the availability checks, the hire scenario and the squad model
 * lookup. Unit or hero edits recompute whether the buffer differs from the saved squads and
 * whether the troop is fully staffed, then raise change notices for the hire button. A Memento
 * pairs the base state with the chain id so that Restore can rebuild the model. Init subscribes to
 * tutorial stage changes, and OnDispose removes that subscription.
 */
using Elravan.Locale;
using evtedor;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Controllers.TroopsTemplates;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using RSG;
using lanvetor;
using SquadBuffer = Rambo.Models.SquadBuffer;
using TroopBuffer = Rambo.Models.TroopBuffer;

namespace Rambo.Gui.Controllers
{
	public class NpcChainUnitsDialogViewModel : TroopBufferDialogViewModel
	{
	    private bool isTroopStaffed;
	    


		#region Properties
		public string ChainId { get; private set; }

	    public override LocalizedString HelpText => "npcchain_squads_window_tooltip".Localize();
	    public override LocalizedString BodyText => "npcchain_units_dialog_subtitle_hint".Localize();

	    public override LocalizedString HireButtonText => "apply".Localize();
	    public override PlayerResources HireCost => DataCenter.NpcChainsModel.GetHireCost(ChainId, TroopBuffer);

	    /// <summary>
	    /// When saved squads exist, the dialog counts as modified if the buffer no longer equals
	    /// them. With no saved squads, any content in the buffer counts as a change.
	    /// </summary>
	    public override bool IsModified => !SquadsModel.IsEmpty ? !TroopBuffer.Equals(SquadsModel, true) : !TroopBuffer.IsEmpty;
	    public override object State => new Memento(base.State, ChainId);

	    SquadsModel SquadsModel => DataCenter.NpcChainsModel.Squads[ChainId];

		bool IsTutorialDone => Logic.Queries.IsTutorDone(TutorialStageName);


		public bool IsReadyForTutorial { get; private set; }

		static readonly string TutorialStageName = ReservedTutorId.NpcChainsMain1;
		#endregion


		#region UI properties
	    public LocalizedString FooterText => "npcchain_units_warning".Localize();
	    LocalizedString NotStaffedAlertText => "npcchain_squads_change_not_ready_hint".Localize();
		#endregion


		#region Factory method
		public NpcChainUnitsDialogViewModel(IViewModelFactory factory) : base(factory) {}
		#endregion


		#region Methods
		public void Init(string chainId)
	    {
		    ChainId = chainId;

		    var troopBuffer = GetTroopBuffer();
		    SetTroopBuffer(troopBuffer);

		    RefreshIsTroopStaffed();

		    EnableSquadAddButtonsHighlight(IsTutorialDone);
		    Logic.Data.self.tutorialStagesDone.ItemChanged += OnTutorialStageDone;
		    // Set after the buffer is seeded and staffing is computed, so a tutorial start request
		    // only passes once the data is in place.
		    IsReadyForTutorial = true;
		    AllPropertiesChanged();
	    }

	    TroopBuffer GetTroopBuffer()
	    {
		    var troopBuffer = Use<ITroopBufferProvider>().GetNpcChainBuffer(ChainId);
		    // An empty buffer from the provider is filled from the saved squads, so the dialog
		    // opens on the current setup.
		    if (troopBuffer.IsEmpty)
			    troopBuffer.Init(SquadsModel);
		    return troopBuffer;
	    }

	    void OnTutorialStageDone(string stageId, bool? isDone)
	    {
		    // isDone is nullable, and only an explicit true for this stage turns the highlight on.
		    if (stageId == TutorialStageName && isDone == true)
			    EnableSquadAddButtonsHighlight(true);
	    }

	    public override void Restore(object state)
		{
			Restore((Memento) state);
		}
		void Restore(Memento memento)
		{
			// The base state is restored first, then Init reloads the chain data and re-raises
			// every property.
			base.Restore(memento.BaseMemento);
			Init(memento.ChainId);
		}

		public void TryStartTutorial()
		{
			if (IsTutorialDone || !IsReadyForTutorial)
				return;

			Logic.Commands.StartTutorialStage(TutorialStageName);
		}
		#endregion


		#region TroopBufferDialogViewModel implementation
		protected override HeroAvailabilityWatcher CreateHeroAvailabilityWatcher()
		{
			var watcher = new NpcChainHeroAvailabilityWatcher(ChainId);
			ShareContainer(watcher);
			return watcher;
		}

		protected override UnitsAvailabilityChecker CreateUnitsAvailabilityChecker()
		{
			var watcher = new NpcChainUnitsAvailabilityChecker(ChainId);
			ShareContainer(watcher);
			return watcher;
		}

		protected override LocalizedString GetTitleText()
		{
			return "npcchain_units_dialog_title".Localize();
		}

		public override HeroActionData CreateSelectHeroActionData(int? heroId)
		{
			return new HeroActionData
			       {
				       Type = HeroActionType.Select,
				       ShowChests = false,
				       ShowAddHero = false,
				       ShowHeroBoostConsumables = false,
				       HeroSelectText = "npcchain_units_choose_hero",
				       HeroComparer = new NpcChainHeroComparer(TroopBuffer, heroId)
			       };
		}
		protected override System.Func<HeroData, DisabledHeroCardParams> CreateInternalHeroSelectDisabler(int? heroId)
		{
			// One watcher serves every card. Each call sets the hero and reads the params at once,
			// so a result reflects only the latest hero.
			var availChecker = CreateHeroAvailabilityWatcher();
			return heroData =>
			       {
				       availChecker.SetHero(heroData.HeroId);
				       return availChecker.DisabledHeroCardParams;
			       };
		}

		protected override HireScenarioViewModel CreateHireScenarioViewModel()
		{
			var model = Use<IViewModelFactory>().CreateViewModel<NpcChainHireScenarioViewModel>();
			model.Init(ChainId);
			return model;
		}


		protected override void OnUnitsChanged(SquadBuffer squadBuffer)
		{
			base.OnUnitsChanged(squadBuffer);

			RefreshIsModified();
			RefreshIsTroopStaffed();
		}

		protected override void OnHeroChanged(SquadBuffer squadBuffer)
		{
			base.OnHeroChanged(squadBuffer);

			RefreshIsModified();
			RefreshIsTroopStaffed();
		}

		private void RefreshIsModified()
		{
			PropertyChanged(() => IsModified);
			PropertyChanged(() => TitleText);
		}

		private void RefreshIsTroopStaffed()
		{
			// Cached because GetCantHireAlertText reads the flag without recomputing it.
			isTroopStaffed = DataCenter.NpcChainsModel.IsTroopStaffed(TroopBuffer);
			PropertyChanged(() => CanHire);
		}

		protected override LocalizedString GetCantHireAlertText()
		{
			// An understaffed troop takes priority over the base class's reasons for the alert
			// text.
			if (!isTroopStaffed)
				return NotStaffedAlertText;

			return base.GetCantHireAlertText();
		}

		protected override void OnDispose()
		{
			// Unsubscribes before base disposal so the tutorial data event no longer points at
			// this view model.
			Logic.Data.self.tutorialStagesDone.ItemChanged -= OnTutorialStageDone;
			base.OnDispose();
		}
	    #endregion


		class Memento
		{
			public readonly object BaseMemento;
			public readonly string ChainId;

			public Memento(object baseMemento, string chainId)
			{
				BaseMemento = baseMemento;
				ChainId = chainId;
			}
		}

	}
}
