/*
 * Gathers game-wide tuning values from one dynamic object in a single constructor pass and exposes
 * each one as a read-only property. Numbers come through getField_f and are either kept as doubles
 * or cast to int. Strings and booleans go through Runtime converters, and nested objects are
 * handed to their own definition classes, which parse their own parts. Two raw arrays are copied
 * into typed C# arrays with the same back-to-front loop. No key here has a presence check, and
 * every getter only returns the field stored during construction.
 */
namespace lanvetor.rambo.defData
{
	using haxe.lang;
	
	public class CommonVariablesDef
	{
		/// <summary>
		/// Keys are read in ordinal name order. No assignment reads a field that an earlier one
		/// set, so reordering the statements leaves the stored values unchanged.
		/// </summary>
		public CommonVariablesDef(object value)
		{
			// Double-typed keys like this one keep fractions as getField_f returns them, with no
			// rounding.
			_battleSpeedUpHQHealth = Runtime.getField_f(value, "battleSpeedUpHQHealth", 469880303, true);
			// The int cast truncates toward zero, so a configured 2.8 becomes 2 and -1.5 becomes
			// -1. Integer keys therefore need whole numbers to keep their meaning.
			_battlesWithoutMicrocontrol = ((int) (Runtime.getField_f(value, "battlesWithoutMicrocontrol", 888313286, true)) );
			_changeEnemyNewMineChance = Runtime.getField_f(value, "changeEnemyNewMineChance", 948785039, true);
			_changeEnemyPeriod = Runtime.getField_f(value, "changeEnemyPeriod", 832924121, true);
			_changeEnemyPeriodForMines = Runtime.getField_f(value, "changeEnemyPeriodForMines", 221716912, true);
			_changeNpcPeriod = Runtime.getField_f(value, "changeNpcPeriod", 1759800882, true);
			// The nested object is parsed by its own constructor, which builds the whole reward
			// dictionary before this constructor moves on.
			_clearTransientMapItemDebrisValues = new CommonVariablesDef_clearTransientMapItemDebrisValues(Runtime.getField(value, "clearTransientMapItemDebrisValues", 320448111, true));
			_collectStatueDuration = Runtime.getField_f(value, "collectStatueDuration", 1135773154, true);
			_defaultHeroSacrificeExp = ((int) (Runtime.getField_f(value, "defaultHeroSacrificeExp", 2033867623, true)) );
			// Strings are converted with Runtime.toString before they are stored, so the field is
			// typed string whatever runtime type the raw value carries.
			_defaultRegion = Runtime.toString(Runtime.getField(value, "defaultRegion", 2063963285, true));
			_defenderHeroHealthModifier = Runtime.getField_f(value, "defenderHeroHealthModifier", 273643440, true);
			_deploymentDistanceFromBorder = ((int) (Runtime.getField_f(value, "deploymentDistanceFromBorder", 1923744304, true)) );
			// This object is built through ChildClassFactory, with the full type name passed as a
			// string, instead of with new. The result is cast to RestrictionsDef, so an object of
			// an unrelated type makes this constructor throw InvalidCastException.
			_enableTemporaryMissionsRestriction = ((RestrictionsDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", Runtime.getField(value, "enableTemporaryMissionsRestriction", 48479927, true))) );
			_exchangeTimeFactor = Runtime.getField_f(value, "exchangeTimeFactor", 843075775, true);
			_exchangeTimePow = Runtime.getField_f(value, "exchangeTimePow", 1111052200, true);
			// Wrapped in FacebookRewardDef like the other nested objects; this class keeps only
			// the wrapper, not the raw object.
			_facebookReward = new FacebookRewardDef(Runtime.getField(value, "facebookReward", 1157337941, true));
			_fusionGrowth = Runtime.getField_f(value, "fusionGrowth", 2050703211, true);
			_globalUpdateTimeOffset = Runtime.getField_f(value, "globalUpdateTimeOffset", 1562243692, true);
			_heroRentBanner = Runtime.toString(Runtime.getField(value, "heroRentBanner", 100646431, true));
			_heroSacrificeExpMultiplier = Runtime.getField_f(value, "heroSacrificeExpMultiplier", 1583440807, true);
			_levelGrowth = Runtime.getField_f(value, "levelGrowth", 1664102635, true);
			// Parsing goes two levels deeper here: CommonLocalesDef wraps its
			// defenceHeroesRemovedReasons object, which in turn reads two strings.
			_locales = new CommonLocalesDef(Runtime.getField(value, "locales", 767988377, true));
			// The raw value is cast to haxe.root.Array, so a looseBlockers value that is not an
			// array throws InvalidCastException. An empty array gives a zero-length LooseBlocker
			// array, not null.
			global::haxe.root.Array blockerArray = ((global::haxe.root.Array) (Runtime.getField(value, "looseBlockers", 1572281975, true)) );
			// Sized from the source length up front, so the loop below fills every slot exactly
			// once.
			LooseBlocker[] blockers = new LooseBlocker[blockerArray.length];
			int blockerIndex = blockerArray.length;
			// The post-decrement test fills the array from the end. With 3 entries, the condition
			// sees 3, 2 and 1, and the body writes indices 2, 1 and 0. The result keeps the source
			// order even though the elements are built last first.
			while (( (blockerIndex--) > 0 )) {
				blockers[blockerIndex] = new LooseBlocker(blockerArray.__get(blockerIndex));
			}
			// Assigned only after the loop finishes, so the field never holds a partly filled
			// array.
			_looseBlockers = blockers;
			_manuallyReplaceContractDelay = Runtime.getField_f(value, "manuallyReplaceContractDelay", 567627824, true);
			_maxBaseSpawnAfterTutor = ((int) (Runtime.getField_f(value, "maxBaseSpawnAfterTutor", 1578230976, true)) );
			// These count and length limits all pass through the same truncating cast, so a
			// configured 50.0 is stored as 50.
			_maxBattleReportsCount = ((int) (Runtime.getField_f(value, "maxBattleReportsCount", 1030396972, true)) );
			_maxChatMessageLenght = ((int) (Runtime.getField_f(value, "maxChatMessageLenght", 1510689385, true)) );
			_maxChatMessagesCount = ((int) (Runtime.getField_f(value, "maxChatMessagesCount", 1594523431, true)) );
			_maxDailyContractsCount = ((int) (Runtime.getField_f(value, "maxDailyContractsCount", 325242211, true)) );
			_maxHeroTombs = ((int) (Runtime.getField_f(value, "maxHeroTombs", 1745056581, true)) );
			_maxRandomSkillLevel = ((int) (Runtime.getField_f(value, "maxRandomSkillLevel", 1069775066, true)) );
			_maxRateUsShowTimes = ((int) (Runtime.getField_f(value, "maxRateUsShowTimes", 1698818567, true)) );
			_milliSecondsBeetwenIndicatorsAutoSwap = Runtime.getField_f(value, "milliSecondsBeetwenIndicatorsAutoSwap", 614767042, true);
			_minEnergyGainMultiplier = Runtime.getField_f(value, "minEnergyGainMultiplier", 307400314, true);
			_minTributeAmount = ((int) (Runtime.getField_f(value, "minTributeAmount", 2014564085, true)) );
			_minUnitMoveSpeedup = ((int) (Runtime.getField_f(value, "minUnitMoveSpeedup", 1128891643, true)) );
			_minUnitShootSpeedup = ((int) (Runtime.getField_f(value, "minUnitShootSpeedup", 754113497, true)) );
			_minUpgradeSkillLevel = ((int) (Runtime.getField_f(value, "minUpgradeSkillLevel", 16252925, true)) );
			_mineRewardRandomSpread = Runtime.getField_f(value, "mineRewardRandomSpread", 1592271448, true);
			_mineTriggerInterval = ((int) (Runtime.getField_f(value, "mineTriggerInterval", 1486395722, true)) );
			_rateUsShowCooldown = Runtime.getField_f(value, "rateUsShowCooldown", 1044551750, true);
			_replaceTemporaryMissionDelay = Runtime.getField_f(value, "replaceTemporaryMissionDelay", 492577268, true);
			_skipMissionCostCoef = Runtime.getField_f(value, "skipMissionCostCoef", 676988839, true);
			global::haxe.root.Array speedupArray = ((global::haxe.root.Array) (Runtime.getField(value, "speedupValues", 241470244, true)) );
			double[] speedups = new double[speedupArray.length];
			int speedupIndex = speedupArray.length;
			// With two source values, the loop converts index 1 first and then index 0.
			while (( (speedupIndex--) > 0 )) {
				speedups[speedupIndex] = Runtime.toDouble(speedupArray.__get(speedupIndex));
			}
			_speedupValues = speedups;
			// Stored as a plain bool, not Nullable<bool> as in the perk type definition, so
			// readers only ever see true or false.
			_useSwipingIndicators = Runtime.toBool(Runtime.getField(value, "useSwipingIndicators", 1990554772, true));
			_videoOfferResponeTimeout = Runtime.getField_f(value, "videoOfferResponeTimeout", 700497644, true);
			_videoOfferSpawnTime = new VideoOfferSpawnTimeDef(Runtime.getField(value, "videoOfferSpawnTime", 219521159, true));
			_videoOffersEnabled = Runtime.toBool(Runtime.getField(value, "videoOffersEnabled", 178723951, true));
		}
		/// <summary>
		/// The constructor replaces the initial default of every one of the 48 fields below. All of
		/// them are protected and are set only in that constructor here, so the values stay fixed
		/// for the object's life unless a subclass writes them.
		/// </summary>
		protected double _battleSpeedUpHQHealth = default(double);
		protected double _mineRewardRandomSpread = default(double);
		protected RestrictionsDef _enableTemporaryMissionsRestriction = default(RestrictionsDef);
		protected CommonLocalesDef _locales = default(CommonLocalesDef);
		protected int _battlesWithoutMicrocontrol = default(int);
		protected double _changeEnemyNewMineChance = default(double);
		protected LooseBlocker[] _looseBlockers = default(LooseBlocker[]);
		protected double _changeEnemyPeriod = default(double);
		protected double _changeEnemyPeriodForMines = default(double);
		protected double _changeNpcPeriod = default(double);
		protected CommonVariablesDef_clearTransientMapItemDebrisValues _clearTransientMapItemDebrisValues = default(CommonVariablesDef_clearTransientMapItemDebrisValues);
		protected double _collectStatueDuration = default(double);
		protected int _defaultHeroSacrificeExp = default(int);
		protected string _defaultRegion = default(string);
		protected double _defenderHeroHealthModifier = default(double);
		protected int _deploymentDistanceFromBorder = default(int);
		protected double _exchangeTimeFactor = default(double);
		protected double _exchangeTimePow = default(double);
		protected FacebookRewardDef _facebookReward = default(FacebookRewardDef);
		protected double _fusionGrowth = default(double);
		protected double _globalUpdateTimeOffset = default(double);
		protected string _heroRentBanner = default(string);
		protected double _heroSacrificeExpMultiplier = default(double);
		protected double _levelGrowth = default(double);
		protected int _maxBaseSpawnAfterTutor = default(int);
		protected int _maxBattleReportsCount = default(int);
		protected int _maxChatMessageLenght = default(int);
		protected int _maxChatMessagesCount = default(int);
		protected int _maxDailyContractsCount = default(int);
		protected int _maxHeroTombs = default(int);
		protected int _maxRandomSkillLevel = default(int);
		protected int _maxRateUsShowTimes = default(int);
		protected double _milliSecondsBeetwenIndicatorsAutoSwap = default(double);
		protected double _minEnergyGainMultiplier = default(double);
		protected int _minTributeAmount = default(int);
		protected int _minUnitMoveSpeedup = default(int);
		protected int _minUnitShootSpeedup = default(int);
		protected int _minUpgradeSkillLevel = default(int);
		protected double _manuallyReplaceContractDelay = default(double);
		protected int _mineTriggerInterval = default(int);
		protected double _rateUsShowCooldown = default(double);
		protected double _replaceTemporaryMissionDelay = default(double);
		protected double _skipMissionCostCoef = default(double);
		protected double[] _speedupValues = default(double[]);
		protected bool _useSwipingIndicators = default(bool);
		protected double _videoOfferResponeTimeout = default(double);
		protected VideoOfferSpawnTimeDef _videoOfferSpawnTime = default(VideoOfferSpawnTimeDef);
		protected bool _videoOffersEnabled = default(bool);
	    /// <summary>
	    /// Each public property forwards to a protected, non-virtual getter. A subclass therefore
	    /// cannot change what these properties return by declaring its own getter; it can only
	    /// change the protected fields.
	    /// </summary>
	    public bool videoOffersEnabled { get {return _get_videoOffersEnabled();}}
	    public VideoOfferSpawnTimeDef videoOfferSpawnTime { get {return _get_videoOfferSpawnTime();}}
	    public double videoOfferResponeTimeout { get {return _get_videoOfferResponeTimeout();}}
	    public bool useSwipingIndicators { get {return _get_useSwipingIndicators();}}
	    public double[] speedupValues { get {return _get_speedupValues();}}
	    public double skipMissionCostCoef { get {return _get_skipMissionCostCoef();}}
	    public double replaceTemporaryMissionDelay { get {return _get_replaceTemporaryMissionDelay();}}
	    public double rateUsShowCooldown { get {return _get_rateUsShowCooldown();}}
	    public int mineTriggerInterval { get {return _get_mineTriggerInterval();}}
	    public double mineRewardRandomSpread { get {return _get_mineRewardRandomSpread();}}
	    public int minUpgradeSkillLevel { get {return _get_minUpgradeSkillLevel();}}
	    public int minUnitShootSpeedup { get {return _get_minUnitShootSpeedup();}}
	    public int minUnitMoveSpeedup { get {return _get_minUnitMoveSpeedup();}}
	    public int minTributeAmount { get {return _get_minTributeAmount();}}
	    public double minEnergyGainMultiplier { get {return _get_minEnergyGainMultiplier();}}
	    public double milliSecondsBeetwenIndicatorsAutoSwap { get {return _get_milliSecondsBeetwenIndicatorsAutoSwap();}}
	    public int maxRateUsShowTimes { get {return _get_maxRateUsShowTimes();}}
	    public int maxRandomSkillLevel { get {return _get_maxRandomSkillLevel();}}
	    public int maxHeroTombs { get {return _get_maxHeroTombs();}}
	    public int maxDailyContractsCount { get {return _get_maxDailyContractsCount();}}
	    public int maxChatMessagesCount { get {return _get_maxChatMessagesCount();}}
	    public int maxChatMessageLenght { get {return _get_maxChatMessageLenght();}}
	    public int maxBattleReportsCount { get {return _get_maxBattleReportsCount();}}
	    public int maxBaseSpawnAfterTutor { get {return _get_maxBaseSpawnAfterTutor();}}
	    public double manuallyReplaceContractDelay { get {return _get_manuallyReplaceContractDelay();}}
	    public LooseBlocker[] looseBlockers { get {return _get_looseBlockers();}}
	    public CommonLocalesDef locales { get {return _get_locales();}}
	    public double levelGrowth { get {return _get_levelGrowth();}}
	    public double heroSacrificeExpMultiplier { get {return _get_heroSacrificeExpMultiplier();}}
	    public string heroRentBanner { get {return _get_heroRentBanner();}}
	    public double globalUpdateTimeOffset { get {return _get_globalUpdateTimeOffset();}}
	    public double fusionGrowth { get {return _get_fusionGrowth();}}
	    public FacebookRewardDef facebookReward { get {return _get_facebookReward();}}
	    public double exchangeTimePow { get {return _get_exchangeTimePow();}}
	    public double exchangeTimeFactor { get {return _get_exchangeTimeFactor();}}
	    /// <summary>
	    /// Typed as RestrictionsDef to match the cast applied to the factory result.
	    /// </summary>
	    public RestrictionsDef enableTemporaryMissionsRestriction { get {return _get_enableTemporaryMissionsRestriction();}}
	    public int deploymentDistanceFromBorder { get {return _get_deploymentDistanceFromBorder();}}
	    public double defenderHeroHealthModifier { get {return _get_defenderHeroHealthModifier();}}
	    public string defaultRegion { get {return _get_defaultRegion();}}
	    public int defaultHeroSacrificeExp { get {return _get_defaultHeroSacrificeExp();}}
	    public double collectStatueDuration { get {return _get_collectStatueDuration();}}
	    public CommonVariablesDef_clearTransientMapItemDebrisValues clearTransientMapItemDebrisValues { get {return _get_clearTransientMapItemDebrisValues();}}
	    public double changeNpcPeriod { get {return _get_changeNpcPeriod();}}
	    public double changeEnemyPeriodForMines { get {return _get_changeEnemyPeriodForMines();}}
	    public double changeEnemyPeriod { get {return _get_changeEnemyPeriod();}}
	    public double changeEnemyNewMineChance { get {return _get_changeEnemyNewMineChance();}}
	    public int battlesWithoutMicrocontrol { get {return _get_battlesWithoutMicrocontrol();}}
	    public double battleSpeedUpHQHealth { get {return _get_battleSpeedUpHQHealth();}}
		
		/// <summary>
		/// Every getter below returns its field unchanged, with no copying or conversion, so
		/// callers see exactly the int or double typing chosen in the constructor.
		/// </summary>
		protected double _get_battleSpeedUpHQHealth() {return _battleSpeedUpHQHealth;}
		
		protected int _get_battlesWithoutMicrocontrol() {return _battlesWithoutMicrocontrol;}
		
		protected double _get_changeEnemyNewMineChance() {return _changeEnemyNewMineChance;}
		
		protected double _get_changeEnemyPeriod() {return _changeEnemyPeriod;}
		
		protected double _get_changeEnemyPeriodForMines() {return _changeEnemyPeriodForMines;}
		
		protected double _get_changeNpcPeriod() {return _changeNpcPeriod;}
		
		protected CommonVariablesDef_clearTransientMapItemDebrisValues _get_clearTransientMapItemDebrisValues() {return _clearTransientMapItemDebrisValues;}
		
		protected double _get_collectStatueDuration() {return _collectStatueDuration;}
		
		protected int _get_defaultHeroSacrificeExp() {return _defaultHeroSacrificeExp;}
		
		protected string _get_defaultRegion() {return _defaultRegion;}
		
		protected double _get_defenderHeroHealthModifier() {return _defenderHeroHealthModifier;}
		
		protected int _get_deploymentDistanceFromBorder() {return _deploymentDistanceFromBorder;}
		
		protected RestrictionsDef _get_enableTemporaryMissionsRestriction() {return _enableTemporaryMissionsRestriction;}
		
		protected double _get_exchangeTimeFactor() {return _exchangeTimeFactor;}
		
		protected double _get_exchangeTimePow() {return _exchangeTimePow;}
		
		protected FacebookRewardDef _get_facebookReward() {return _facebookReward;}
		
		protected double _get_fusionGrowth() {return _fusionGrowth;}
		
		protected double _get_globalUpdateTimeOffset() {return _globalUpdateTimeOffset;}
		
		protected string _get_heroRentBanner() {return _heroRentBanner;}
		
		protected double _get_heroSacrificeExpMultiplier() {return _heroSacrificeExpMultiplier;}
		
		protected double _get_levelGrowth() {return _levelGrowth;}
		
		protected CommonLocalesDef _get_locales() {return _locales;}
		
		/// <summary>
		/// Returns the stored array itself, not a copy, and _get_speedupValues does the same. A
		/// caller that writes into either array changes what every later reader sees.
		/// </summary>
		protected LooseBlocker[] _get_looseBlockers() {return _looseBlockers;}
		
		protected double _get_manuallyReplaceContractDelay() {return _manuallyReplaceContractDelay;}
		
		protected int _get_maxBaseSpawnAfterTutor() {return _maxBaseSpawnAfterTutor;}
		
		protected int _get_maxBattleReportsCount() {return _maxBattleReportsCount;}
		
		protected int _get_maxChatMessageLenght() {return _maxChatMessageLenght;}
		
		protected int _get_maxChatMessagesCount() {return _maxChatMessagesCount;}
		
		protected int _get_maxDailyContractsCount() {return _maxDailyContractsCount;}
		
		protected int _get_maxHeroTombs() {return _maxHeroTombs;}
		
		protected int _get_maxRandomSkillLevel() {return _maxRandomSkillLevel;}
		
		protected int _get_maxRateUsShowTimes() {return _maxRateUsShowTimes;}
		
		protected double _get_milliSecondsBeetwenIndicatorsAutoSwap() {return _milliSecondsBeetwenIndicatorsAutoSwap;}
		
		protected double _get_minEnergyGainMultiplier() {return _minEnergyGainMultiplier;}
		
		protected int _get_minTributeAmount() {return _minTributeAmount;}
		
		protected int _get_minUnitMoveSpeedup() {return _minUnitMoveSpeedup;}
		
		protected int _get_minUnitShootSpeedup() {return _minUnitShootSpeedup;}
		
		protected int _get_minUpgradeSkillLevel() {return _minUpgradeSkillLevel;}
		
		protected double _get_mineRewardRandomSpread() {return _mineRewardRandomSpread;}
		
		protected int _get_mineTriggerInterval() {return _mineTriggerInterval;}
		
		protected double _get_rateUsShowCooldown() {return _rateUsShowCooldown;}
		
		protected double _get_replaceTemporaryMissionDelay() {return _replaceTemporaryMissionDelay;}
		
		protected double _get_skipMissionCostCoef() {return _skipMissionCostCoef;}
		
		protected double[] _get_speedupValues() {return _speedupValues;}
		
		protected bool _get_useSwipingIndicators() {return _useSwipingIndicators;}
		
		protected double _get_videoOfferResponeTimeout() {return _videoOfferResponeTimeout;}
		
		protected VideoOfferSpawnTimeDef _get_videoOfferSpawnTime() {return _videoOfferSpawnTime;}
		
		/// <summary>
		/// Returns the bool converted once by Runtime.toBool in the constructor; reading it does no
		/// further conversion.
		/// </summary>
		protected bool _get_videoOffersEnabled() {return _videoOffersEnabled;}
	
	}
}
