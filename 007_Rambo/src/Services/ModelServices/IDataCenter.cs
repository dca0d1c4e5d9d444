/*
 * Central access point for game models. It exposes the player, map, heroes, squads, research,
 * global map, clan, event, competition, chat and other models, the map and location views,
 * definitions, game data and queries. It is enumerable over ModelBase. It declares the init entry
 * points BeforeSharedLogicInited, InitWithData, OnInitializerDone (with a session id),
 * InitializeMap and Init, along with a DataInited event. Two companion interfaces hold the
 * parameters for building a map model and a map view.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Chat;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Models;
using Rambo.Models.Competition;
using Rambo.Models.Competition.DuelClub;
using Rambo.NpcChain;
using Rambo.Perks;
using Rambo.ServcieContainer;
using Rambo.Social;
using Rambo.Statistic;
using Rambo.Tutorial;
using Rambo.Views.Common;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Services.ModelServices {
	public interface IDataCenter : IModelService, IResettable, IEnumerable<ModelBase> {
        PlayerModel PlayerModel { get; }
        MapModel MapModel { get; }
	    IMapView MapView { get; }
	    LocationView LocationView { get; }
	    GlobalMapView GlobalMapView { get; }
		ClanGlobalMapView ClanGlobalMapView { get; }
		NpcChainGlobalMapView NpcChainGlobalMapView { get; }
		HeroesModel HeroesModel { get; }
	    SquadsModel SquadsModel { get; }
	    ResearchModel ResearchModel { get; }
		GlobalMapModel GlobalMapModel { get; }
	    RestrictionManager RestrictionManager { get; }
        DefData Defs { get; }
        GameData Data { get; }
        QueryAPI Queries { get; }
	    MissionsModel Missions { get; }
	    AchievementsModel Achievements { get; }
	    TutorialModel Tutorial { get; }
		InboxModel InboxModel { get; }
	    /// <summary>
	    /// One of two settable members here, with NpcChainsMediator; every other model is get-only.
	    /// </summary>
	    SalesModel SalesModel { get; set; }
	    BuffModel BuffModel { get; }
		ClanChestModel ClanChestModel { get; }
		HeadhuntingModel HeadhuntingModel { get; }
		ActivitiesModel ActivitiesModel { get; }
		EventsModel EventsModel { get; }
        CompetitionsModel CompetitionsModel { get; }
        DuelClubGamesModel DuelClubGamesModel { get; }
        FreeChestModel FreeChestModel { get; }
        DailyGiftModel DailyGiftModel { get; }
	    ActivatedFeaturesModel ActivatedFeaturesModel { get; }
	    PiggyBankModel PiggyBankModel { get; }
	    CustomColorsModel CustomColorsModel { get; }
	    FreeRecruitingModel FreeRecruiting { get; }
	    AdditionalRewardsModel AdditionalRewardsModel { get; }
	    GameplayHelper GameplayHelper { get; }
		LogicListener StatisticsLogicListener { get; }
		TournamentModel Tournament { get; }
		ChatRoom Chat { get; }
		BattleReportsManager BattleReportsManager { get; }
		NpcChainsModel NpcChainsModel { get; }
		NpcChainsMediator NpcChainsMediator { get; set; }
		GiftModel GiftModel { get; }
		InformersModel InformersModel { get; }
		ClanManager ClanManager { get; }
		PerkManager PerkManager { get; }
		SubscriptionModel SubscriptionModel { get; }
		IOpenChestSequence OpenChestQueue { get; }
		TroopsTemplatesModel TroopsTemplates { get; }

		/// <summary>
		/// DataInited hands its subscribers a GameData.
		/// </summary>
		event Action<GameData> DataInited;

		void BeforeSharedLogicInited();
		void InitWithData();
		void OnInitializerDone(string sessionId);
		/// <summary>
		/// Sets up the map from IMapPreviewParameters.
		/// </summary>
		void InitializeMap(IMapPreviewParameters parameters);
		void Init();
	}

	/// <summary>
	/// Inputs for a map model: location, ambient prefab, stat modifier, map cell, an optional NPC
	/// chain cell, damage source and battle modifier ids.
	/// </summary>
	public interface IMapModelParameters {
		string LocationId { get; }
		string AmbientPrefabId { get; }
		MapItemStatModifier StatModifier { get; }
		string MapCellId { get; }
		int? NpcChainCellId { get; }
	    DamageSource DamageSource { get; }
        List<string> BattleModifierIds { get; }
	}

	/// <summary>
	/// Holds only a flag for whether the map view is read-only.
	/// </summary>
	public interface IMapViewParameters {
		bool ReadOnlyMode { get; }
	}
}
