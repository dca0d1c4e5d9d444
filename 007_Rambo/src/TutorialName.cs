/// <summary>
/// Holds tutorial stage identifiers as compile-time string constants, grouped by feature: clan
/// start and finish, the last main stage, clan war, shield, hero fuse, clan chat, boost, craft,
/// equipment cell, NPC chains and their recovery, hero abilities, and speeding up unit purchase or
/// training by video. Being const, each value is copied into the code that uses it at compile time.
/// Some names differ from their values, such as heroAbilities holding "heroAbilities0" and
/// FuseHeroTutorialStageId holding "heroFuse0".
/// </summary>
public static class TutorialName
{
	public const string _tutorialClanStartStage 				= "clan1";
	public const string _tutorialClanFinishStage				= "clan2";
	public const string _lastTutorStage 						= "stage10";

	public const string clanWar3                                = "clanWar3";
	public const string clanWar0                                = "clanWar0";

	public const string shieldOff0                              = "shieldOff0";
    public const string FuseHeroTutorialStageId                 = "heroFuse0";

	public const string clan3_chat                              = "clan3-chat";

	public const string boost1                                  = "boost1";
	public const string craft1                                  = "craft1";
	public const string openEquipCell0                          = "openEquipCell0";

	public const string npcChainsMain0                          = "npcChainsMain0";
	public const string npcChainsMain1                          = "npcChainsMain1";
	public const string npcChainsMain2                          = "npcChainsMain2";

	public const string npcChainRecover0                        = "npcChainRecover0";
	public const string npcChainRecover1                        = "npcChainRecover1";

	public const string heroAbilities                           = "heroAbilities0";

	public const string speedupUnitsPurchaseByVideo             = "speedupUnitsPurchaseByVideo";
	public const string speedupUnitsTrainingByVideo             = "speedupUnitsTrainingByVideo";
}
