namespace evtedor {
	/// <summary>
	/// Def ids the rules and the client name in code.
	/// </summary>
	public class ReservedDefId {
		public const string NarcosClubSubscription = "narcosClub";
		public const string PiggyBankFeature = "piggyBank";
		public const string FreeRecruiting = "freeRecruiting";
		public const string HeroRentFeatureType = "heroRent";
		public const string ResourceInsurance = "resourceInsurance";
		public const string Workshop = "workshop";
		/// <summary>
		/// The ability cards the tutorial gives, one of each slot type (attack, defend, disarm).
		/// </summary>
		public static readonly haxe.root.Array AbilitiesTutorialCards = new haxe.root.Array(new object[]{"tutorialAttackCard", "tutorialDefendCard", "tutorialDisarmCard"});
		public const string BoostHeroCard1 = "boostHeroCard1";
		public const string BoostHeroCard2 = "boostHeroCard2";
		public const string BoostHeroCard3 = "boostHeroCard3";
		public const string BoostHeroCard4 = "boostHeroCard4";
	}
}
