/*
 * Gives the placing scenarios what they need to know about a hero's current assignment, plus the
 * localized dialog texts. Init must run first, because almost every member reads HeroId or
 * CurrentHeroActionData. The lock checks combine the action type with rules from the clan manager
 * and the NPC chain model. LookAtHeroScenarioViewModel picks a look-at view model by action type,
 * which shows where the hero is now.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.LookAtHeroScenarios;
using Rambo.Models;
using Rambo.Utils;
using lanvetor.rambo.modules.npcChains.npcChainQueries;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
	public abstract class PlacingHeroScenarioViewModelBase : ViewModelBase
	{
		public int HeroId { get; private set; }
		protected HeroActionData CurrentHeroActionData { get; private set; }
		public bool IsHeroFree { get { return CurrentHeroActionData.Type == HeroActionType.Free; } }
		/// <summary>
		/// A carrier hero is locked only when the player's clan map restriction forbids removing
		/// carrier heroes.
		/// </summary>
		public bool IsHeroLockedByClanWar { get { return CurrentHeroActionData.Type == HeroActionType.Carrier && !DataCenter.ClanManager.GetSelfMapRestriction().CanRemoveCarrierHeroes(true); } }

		public bool IsHeroLockedByNpcChain
		{
			get
			{
				// An NPC-chain hero is locked when the model forbids changing squads for the chain
				// the hero is in.
				return CurrentHeroActionData.Type == HeroActionType.NpcChain && !DataCenter.NpcChainsModel.CanChangeSquads(Logic.Queries.NpcChain.GetHeroStatus(HeroId).chainDefId);
			}
		}
		/// <summary>
		/// Every level may be null. The lookup uses the player's user id, not HeroId.
		/// </summary>
		public bool IsClanWarHeroDead { get { return Logic.Clan != null && Logic.Clan.war != null && Logic.Clan.war.deadHeroes != null && Logic.Clan.war.deadHeroes.ContainsKey(Logic.Data.self.userId); } }

		public LocalizedString LockedByClanWarDialogTitle { get { return "hero_locked_during_war_title".Localize(); } }
		/// <summary>
		/// The time left until war end, in milliseconds, is formatted and put into the text.
		/// </summary>
		public LocalizedString LockedByClanWarDialogText { get { var leftTimeInMs = DataCenter.ClanManager.GetWarEndTimeLeft(); var leftTimeString = Converter.MsToFormatedString(leftTimeInMs); return "hero_locked_during_war".Localize(leftTimeString); } }
		/// <summary>
		/// The dead-hero case says close, because the base scenario then wires no look-at.
		/// </summary>
		public LocalizedString LockedByClanWarDialogButtonText { get { return (IsClanWarHeroDead ? "close_button" : "goto_button").Localize(); } }
		public LocalizedString LockedByNpcChainDialogTitle { get { return "hero_locked_by_npc_chain_dialog_title".Localize(); } }
		public LocalizedString LockedByNpcChainDialogText { get { return "hero_locked_by_npc_chain_dialog_text".Localize(); } }
		public LocalizedString LockedByNpcChainDialogButtonText { get { return "goto_button".Localize(); } }
		public LocalizedString ReassignDialogTitle { get { return "hero_already_busy_label".Localize(); } }
		/// <summary>
		/// The key comes from the action type, with the hero's localized name as argument.
		/// </summary>
		public LocalizedString ReassignDialogText { get { return GetReassignDialogTextKey().Localize(HeroName); } }
		public LocalizedString HeroName { get { return DataCenter.Defs.heroes[HeroDefId].name.Localize(); } }
		/// <summary>
		/// Reads the player's hero record for HeroId; the defId then selects the hero definition.
		/// </summary>
		string HeroDefId { get { return DataCenter.Data.self.heroes[HeroId].defId; } }
		public LocalizedString ReassignDialogYesText { get { return "goto_button".Localize(); } }
		public LocalizedString ReassignDialogNoText { get { return "change_hero_place_button".Localize(); } }

		/// <summary>
		/// A new view model is built on every read.
		/// </summary>
		public LookAtHeroScenarioViewModel LookAtHeroScenarioViewModel { get { return CreateLookAtHeroScenarioViewModel(); } }

		protected PlacingHeroScenarioViewModelBase(IViewModelFactory factory) : base(factory)
		{
		}

		public void Init(int heroId, HeroActionData currentHeroActionData)
		{
			HeroId = heroId;
			CurrentHeroActionData = currentHeroActionData;
		}

		LookAtHeroScenarioViewModel CreateLookAtHeroScenarioViewModel()
		{
			// Free and any unlisted type throw. Squad needs SquadId, Base and Carrier need
			// MapItemId, Mine needs MapId and MapItemId. A missing nullable value throws on
			// .Value.
			switch (CurrentHeroActionData.Type)
			{
				case HeroActionType.Squad:
					return CreateLookAtPlayerSquadHeroScenarioViewModel();
				case HeroActionType.Base:
					return CreateLookAtPlayerHeroPlaceScenarioViewModel();
				case HeroActionType.Mine:
					return CreateLookAtPlayerMineHeroPlaceScenarioViewModel();
				case HeroActionType.Carrier:
					return CreateLookAtClanHeroPlaceScenarioViewModel();
				case HeroActionType.NpcChain:
					return CreateLookAtNpcChainSquadHeroScenarioViewModel();
				default:
					string message = string.Format("Unsupported HeroActionData: {0}", CurrentHeroActionData);
					throw new System.NotSupportedException(message);
			}
		}

		LookAtHeroScenarioViewModel CreateLookAtPlayerSquadHeroScenarioViewModel()
		{
			var result = CreateScenarioViewModel<LookAtPlayerSquadHeroScenarioViewModel>();
			result.Init(CurrentHeroActionData.SquadId.Value);
			return result;
		}

		LookAtHeroScenarioViewModel CreateLookAtPlayerHeroPlaceScenarioViewModel()
		{
			var result = CreateScenarioViewModel<LookAtPlayerHeroPlaceScenarioViewModel>();
			result.Init(CurrentHeroActionData.MapItemId.Value);
			return result;
		}

		LookAtHeroScenarioViewModel CreateLookAtPlayerMineHeroPlaceScenarioViewModel()
		{
			var result = CreateScenarioViewModel<LookAtPlayerMineHeroPlaceScenarioViewModel>();
			// The mine view model also needs the cell that holds the map, found from the map id.
			string cellId = Logic.Queries.GetCellIdByMapId(CurrentHeroActionData.MapId);
			result.Init(CurrentHeroActionData.MapId, cellId, CurrentHeroActionData.MapItemId.Value);
			return result;
		}

		LookAtHeroScenarioViewModel CreateLookAtClanHeroPlaceScenarioViewModel()
		{
			var result = CreateScenarioViewModel<LookAtClanHeroPlaceScenarioViewModel>();
			result.Init(CurrentHeroActionData.MapItemId.Value);
			return result;
		}

		LookAtHeroScenarioViewModel CreateLookAtNpcChainSquadHeroScenarioViewModel()
		{
			var result = CreateScenarioViewModel<LookAtNpcChainSquadHeroScenarioViewModel>();
			// The hero's chain def id is what the NPC chain view model is set up with.
			result.Init(GetNpcChainEventId());
			return result;
		}

		T CreateScenarioViewModel<T>() where T : class, Elravan.Common.IViewModel
		{
			// Created through the factory taken from Use, not the one given to the constructor.
			return Use<IViewModelFactory>().CreateViewModel<T>();
		}

		string GetNpcChainEventId()
		{
			var chainHeroStatus = Logic.Queries.NpcChain.GetHeroStatus(HeroId);
			return chainHeroStatus.chainDefId;
		}

		string GetReassignDialogTextKey()
		{
			switch (CurrentHeroActionData.Type)
			{
				case HeroActionType.Base:
					return "change_hero_base_place";
				case HeroActionType.Squad:
					return "change_hero_training_place";
				case HeroActionType.Mine:
					return "change_hero_mine_place";
				case HeroActionType.Carrier:
					return "change_hero_carrier_place";
				case HeroActionType.NpcChain:
					return "change_hero_npcchain_place";
				// Unknown types fall back to the base-place text instead of throwing.
				default:
					return "change_hero_base_place";
			}
		}
	}
}
