/*
 * View model for the clan war troop dialog. CurrentAttackIndex picks one of a fixed number of
 * attack slots, and changing it restores that slot's last loaded template id, swaps in the slot's
 * troop buffer and raises change notifications. ClanManager supplies the attack counts. Indexes
 * below the used count are read-only and are matched to clan battle reports, which are gathered in
 * OnContainerSet. Indexes above it are available or unavailable depending on the attacks
 * remaining. Initialize or Restore sets the starting index and buffer, and State and Restore
 * round-trip a private Memento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Elravan.Locale;
using Elravan.Server;
using evtedor;
using Rambo.Battle.Initialization;
using Rambo.Extension;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Controllers.TroopsTemplates;
using Rambo.Gui.Data;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using TroopBuffer = Rambo.Models.TroopBuffer;
using SquadBuffer = Rambo.Models.SquadBuffer;

namespace Rambo.Gui.Controllers
{
	public class ClanWarTroopDialogViewModel : TroopBufferDialogViewModel
	{
		/// <summary>
		/// Zero-based attack slot. Initialize writes it directly, bypassing the setter's range
		/// check and change handling.
		/// </summary>
		private int _currentAttackIndex;

		/// <summary>
		/// Attack index to the template slot id last loaded for it. OnTemplateLoaded fills it and
		/// ResetLastSlotId reads it back.
		/// </summary>
		private IDictionary<int, string> _loadedSlots = new Dictionary<int, string>();

		/// <summary>
		/// One entry per attack index, null where no report matched. It stays null until
		/// OnContainerSet.
		/// </summary>
		private List<BattleReport> _battleReports;
		#region Provider Properties
		private ClanManager ClanManager
		{
			get { return DataCenter.ClanManager; }
		}

		private ClanWarDef Defs
		{
			get
			{
				return Logic.Defs.clanWar;
			}
		}

		private IEnumerable<int> SelectedHeroes
		{
			get { return ClanManager.GetSelectedHeroes(); }
		}

		private IEnumerable<int> UsedHeroes
		{
			get { return ClanManager.GetUsedHeroes(); }
		}

		private int MaxAttacksCount
		{
			get { return Defs.maxAttacksCount; }
		}

		private int UsedAttacksCount
		{
			get { return ClanManager.GetUsedAttacks(Logic.Data.self.userId); }
		}

		private int RemainingAttacksCount
		{
			get { return ClanManager.GetRemainingAttacks(Logic.Data.self.userId); }
		}

		private int TotalAttackCount
		{
			// Indexes below this sum can still be attacked. For example, 1 used plus 2 remaining
			// gives 3, so index 3 of a 4-slot war is Unavailable.
			get { return UsedAttacksCount + RemainingAttacksCount; }
		}
		#endregion


		public ClanWarTroopDialogViewModel(IViewModelFactory factory)
			: base(factory)
		{
		}

		public override bool IsReadOnly
		{
			// Once a slot's attack is spent, its squads can no longer be edited.
			get { return IsAttackUsed(CurrentAttackIndex); }
		}

		public override object State
		{
			// The Memento holds the same dictionary instance as _loadedSlots, so templates loaded
			// later also appear in it.
			get { return new Memento(_currentAttackIndex, _loadedSlots, base.State); }
		}

		public override LocalizedString HelpText
		{
			get { return "clan_squads_window_tooltip".Localize(); }
		}

		public override LocalizedString BodyText
		{
			get { return null; }
		}

		public override LocalizedString HireButtonText
		{
			get { return "clan_war_hire_button".Localize(); }
		}

		public override PlayerResources HireCost
		{
			get
			{
				// The buffer is flattened to nested string dictionaries so the recruit query can
				// price it for the current attack.
				Dictionary<string, Dictionary<string, string>> clanTroopBuffer = TroopBuffer.ToDictionary(new SimplifiedTroopBufferConverter());
				var recruitCost = Logic.Queries.CalculateClanWarTroopRecruit(_currentAttackIndex, clanTroopBuffer);
				return PlayerResources.Create(recruitCost);
			}
		}

		public int CurrentAttackIndex
		{
			get { return _currentAttackIndex; }
			set
			{
				// Assigning the same value returns early, so no reload or notifications happen.
				if (_currentAttackIndex == value)
				{
					return;
				}

				// Indexes outside 0 to MaxAttacksCount - 1 throw; with 3 attacks, assigning 3
				// fails.
				if (!value.InRange(0, MaxAttacksCount - 1))
				{
					throw new IndexOutOfRangeException("Invalid index value: " + value);
				}

				_currentAttackIndex = value;
				OnCurrentAttackIndexChanged();
			}
		}

		public IEnumerable<ClanDeployState> AttackStates
		{
			// Yields one state per slot, computed each time the sequence is enumerated.
			get { return Enumerable.Range(0, MaxAttacksCount).Select(GetDeployState); }
		}

		public ClanDeployState CurrentDeployState
		{
			get { return GetDeployState(CurrentAttackIndex); }
		}

		public LocalizedString AttackButtonText
		{
			get { return "accept_button".Localize(); }
		}

		public LocalizedString AddAttackButtonText
		{
			get { return "clan_war_attack_counter_dialog_add_button".Localize(); }
		}

		public LocalizedString ReplayButtonText
		{
			get { return "playback_title".Localize(); }
		}

		public bool IsRemainingTimeVisible
		{
			get
			{
				// Also false when there is no clan or war data, since the default is used.
				return GetFromClanWar(clanWar => !clanWar.IsSecondPeriod());
			}
		}

		public LocalizedString RemainingTimeFormat
		{
			get { return "clan_war_time_remain_until_attacks_available".Localize(); }
		}
		public long FirstStageDuration
		{
			get { return GetFromClanWar(ExtractFirstStageDuration); }
		}

		public long FirstStageTimeLeft
		{
			get { return GetFromClanWar(ExtractFirstStageTimeLeft); }
		}

		public bool IsCurrentAttackResultAvailable
		{
			get
			{
				// HasReport checks only the bounds, so this can be true for a null entry; target
				// and result then come back empty.
				return IsAttackUsed(CurrentAttackIndex) && HasReport(CurrentAttackIndex);
			}
		}

		public LocalizedString CurrentAttackTarget
		{
			get
			{
				BattleReport battleReport;

				if (!TryGetBattleReport(CurrentAttackIndex, out battleReport))
				{
					return LocalizedString.Empty;
				}

				// Carrier battles get a fixed label and base battles show the victim's name. Any
				// other type is logged and shown empty.
				switch (battleReport.type)
				{
					case "clanWarBattleCarrier":
						return "attack_target_carrier".Localize();

					case "clanWarBattleBase":
						return battleReport.victimName.AsLocalized();
						
					default:
						Tracer.LogError(string.Format("Undefined BattleReportType {0}", battleReport.type), TagType.Gui);
						return LocalizedString.Empty;
				}
			}
		}

		public LocalizedString CurrentAttackResult
		{
			get
			{
				BattleReport battleReport;

				if (!TryGetBattleReport(CurrentAttackIndex, out battleReport))
				{
					return LocalizedString.Empty;
				}

				// A carrier battle counts as a victory whatever its success flag says.
				bool victory = battleReport.success || battleReport.IsCarrierBattle();
				string locKey = victory ? "attack_win" : "attack_fail";
				return locKey.Localize();
			}
		}

		public override bool IsModified
		{
			get { return HasChanges(TroopBuffer); }
		}

		public string CurrentMapId
		{
			get { return DataCenter.Data.map.id; }
		}

		public string CurrentOwnerId
		{
			get { return DataCenter.Data.map.owner; }
		}

		public bool HasWorkshop
		{
			get { return DataCenter.Data.self.levels.ContainsKey(ReservedDefId.Workshop); }
		}

		private T GetFromClanWar<T>(Func<ClanWarData, T> selector, T defaultValue = default(T))
		{
			if (Logic.Clan == null || Logic.Clan.war == null)
			{
				return defaultValue;
			}

			return selector(Logic.Clan.war);
		}

		private long ExtractFirstStageDuration(ClanWarData clanWar)
		{
			if (clanWar.IsSecondPeriod())
			{
				return 0;
			}

			// The duration is looked up by the current stage id.
			return (long)Defs.stageDurations[clanWar.stage.id];
		}

		private long ExtractFirstStageTimeLeft(ClanWarData clanWar)
		{
			if (clanWar.IsSecondPeriod())
			{
				return 0;
			}

			var duration = ExtractFirstStageDuration(clanWar);
			// The result is duration minus time until stage end, i.e. time already elapsed. For
			// example, 3600 with the end 600 ahead gives 3000.
			var timeLeft = (long) (clanWar.stage.endTime - Logic.TimeProvider.GetTime());
			return duration - timeLeft;
		}

		public string ClanConsumableDefId
		{
			get { return Logic.Queries.GetClanConsumableDefId(); }
		}

		/// <summary>
		/// Reports are sorted newest first, then indexes are walked from last to first. Each used
		/// index takes the newest matching report not yet taken, and AddFirst keeps index order.
		/// With 3 attacks, 2 used and reports New and Old, the result is [Old, New, null].
		/// </summary>
		private List<BattleReport> GetBattleReports()
		{
			var userId = Logic.Data.self.userId;
			// Logic.Clan is dereferenced without a check, so clan data must be loaded here.
			var clanId = Logic.Clan.id;
			var attackCount = Logic.Queries.GetAttacksCountPerWar();
			var lastIndex = attackCount - 1;
			var clanBattleReports = DataCenter.BattleReportsManager.GetClanBattleReports();

			// The negated comparison sorts by time descending, in place, on the list the manager
			// returned.
			clanBattleReports.Sort((b1, b2) => -b1.time.CompareTo(b2.time));

			var battleReports = new LinkedList<BattleReport>();

			for (var i = lastIndex; i >= 0; i--)
			{
				if (IsAttackUsed(i))
				{
					var found = false;

					foreach (var battleReport in clanBattleReports)
					{
						// The Contains check stops one report from filling two slots.
						if (battleReport.aggressorClanId == clanId && battleReport.aggressorId == userId &&
							!battleReports.Contains(battleReport))
						{
							battleReports.AddFirst(battleReport);
							found = true;

							break;
						}
					}

					if (!found)
					{
						battleReports.AddFirst((BattleReport) null);
					}
				}
				else
				{
					battleReports.AddFirst((BattleReport) null);
				}
			}

			return battleReports.ToList();
		}

		private void ResetBattleReports()
		{
			_battleReports = GetBattleReports();
		}

		private bool IsAttackUsed(int attackIndex)
		{
			// The first UsedAttacksCount indexes count as used.
			return attackIndex < UsedAttacksCount;
		}

		private bool HasReport(int attackIndex)
		{
			// Checks only that the index falls inside the list; the entry itself may be null.
			return _battleReports != null && attackIndex.InRange(0, _battleReports.Count - 1);
		}

		private bool TryGetBattleReport(int attackIndex, out BattleReport battleReport)
		{
			battleReport = null;

			if (!HasReport(attackIndex))
			{
				return false;
			}

			battleReport = _battleReports[attackIndex];
			// A null placeholder entry reports false.
			return battleReport != null;
		}

		private ClanDeployState GetDeployState(int attackIndex)
		{
			if (!IsAttackUsed(attackIndex))
			{
				// With 1 used and 1 remaining, index 1 is Available and index 2 Unavailable.
				return attackIndex < TotalAttackCount ? ClanDeployState.Available : ClanDeployState.Unavailable;
			}

			BattleReport battleReport;

			if (TryGetBattleReport(attackIndex, out battleReport))
			{
				return battleReport.success || battleReport.IsCarrierBattle() ? ClanDeployState.Success : ClanDeployState.Fail;
			}

			// A used attack with no matching report shows as Fail.
			return ClanDeployState.Fail;
		}

		private ClanWarSquadsModel GetSquadsModel(int attackIndex)
		{
			return ClanManager.GetSquadsModel(attackIndex);
		}

		private bool HasChanges(TroopBuffer troopBuffer)
		{
			var squadsModel = GetSquadsModel(CurrentAttackIndex);

			// When the saved squads are empty, any non-empty buffer counts as a change; otherwise
			// the two are compared with Equals.
			return squadsModel.IsEmpty ? !troopBuffer.IsEmpty : !troopBuffer.Equals(squadsModel, false);
		}

		private void ChangeTroopBuffer()
		{
			var troopBuffer = Use<ITroopBufferProvider>().GetClanWarBuffer(CurrentAttackIndex);

			// For a spent attack, edits left in the provider's buffer are reset so the saved
			// squads are shown.
			if (IsReadOnly && HasChanges(troopBuffer))
			{
				Use<ITroopBufferProvider>().ResetClanWarBuffer(CurrentAttackIndex);
			}

			SetTroopBuffer(troopBuffer);
		}

		public void RefreshTroopBuffer()
		{
			Use<ITroopBufferProvider>().RefreshClanWarBuffers(CurrentAttackIndex);
		}

		private void ResetLastSlotId()
		{
			string lastSlotId;
			// Null when no template was loaded for this attack.
			LastSlotId = _loadedSlots.TryGetValue(CurrentAttackIndex, out lastSlotId) ? lastSlotId : null;
		}

		private void OnCurrentAttackIndexChanged()
		{
			// The slot id and buffer are swapped before Refresh so the notifications read the new
			// attack's values.
			ResetLastSlotId();
			ChangeTroopBuffer();

			Refresh();
		}

		public void Refresh()
		{
			RefreshSquadBuffers();

			PropertyChanged(() => TitleText);
			PropertyChanged(() => IsModified);
			PropertyChanged(() => IsReadOnly);
			PropertyChanged(() => CanHire);
			PropertyChanged(() => HireCost);
			PropertyChanged(() => IsCurrentAttackResultAvailable);
			PropertyChanged(() => CurrentAttackTarget);
			PropertyChanged(() => CurrentAttackResult);
			PropertyChanged(() => CurrentDeployState);
		}

		#region Container Share

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			// Until this runs, every report-dependent property returns empty or Fail.
			ResetBattleReports();
		}

		#endregion

		protected override void RefreshSquadBuffer(SquadBufferViewModel viewModel)
		{
			base.RefreshSquadBuffer(viewModel);

			// A hide set for another attack index is cleared before the current squads are
			// rechecked.
			viewModel.ResetHiddenHeroState();

			var squadsModel = GetSquadsModel(CurrentAttackIndex);

			if (squadsModel.IsHeroUnused(viewModel.SquadId))
			{
				viewModel.HideHero("clan_war_hero_unused".Localize());
			}
		}

		protected override HireScenarioViewModel CreateHireScenarioViewModel()
		{
			var vm = Use<IViewModelFactory>().CreateViewModel<ClanWarTroopHireScenarioViewModel>();
			// The hire scenario works on the attack slot currently shown.
			vm.Initialize(CurrentAttackIndex);
			return vm;
		}

		protected override HeroAvailabilityWatcher CreateHeroAvailabilityWatcher()
		{
			HeroAvailabilityWatcher heroAvailabilityWatcher = new ClanWarHeroAvailabilityWatcher();
			ShareContainer(heroAvailabilityWatcher);
			return heroAvailabilityWatcher;
		}

		protected override UnitsAvailabilityChecker CreateUnitsAvailabilityChecker()
		{
			UnitsAvailabilityChecker heroAvailabilityWatcher = new PlayerSquadsUnitsAvailabilityChecker();
			ShareContainer(heroAvailabilityWatcher);
			return heroAvailabilityWatcher;
		}

		protected override LocalizedString GetTitleText()
		{
			// The title shows a one-based attack number.
			return "clan_war_units_title".Localize(CurrentAttackIndex + 1);
		}

		protected override void OnHeroChanged(SquadBuffer squadBuffer)
		{
			base.OnHeroChanged(squadBuffer);
			PropertyChanged(() => IsModified);
			PropertyChanged(() => TitleText);
		}

		protected override void OnUnitsChanged(SquadBuffer squadBuffer)
		{
			base.OnUnitsChanged(squadBuffer);
			PropertyChanged(() => IsModified);
			PropertyChanged(() => TitleText);
		}

		#region Hero action selector

		public delegate void ReplayLoaded(string aggressorName, string replayData);

		/// <summary>
		/// Null gives Select, and a hero already selected or used in the war gives Squad. A hero
		/// locked by the NPC chain gives NpcChain; anything else gives Select.
		/// </summary>
		private HeroActionType HeroActionSelector(HeroData hero)
		{
			if (hero == null)
			{
				return HeroActionType.Select;
			}

			if (SelectedHeroes.Contains(hero.HeroId) || UsedHeroes.Contains(hero.HeroId))
			{
				return HeroActionType.Squad;
			}

			return Logic.Queries.NpcChain.IsHeroLocked(hero.HeroId.ToString()) ? HeroActionType.NpcChain : HeroActionType.Select;
		}

		public override HeroActionData CreateSelectHeroActionData(int? heroId)
		{
			return new HeroActionData
			{
				Type = HeroActionType.Select,
				ShowChests = false,
				ShowAddHero = false,
				ShowHeroBoostConsumables = false,
				HeroSelectText = "clan_war_units_choose_hero",
				HeroComparer = new ClanWarHeroComparer(UsedHeroes, SelectedHeroes, heroId),
				HeroActionTypeSelector = HeroActionSelector
			};
		}

		protected override Func<HeroData, DisabledHeroCardParams> CreateInternalHeroSelectDisabler(int? heroId)
		{
			// One watcher is reused for every card. SetHero changes it before its params are read,
			// so each result reflects only the hero just passed.
			var watcher = CreateHeroAvailabilityWatcher();

			return heroData =>
			{
				watcher.SetHero(heroData.HeroId);
				return watcher.DisabledHeroCardParams;
			};
		}
		#endregion

		protected override void OnTemplateLoaded(TroopTemplate template)
		{
			base.OnTemplateLoaded(template);
			// Remembers the loaded slot per attack so that switching back restores LastSlotId.
			_loadedSlots[CurrentAttackIndex] = LastSlotId;
		}

		public override void Restore(object state)
		{
			Restore((Memento) state);
		}

		private void Restore(Memento memento)
		{
			// The base state is restored first, then the slots. Initialize then reloads the buffer
			// even if the index is unchanged.
			base.Restore(memento.BaseMemento);

			_loadedSlots = memento.LoadedSlots;

			Initialize(memento.AttackIndex);
		}

		private void Initialize(int attackIndex)
		{
			_currentAttackIndex = attackIndex;

			ChangeTroopBuffer();
			AllPropertiesChanged();
		}

		public void Initialize()
		{
			// Starts at the first unused attack, clamped to the last slot; with 3 slots all used,
			// it starts at index 2.
			var index = Math.Min(UsedAttacksCount, MaxAttacksCount - 1);
			Initialize(index);
		}

		public bool TryLoadReplay(ReplayLoaded loadedAction)
		{
			BattleReport report;

			// Returns false without a report or battle id. True means only that the request was
			// started.
			if (!TryGetBattleReport(CurrentAttackIndex, out report) || string.IsNullOrEmpty(report.battleId))
			{
				return false;
			}

			LoadReplayRequest request = new LoadReplayRequest(report.battleId);

			// The callback receives the aggressor name and raw response body; a failure opens the
			// reload-app dialog with a replay error code.
			request.Complete += __ => loadedAction(report.aggressorName, __.ResponseBody);
			request.Error += __ => GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ReplayError, __.ErrorCode), true);
			request.Start();

			return true;
		}

		/// <summary>
		/// Snapshot of attack index, loaded slots and base state, consumed by Restore.
		/// </summary>
		private class Memento
		{
			public readonly int AttackIndex;
			public readonly IDictionary<int, string> LoadedSlots;
			public readonly object BaseMemento;

			public Memento(int attackIndex, IDictionary<int, string> loadedSlots, object baseMemento)
			{
				AttackIndex = attackIndex;
				LoadedSlots = loadedSlots;
				BaseMemento = baseMemento;
			}
		}
	}
}
