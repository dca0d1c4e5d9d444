using haxe.root;

namespace evtedor {
	/// <summary>
	/// Tutorial stage ids (the keys of defs.tutorial) that the rules and the client name in code.
	/// </summary>
	public class ReservedTutorId {
		public const string FinalStage = "final0";
		public const string ShieldOff = "shieldOff0";
		public const string Boost1 = "boost1";
		public const string HeroFuse = "heroFuse0";
		public const string HeroAbilities0 = "heroAbilities0";
		public const string Clan3Chat = "clan3Chat";
		public const string NpcChainsMain0 = "npcChainsMain0";
		public const string NpcChainsMain1 = "npcChainsMain1";
		public const string NpcChainsMain2 = "npcChainsMain2";
		public const string NpcChainRecover0 = "npcChainRecover0";
		public const string NpcChainRecover1 = "npcChainRecover1";
		public const string SpeedupUnitsPurchaseByVideo = "speedupUnitsPurchaseByVideo";
		public const string SpeedupUnitsTrainingByVideo = "speedupUnitsTrainingByVideo";
		public const string LockHero = "lockHero0";
		public const string ExpCard = "expCard0";
		public const string HeroFilters = "heroFilters0";
		public const string MineLost = "mineLost0";
		public const string RealPlayerOnGlobalMap = "realPlayer0";
		public const string Strengthen = "strengthen0";

		/// <summary>
		/// The stages that teach an ability; each names it in args.action.
		/// </summary>
		public static readonly Array<string> actionTutors = new Array<string>(new string[]{"action0", "action1", "action2", "action3"});

		/// <summary>
		/// The stages that teach a unit; each names it in args.unit.
		/// </summary>
		public static readonly Array<string> unitTutorials = new Array<string>(new string[]{"unit0", "unit1", "unit2", "unit3"});
	}
}
