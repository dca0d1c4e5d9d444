/*
 * Holds a battle report parsed from an untyped object and keeps it current through path-based
 * change dispatch. The constructor reads each field present in the input. It converts scalars with
 * Runtime helpers, wraps resource maps in DispatchingDictionary, and builds nested ClanWarInfo,
 * SquadReport and BattleRewardAtStake objects. Dispatch pops the next field name from a stack.
 * With no names left, it replaces that field and raises its Changed event. With names left, it
 * forwards the rest of the path to the nested dispatchable object, or throws for fields that can't
 * be changed in part. An unknown name is pushed back and returns false.
 */
using haxe.lang;

namespace lanvetor.rambo.battleReport
{
	/// <summary>
	/// The report of a battle fought against the player or by the player.
	/// </summary>
	public class BattleReport : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Except for success, every field is guarded by Reflect.hasField, so a missing field
		/// leaves its default: null for strings, nullables, dictionaries, arrays and nested
		/// objects, 0 or 0.0 for plain numbers, and false for plain bools.
		/// </summary>
		public BattleReport(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "battleId"))
			{
				this._battleId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleId", 444777267, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "version"))
			{
				// A null field value becomes a null int? instead of 0. For example, null gives
				// null and 3 gives 3, while a missing field also leaves null. getField is called a
				// second time for the conversion itself.
				this._version = ( (global::haxe.lang.Runtime.getField(value, "version", 2096228120, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "version", 2096228120, true))) );
			}
			
			// success is the one field read without a hasField check. What a missing success turns
			// into therefore depends on what Runtime.getField returns and how toBool converts it.
			this._success = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "success", 944645571, true));
			if (global::haxe.root.Reflect.hasField(value, "unfinished"))
			{
				// unfinished is a nullable bool, so a null input stays null rather than turning
				// into false.
				this._unfinished = ( (global::haxe.lang.Runtime.getField(value, "unfinished", 450001611, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "unfinished", 450001611, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorId"))
			{
				this._aggressorId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "aggressorId", 1839296050, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorName"))
			{
				this._aggressorName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "aggressorName", 785057890, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorClanId"))
			{
				this._aggressorClanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "aggressorClanId", 628839208, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorLevel"))
			{
				// aggressorLevel and aggressorRating are plain ints, so a missing field leaves 0,
				// which looks the same as a real 0.
				this._aggressorLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "aggressorLevel", 515560333, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorRating"))
			{
				this._aggressorRating = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "aggressorRating", 1543028212, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "victimName"))
			{
				this._victimName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "victimName", 261226483, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetType"))
			{
				this._targetType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "targetType", 658083499, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetCellId"))
			{
				this._targetCellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "targetCellId", 1090963534, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetMapId"))
			{
				this._targetMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "targetMapId", 326631558, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "achieveResources"))
			{
				// The map is wrapped in a DispatchingDictionary. Keys pass through unchanged and
				// values go through Runtime.toInt. Because of the wrapper, a later Dispatch with a
				// longer path can be forwarded into this existing dictionary instead of replacing
				// it.
				this._achieveResources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "achieveResources", 1490839380, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "achieveResourcesOverhead"))
			{
				// This is a two-level map. Each outer value is parsed into its own inner
				// DispatchingDictionary of string to int, using the same key and value converters
				// as achieveResources. The inner lambda's parameters shadow the outer k and v
				// names, and the outer v is what each inner dictionary is built from.
				this._achieveResourcesOverhead = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>>((k) => k, (v) => new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), v), global::haxe.lang.Runtime.getField(value, "achieveResourcesOverhead", 160205800, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanAchieveResources"))
			{
				// Parsed the same way as achieveResources, but into a separate dictionary, so the
				// two maps never share entries.
				this._clanAchieveResources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "clanAchieveResources", 1776891722, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "freeSpeedUps"))
			{
				// freeSpeedUps is a plain int array, not a dispatcher, so Dispatch can only
				// replace it as a whole.
				this._freeSpeedUps = global::lanvetor.DataConvert.array<int>(global::haxe.lang.Runtime.getField(value, "freeSpeedUps", 881745213, true), (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "canRevenge"))
			{
				// canRevenge is a plain bool, so a missing field reads as false.
				// successfullRevenge below is nullable and keeps null apart from false.
				this._canRevenge = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "canRevenge", 1178368890, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "successfullRevenge"))
			{
				this._successfullRevenge = ( (global::haxe.lang.Runtime.getField(value, "successfullRevenge", 808238840, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "successfullRevenge", 808238840, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanWarInfo1"))
			{
				// The two clan war infos are separate objects parsed from separate fields. Either
				// one stays null when its field is absent.
				this._clanWarInfo1 = new global::lanvetor.rambo.battleReport.ClanWarInfo(global::haxe.lang.Runtime.getField(value, "clanWarInfo1", 1653125041, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanWarInfo2"))
			{
				this._clanWarInfo2 = new global::lanvetor.rambo.battleReport.ClanWarInfo(global::haxe.lang.Runtime.getField(value, "clanWarInfo2", 1653125042, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "squads"))
			{
				// Each squad entry becomes its own SquadReport, and the input order is kept. Like
				// freeSpeedUps, the array can only be replaced whole later.
				this._squads = global::lanvetor.DataConvert.array<global::lanvetor.rambo.battleReport.SquadReport>(global::haxe.lang.Runtime.getField(value, "squads", 1492251769, true), (v) => new global::lanvetor.rambo.battleReport.SquadReport(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = ( (global::haxe.lang.Runtime.getField(value, "id", 23515, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "id", 23515, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "time"))
			{
				// time is a plain double here, whereas ActionEntry reads its own time as an int.
				this._time = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "time", 1291635725, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "viewed"))
			{
				this._viewed = ( (global::haxe.lang.Runtime.getField(value, "viewed", 1716301316, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "viewed", 1716301316, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetId"))
			{
				this._targetId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "targetId", 1384999308, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetClanId"))
			{
				this._targetClanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "targetClanId", 1100022658, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "targetLevel"))
			{
				// targetLevel is nullable, while aggressorLevel is a plain int, so only the
				// target's level can report "none".
				this._targetLevel = ( (global::haxe.lang.Runtime.getField(value, "targetLevel", 45804659, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetLevel", 45804659, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damage"))
			{
				// damage and points are nullable doubles, so a null input stays null instead of
				// becoming 0.0.
				this._damage = ( (global::haxe.lang.Runtime.getField(value, "damage", 501518447, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = ( (global::haxe.lang.Runtime.getField(value, "points", 1999508003, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorMapId"))
			{
				this._aggressorMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "aggressorMapId", 796387232, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorExp"))
			{
				this._aggressorExp = ( (global::haxe.lang.Runtime.getField(value, "aggressorExp", 2140931686, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "aggressorExp", 2140931686, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorLogo"))
			{
				this._aggressorLogo = ( (global::haxe.lang.Runtime.getField(value, "aggressorLogo", 763573634, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "aggressorLogo", 763573634, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "aggressorMembersCount"))
			{
				this._aggressorMembersCount = ( (global::haxe.lang.Runtime.getField(value, "aggressorMembersCount", 1953782349, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "aggressorMembersCount", 1953782349, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleReward"))
			{
				// battleReward is built as a BattleRewardAtStake. Dispatch can later forward paths
				// into that object instead of replacing it.
				this._battleReward = new global::lanvetor.rambo.gameData.BattleRewardAtStake(global::haxe.lang.Runtime.getField(value, "battleReward", 2141130439, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lostResources"))
			{
				// lostResources is parsed like achieveResources, into its own string-to-int
				// DispatchingDictionary.
				this._lostResources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "lostResources", 1348579681, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lostRating"))
			{
				this._lostRating = ( (global::haxe.lang.Runtime.getField(value, "lostRating", 261674273, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "lostRating", 261674273, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "shieldSave"))
			{
				this._shieldSave = ( (global::haxe.lang.Runtime.getField(value, "shieldSave", 1794300998, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "shieldSave", 1794300998, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "gainedInsurance"))
			{
				this._gainedInsurance = ( (global::haxe.lang.Runtime.getField(value, "gainedInsurance", 444514972, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "gainedInsurance", 444514972, true))) );
			}
			
		}
		
		/// <summary>
		/// Each Changed event is raised from Dispatch right after its field is replaced, with the
		/// new stored value. Construction raises none of them, and C# lets only this class invoke
		/// them.
		/// </summary>
		public event global::System.Action<string> battleIdChanged;
		public string battleId { get { return this._get_battleId(); } }
		protected string _get_battleId() { return this._battleId; }
		
		public event global::System.Action<string> typeChanged;
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public event global::System.Action<int?> versionChanged;
		public int? version { get { return this._get_version(); } }
		protected int? _get_version() { return this._version; }
		
		/// <summary>
		/// success and canRevenge are the only plain bools, so their events carry bool rather than
		/// bool?.
		/// </summary>
		public event global::System.Action<bool> successChanged;
		public bool success { get { return this._get_success(); } }
		protected bool _get_success() { return this._success; }
		
		public event global::System.Action<bool?> unfinishedChanged;
		public bool? unfinished { get { return this._get_unfinished(); } }
		protected bool? _get_unfinished() { return this._unfinished; }
		
		public event global::System.Action<string> aggressorIdChanged;
		public string aggressorId { get { return this._get_aggressorId(); } }
		protected string _get_aggressorId() { return this._aggressorId; }
		
		public event global::System.Action<string> aggressorNameChanged;
		public string aggressorName { get { return this._get_aggressorName(); } }
		protected string _get_aggressorName() { return this._aggressorName; }
		
		public event global::System.Action<string> aggressorClanIdChanged;
		public string aggressorClanId { get { return this._get_aggressorClanId(); } }
		protected string _get_aggressorClanId() { return this._aggressorClanId; }
		
		public event global::System.Action<int> aggressorLevelChanged;
		public int aggressorLevel { get { return this._get_aggressorLevel(); } }
		protected int _get_aggressorLevel() { return this._aggressorLevel; }
		
		public event global::System.Action<int> aggressorRatingChanged;
		public int aggressorRating { get { return this._get_aggressorRating(); } }
		protected int _get_aggressorRating() { return this._aggressorRating; }
		
		public event global::System.Action<string> victimNameChanged;
		public string victimName { get { return this._get_victimName(); } }
		protected string _get_victimName() { return this._victimName; }
		
		public event global::System.Action<string> targetTypeChanged;
		public string targetType { get { return this._get_targetType(); } }
		protected string _get_targetType() { return this._targetType; }
		
		public event global::System.Action<string> targetCellIdChanged;
		public string targetCellId { get { return this._get_targetCellId(); } }
		protected string _get_targetCellId() { return this._targetCellId; }
		
		public event global::System.Action<string> targetMapIdChanged;
		public string targetMapId { get { return this._get_targetMapId(); } }
		protected string _get_targetMapId() { return this._targetMapId; }
		
		/// <summary>
		/// This event fires only when the whole dictionary is replaced. Edits that Dispatch
		/// forwards into the existing dictionary don't raise it, so fine-grained listeners must
		/// subscribe to the dictionary itself.
		/// </summary>
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> achieveResourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> achieveResources { get { return this._get_achieveResources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_achieveResources() { return this._achieveResources; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>>> achieveResourcesOverheadChanged;
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>> achieveResourcesOverhead { get { return this._get_achieveResourcesOverhead(); } }
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>> _get_achieveResourcesOverhead() { return this._achieveResourcesOverhead; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> clanAchieveResourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> clanAchieveResources { get { return this._get_clanAchieveResources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_clanAchieveResources() { return this._clanAchieveResources; }
		
		public event global::System.Action<int[]> freeSpeedUpsChanged;
		/// <summary>
		/// Returns the stored array itself. Writing into it changes the report without raising
		/// freeSpeedUpsChanged.
		/// </summary>
		public int[] freeSpeedUps { get { return this._get_freeSpeedUps(); } }
		protected int[] _get_freeSpeedUps() { return this._freeSpeedUps; }
		
		public event global::System.Action<bool> canRevengeChanged;
		public bool canRevenge { get { return this._get_canRevenge(); } }
		protected bool _get_canRevenge() { return this._canRevenge; }
		
		public event global::System.Action<bool?> successfullRevengeChanged;
		public bool? successfullRevenge { get { return this._get_successfullRevenge(); } }
		protected bool? _get_successfullRevenge() { return this._successfullRevenge; }
		
		public event global::System.Action<global::lanvetor.rambo.battleReport.ClanWarInfo> clanWarInfo1Changed;
		public global::lanvetor.rambo.battleReport.ClanWarInfo clanWarInfo1 { get { return this._get_clanWarInfo1(); } }
		protected global::lanvetor.rambo.battleReport.ClanWarInfo _get_clanWarInfo1() { return this._clanWarInfo1; }
		
		public event global::System.Action<global::lanvetor.rambo.battleReport.ClanWarInfo> clanWarInfo2Changed;
		public global::lanvetor.rambo.battleReport.ClanWarInfo clanWarInfo2 { get { return this._get_clanWarInfo2(); } }
		protected global::lanvetor.rambo.battleReport.ClanWarInfo _get_clanWarInfo2() { return this._clanWarInfo2; }
		
		public event global::System.Action<global::lanvetor.rambo.battleReport.SquadReport[]> squadsChanged;
		public global::lanvetor.rambo.battleReport.SquadReport[] squads { get { return this._get_squads(); } }
		protected global::lanvetor.rambo.battleReport.SquadReport[] _get_squads() { return this._squads; }
		
		public event global::System.Action<int?> idChanged;
		public int? id { get { return this._get_id(); } }
		protected int? _get_id() { return this._id; }
		
		/// <summary>
		/// The event carries a double, matching the field's type, so a subscriber written for
		/// ActionEntry's int time can't be attached here.
		/// </summary>
		public event global::System.Action<double> timeChanged;
		public double time { get { return this._get_time(); } }
		protected double _get_time() { return this._time; }
		
		public event global::System.Action<bool?> viewedChanged;
		public bool? viewed { get { return this._get_viewed(); } }
		protected bool? _get_viewed() { return this._viewed; }
		
		public event global::System.Action<string> targetIdChanged;
		public string targetId { get { return this._get_targetId(); } }
		protected string _get_targetId() { return this._targetId; }
		
		public event global::System.Action<string> targetClanIdChanged;
		public string targetClanId { get { return this._get_targetClanId(); } }
		protected string _get_targetClanId() { return this._targetClanId; }
		
		public event global::System.Action<int?> targetLevelChanged;
		public int? targetLevel { get { return this._get_targetLevel(); } }
		protected int? _get_targetLevel() { return this._targetLevel; }
		
		public event global::System.Action<double?> damageChanged;
		public double? damage { get { return this._get_damage(); } }
		protected double? _get_damage() { return this._damage; }
		
		public event global::System.Action<double?> pointsChanged;
		public double? points { get { return this._get_points(); } }
		protected double? _get_points() { return this._points; }
		
		public event global::System.Action<string> aggressorMapIdChanged;
		public string aggressorMapId { get { return this._get_aggressorMapId(); } }
		protected string _get_aggressorMapId() { return this._aggressorMapId; }
		
		public event global::System.Action<int?> aggressorExpChanged;
		public int? aggressorExp { get { return this._get_aggressorExp(); } }
		protected int? _get_aggressorExp() { return this._aggressorExp; }
		
		public event global::System.Action<int?> aggressorLogoChanged;
		public int? aggressorLogo { get { return this._get_aggressorLogo(); } }
		protected int? _get_aggressorLogo() { return this._aggressorLogo; }
		
		public event global::System.Action<int?> aggressorMembersCountChanged;
		public int? aggressorMembersCount { get { return this._get_aggressorMembersCount(); } }
		protected int? _get_aggressorMembersCount() { return this._aggressorMembersCount; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake> battleRewardChanged;
		public global::lanvetor.rambo.gameData.BattleRewardAtStake battleReward { get { return this._get_battleReward(); } }
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake _get_battleReward() { return this._battleReward; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> lostResourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> lostResources { get { return this._get_lostResources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_lostResources() { return this._lostResources; }
		
		public event global::System.Action<int?> lostRatingChanged;
		public int? lostRating { get { return this._get_lostRating(); } }
		protected int? _get_lostRating() { return this._lostRating; }
		
		public event global::System.Action<bool?> shieldSaveChanged;
		public bool? shieldSave { get { return this._get_shieldSave(); } }
		protected bool? _get_shieldSave() { return this._shieldSave; }
		
		public event global::System.Action<bool?> gainedInsuranceChanged;
		public bool? gainedInsurance { get { return this._get_gainedInsurance(); } }
		protected bool? _get_gainedInsurance() { return this._gainedInsurance; }
		
		/// <summary>
		/// path holds the field names still to walk, with the next on top. value is the raw new
		/// value for the last name in the path. Returns true for any field name it knows. The bool
		/// returned by a nested Dispatch isn't used.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp is true when more names remain under this field. That means the change is meant
			// for something inside the field rather than the field as a whole, and only dictionary
			// and nested-object fields accept it.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "battleId":
				{
					if (!tmp)
					{
						this._battleId = global::haxe.lang.Runtime.toString(value);
						if (this.battleIdChanged != null)
						{
							this.battleIdChanged(this._battleId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: battleId");
					}
				}
				break;
				case "type":
				{
					if (!tmp)
					{
						this._type = global::haxe.lang.Runtime.toString(value);
						if (this.typeChanged != null)
						{
							this.typeChanged(this._type);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: type");
					}
				}
				break;
				case "version":
				{
					if (!tmp)
					{
						// A null value clears version to null instead of being converted. For
						// example, null gives null and 5 gives 5.
						this._version = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.versionChanged != null)
						{
							this.versionChanged(this._version);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: version");
					}
				}
				break;
				case "success":
				{
					if (!tmp)
					{
						// success has no null branch here, so whatever Runtime.toBool makes of the
						// value is stored.
						this._success = global::haxe.lang.Runtime.toBool(value);
						if (this.successChanged != null)
						{
							this.successChanged(this._success);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: success");
					}
				}
				break;
				case "unfinished":
				{
					if (!tmp)
					{
						// The nullable bools keep null apart from false. This mirrors how the
						// constructor reads them.
						this._unfinished = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.unfinishedChanged != null)
						{
							this.unfinishedChanged(this._unfinished);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: unfinished");
					}
				}
				break;
				case "aggressorId":
				{
					if (!tmp)
					{
						this._aggressorId = global::haxe.lang.Runtime.toString(value);
						if (this.aggressorIdChanged != null)
						{
							this.aggressorIdChanged(this._aggressorId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorId");
					}
				}
				break;
				case "aggressorName":
				{
					if (!tmp)
					{
						this._aggressorName = global::haxe.lang.Runtime.toString(value);
						if (this.aggressorNameChanged != null)
						{
							this.aggressorNameChanged(this._aggressorName);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorName");
					}
				}
				break;
				case "aggressorClanId":
				{
					if (!tmp)
					{
						this._aggressorClanId = global::haxe.lang.Runtime.toString(value);
						if (this.aggressorClanIdChanged != null)
						{
							this.aggressorClanIdChanged(this._aggressorClanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorClanId");
					}
				}
				break;
				case "aggressorLevel":
				{
					if (!tmp)
					{
						// aggressorLevel is a plain int, so the value is converted without a null
						// check, unlike the nullable int fields.
						this._aggressorLevel = global::haxe.lang.Runtime.toInt(value);
						if (this.aggressorLevelChanged != null)
						{
							this.aggressorLevelChanged(this._aggressorLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorLevel");
					}
				}
				break;
				case "aggressorRating":
				{
					if (!tmp)
					{
						this._aggressorRating = global::haxe.lang.Runtime.toInt(value);
						if (this.aggressorRatingChanged != null)
						{
							this.aggressorRatingChanged(this._aggressorRating);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorRating");
					}
				}
				break;
				case "victimName":
				{
					if (!tmp)
					{
						this._victimName = global::haxe.lang.Runtime.toString(value);
						if (this.victimNameChanged != null)
						{
							this.victimNameChanged(this._victimName);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: victimName");
					}
				}
				break;
				case "targetType":
				{
					if (!tmp)
					{
						this._targetType = global::haxe.lang.Runtime.toString(value);
						if (this.targetTypeChanged != null)
						{
							this.targetTypeChanged(this._targetType);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetType");
					}
				}
				break;
				case "targetCellId":
				{
					if (!tmp)
					{
						this._targetCellId = global::haxe.lang.Runtime.toString(value);
						if (this.targetCellIdChanged != null)
						{
							this.targetCellIdChanged(this._targetCellId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetCellId");
					}
				}
				break;
				case "targetMapId":
				{
					if (!tmp)
					{
						this._targetMapId = global::haxe.lang.Runtime.toString(value);
						if (this.targetMapIdChanged != null)
						{
							this.targetMapIdChanged(this._targetMapId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetMapId");
					}
				}
				break;
				case "achieveResources":
				{
					if (!tmp)
					{
						// A null value sets the field to null. Any other value is parsed into a
						// new dictionary that replaces the old one, so references taken earlier
						// still point at the old dictionary.
						this._achieveResources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.achieveResourcesChanged != null)
						{
							this.achieveResourcesChanged(this._achieveResources);
						}
					}
					else
					{
						// With names left, the remaining path and the value go to the existing
						// dictionary's own Dispatch. The field itself isn't replaced and
						// achieveResourcesChanged doesn't fire. The field must be non-null here,
						// or the call throws NullReferenceException.
						this.achieveResources.Dispatch(path, value);
					}
				}
				break;
				case "achieveResourcesOverhead":
				{
					if (!tmp)
					{
						// The new outer dictionary parses each of its values into an inner
						// string-to-int dictionary, the same way the constructor does.
						this._achieveResourcesOverhead = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>>((k) => k, (v) => new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), v), value) );
						if (this.achieveResourcesOverheadChanged != null)
						{
							this.achieveResourcesOverheadChanged(this._achieveResourcesOverhead);
						}
					}
					else
					{
						// The remaining path, which may name an outer key and then deeper keys,
						// goes to the outer dictionary's Dispatch. That needs
						// achieveResourcesOverhead to be non-null.
						this.achieveResourcesOverhead.Dispatch(path, value);
					}
				}
				break;
				case "clanAchieveResources":
				{
					if (!tmp)
					{
						this._clanAchieveResources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.clanAchieveResourcesChanged != null)
						{
							this.clanAchieveResourcesChanged(this._clanAchieveResources);
						}
					}
					else
					{
						// Forwards into the existing clan dictionary just as achieveResources
						// does, with the same need for a non-null field.
						this.clanAchieveResources.Dispatch(path, value);
					}
				}
				break;
				case "freeSpeedUps":
				{
					if (!tmp)
					{
						// The array is rebuilt whole from the new value through Runtime.toInt. A
						// null value clears it to null.
						this._freeSpeedUps = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<int>(value, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.freeSpeedUpsChanged != null)
						{
							this.freeSpeedUpsChanged(this._freeSpeedUps);
						}
					}
					else
					{
						// There is no per-element path into the array, so a path that goes past
						// freeSpeedUps, such as an index, throws.
						throw new global::System.Exception("Invalid change dispatch: freeSpeedUps");
					}
				}
				break;
				case "canRevenge":
				{
					if (!tmp)
					{
						// canRevenge is a plain bool, so the value is converted with no null
						// check.
						this._canRevenge = global::haxe.lang.Runtime.toBool(value);
						if (this.canRevengeChanged != null)
						{
							this.canRevengeChanged(this._canRevenge);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: canRevenge");
					}
				}
				break;
				case "successfullRevenge":
				{
					if (!tmp)
					{
						this._successfullRevenge = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.successfullRevengeChanged != null)
						{
							this.successfullRevengeChanged(this._successfullRevenge);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: successfullRevenge");
					}
				}
				break;
				case "clanWarInfo1":
				{
					if (!tmp)
					{
						// A null value removes the clan war info. Otherwise a fresh ClanWarInfo is
						// parsed from value and replaces the old object.
						this._clanWarInfo1 = ( (value == default(object)) ? null : new global::lanvetor.rambo.battleReport.ClanWarInfo(value) );
						if (this.clanWarInfo1Changed != null)
						{
							this.clanWarInfo1Changed(this._clanWarInfo1);
						}
					}
					else
					{
						// Deeper paths go to the existing ClanWarInfo's Dispatch, which needs
						// clanWarInfo1 to be non-null.
						this.clanWarInfo1.Dispatch(path, value);
					}
				}
				break;
				case "clanWarInfo2":
				{
					if (!tmp)
					{
						this._clanWarInfo2 = ( (value == default(object)) ? null : new global::lanvetor.rambo.battleReport.ClanWarInfo(value) );
						if (this.clanWarInfo2Changed != null)
						{
							this.clanWarInfo2Changed(this._clanWarInfo2);
						}
					}
					else
					{
						// Same forwarding as clanWarInfo1, but to the second info object.
						this.clanWarInfo2.Dispatch(path, value);
					}
				}
				break;
				case "squads":
				{
					if (!tmp)
					{
						// Every squad is re-parsed into a new SquadReport, so earlier SquadReport
						// references stop matching the report's array.
						this._squads = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.battleReport.SquadReport>(value, (v) => new global::lanvetor.rambo.battleReport.SquadReport(v)) );
						if (this.squadsChanged != null)
						{
							this.squadsChanged(this._squads);
						}
					}
					else
					{
						// A single squad can't be changed by path. The whole squads array must be
						// sent again.
						throw new global::System.Exception("Invalid change dispatch: squads");
					}
				}
				break;
				case "id":
				{
					if (!tmp)
					{
						// id is nullable, so a null value clears it rather than becoming 0.
						this._id = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				case "time":
				{
					if (!tmp)
					{
						// time is a plain double, so the value is converted without a null check.
						this._time = global::haxe.lang.Runtime.toDouble(value);
						if (this.timeChanged != null)
						{
							this.timeChanged(this._time);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: time");
					}
				}
				break;
				case "viewed":
				{
					if (!tmp)
					{
						this._viewed = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.viewedChanged != null)
						{
							this.viewedChanged(this._viewed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: viewed");
					}
				}
				break;
				case "targetId":
				{
					if (!tmp)
					{
						this._targetId = global::haxe.lang.Runtime.toString(value);
						if (this.targetIdChanged != null)
						{
							this.targetIdChanged(this._targetId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetId");
					}
				}
				break;
				case "targetClanId":
				{
					if (!tmp)
					{
						this._targetClanId = global::haxe.lang.Runtime.toString(value);
						if (this.targetClanIdChanged != null)
						{
							this.targetClanIdChanged(this._targetClanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetClanId");
					}
				}
				break;
				case "targetLevel":
				{
					if (!tmp)
					{
						// A null value clears targetLevel. For example, null gives null, while 12
						// gives 12.
						this._targetLevel = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.targetLevelChanged != null)
						{
							this.targetLevelChanged(this._targetLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: targetLevel");
					}
				}
				break;
				case "damage":
				{
					if (!tmp)
					{
						// damage is a nullable double. For example, null gives null and 2.5 gives
						// 2.5.
						this._damage = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.damageChanged != null)
						{
							this.damageChanged(this._damage);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: damage");
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
						this._points = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
					}
				}
				break;
				case "aggressorMapId":
				{
					if (!tmp)
					{
						this._aggressorMapId = global::haxe.lang.Runtime.toString(value);
						if (this.aggressorMapIdChanged != null)
						{
							this.aggressorMapIdChanged(this._aggressorMapId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorMapId");
					}
				}
				break;
				case "aggressorExp":
				{
					if (!tmp)
					{
						// The aggressor's experience, logo and member count are all nullable ints
						// and follow the same null-or-convert rule.
						this._aggressorExp = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.aggressorExpChanged != null)
						{
							this.aggressorExpChanged(this._aggressorExp);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorExp");
					}
				}
				break;
				case "aggressorLogo":
				{
					if (!tmp)
					{
						this._aggressorLogo = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.aggressorLogoChanged != null)
						{
							this.aggressorLogoChanged(this._aggressorLogo);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorLogo");
					}
				}
				break;
				case "aggressorMembersCount":
				{
					if (!tmp)
					{
						this._aggressorMembersCount = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.aggressorMembersCountChanged != null)
						{
							this.aggressorMembersCountChanged(this._aggressorMembersCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: aggressorMembersCount");
					}
				}
				break;
				case "battleReward":
				{
					if (!tmp)
					{
						// A null value removes the reward. Otherwise a new BattleRewardAtStake is
						// parsed from value.
						this._battleReward = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.BattleRewardAtStake(value) );
						if (this.battleRewardChanged != null)
						{
							this.battleRewardChanged(this._battleReward);
						}
					}
					else
					{
						// Deeper paths go to the current reward's Dispatch and raise no
						// battleRewardChanged. battleReward must be non-null here.
						this.battleReward.Dispatch(path, value);
					}
				}
				break;
				case "lostResources":
				{
					if (!tmp)
					{
						// Replacing lostResources builds a new dictionary from value, or sets null
						// when value is null.
						this._lostResources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.lostResourcesChanged != null)
						{
							this.lostResourcesChanged(this._lostResources);
						}
					}
					else
					{
						// Forwards the rest of the path into the existing lostResources
						// dictionary, which must be non-null.
						this.lostResources.Dispatch(path, value);
					}
				}
				break;
				case "lostRating":
				{
					if (!tmp)
					{
						// lostRating is nullable, so null stays null instead of reading as a loss
						// of 0.
						this._lostRating = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.lostRatingChanged != null)
						{
							this.lostRatingChanged(this._lostRating);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: lostRating");
					}
				}
				break;
				case "shieldSave":
				{
					if (!tmp)
					{
						this._shieldSave = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.shieldSaveChanged != null)
						{
							this.shieldSaveChanged(this._shieldSave);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: shieldSave");
					}
				}
				break;
				case "gainedInsurance":
				{
					if (!tmp)
					{
						// gainedInsurance is the last known field. Any name after it in the switch
						// falls to default.
						this._gainedInsurance = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.gainedInsuranceChanged != null)
						{
							this.gainedInsuranceChanged(this._gainedInsurance);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: gainedInsurance");
					}
				}
				break;
				default:
				{
					// Pushing the name back restores path to how it arrived. For example, ["foo"]
					// is popped and then restored to ["foo"], so a caller can hand the same path
					// to another dispatcher.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _battleId;
		protected string _type;
		protected int? _version;
		/// <summary>
		/// _success is set by the constructor whether or not the input has a success field.
		/// </summary>
		protected bool _success;
		protected bool? _unfinished;
		protected string _aggressorId;
		protected string _aggressorName;
		protected string _aggressorClanId;
		protected int _aggressorLevel;
		protected int _aggressorRating;
		protected string _victimName;
		protected string _targetType;
		protected string _targetCellId;
		protected string _targetMapId;
		/// <summary>
		/// The dictionary fields hold DispatchingDictionary objects that Dispatch forwards into, or
		/// null when the input had none or a null was dispatched.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _achieveResources;
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, int?>, global::lanvetor.DispatchingDictionary<string, int, int?>> _achieveResourcesOverhead;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _clanAchieveResources;
		protected int[] _freeSpeedUps;
		protected bool _canRevenge;
		protected bool? _successfullRevenge;
		protected global::lanvetor.rambo.battleReport.ClanWarInfo _clanWarInfo1;
		protected global::lanvetor.rambo.battleReport.ClanWarInfo _clanWarInfo2;
		protected global::lanvetor.rambo.battleReport.SquadReport[] _squads;
		protected int? _id;
		/// <summary>
		/// The time field is a double, not a nullable, so a report without time reads 0.0.
		/// </summary>
		protected double _time;
		protected bool? _viewed;
		protected string _targetId;
		protected string _targetClanId;
		protected int? _targetLevel;
		protected double? _damage;
		protected double? _points;
		protected string _aggressorMapId;
		protected int? _aggressorExp;
		protected int? _aggressorLogo;
		protected int? _aggressorMembersCount;
		/// <summary>
		/// The nested reward object receives deeper dispatch paths, so this field must be set
		/// before any path goes past battleReward.
		/// </summary>
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake _battleReward;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _lostResources;
		protected int? _lostRating;
		protected bool? _shieldSave;
		protected bool? _gainedInsurance;
	}
}
