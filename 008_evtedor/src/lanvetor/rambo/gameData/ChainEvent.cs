/*
 * Holds the state of one chain event and keeps it in step with incoming changes. The constructor
 * copies each named field out of a dynamic object. It reads optional fields only when
 * Reflect.hasField reports them, and turns nested maps into DispatchingDictionary instances using
 * cached key-parser and value-factory function objects. Dispatch then takes a change as a stack of
 * field names plus a new value. A one-segment path replaces a field and raises its Changed event,
 * while a longer path is forwarded into a nested dictionary or the consumables record. Read-only
 * properties expose the current values through protected getters.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent : global::lanvetor.rambo.gameData.IDispatcher {
		/// <summary>
		/// Builds the event from a dynamic object. Optional fields are read only when present and
		/// otherwise keep their default, which is null for every one of them: beginTime,
		/// cellsProgress, difficulty, eventId, maxPlayerLevel, nightmareCells, opponents,
		/// playerLevelAtSpawn and virtualGroup. All other fields are read without a presence check.
		/// No Changed event is raised here, so subscribers never see these initial values as
		/// changes.
		/// </summary>
		public ChainEvent(object value) { unchecked {
			// A missing beginTime leaves the nullable at null rather than 0, so readers can tell
			// an absent time from a zero one.
			if (global::haxe.root.Reflect.hasField(value, "beginTime")) {
				this._beginTime = (global::System.Nullable<double>) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "beginTime", 366389974, true));
				 }
			if (global::haxe.root.Reflect.hasField(value, "cellsProgress")) {
				// Each function object is created on first use and stored in its class's static
				// __hx_current, so every later construction reuses that one instance instead of
				// allocating again.
				global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_4 cellsKeyParser;
				if ((global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_4.__hx_current != null)) {
					cellsKeyParser = global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_4.__hx_current;
					 }
				else {
					cellsKeyParser = new global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_4();
					global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_4.__hx_current = cellsKeyParser;
					 }
				global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_3 cellsValueFactory;
				if ((global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_3.__hx_current != null)) {
					cellsValueFactory = global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_3.__hx_current;
					 }
				else {
					cellsValueFactory = new global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_3();
					global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_3.__hx_current = cellsValueFactory;
					 }
				// The dictionary gets three things: the key parser, which turns string keys into
				// ints; the factory, which wraps each raw value as a BattleSavedDamage; and the
				// raw cellsProgress map itself.
				this._cellsProgress = new global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage>(new global::System.Func<string, int>(cellsKeyParser.Delegate), new global::System.Func<object, global::BattleSavedDamage>(cellsValueFactory.Delegate), global::haxe.lang.Runtime.getField(value, "cellsProgress", 159742302, true));
				 }
			// completedCells is required here: it is cast straight to a Haxe array and its length
			// read, so construction cannot finish with this field null.
			global::haxe.root.Array<object> completedSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "completedCells", 1701356294, true)) );
			int completedCount = completedSource.length;
			string[] completed = new string[completedCount];
			// The post-decrement test walks indices from the end. For length 3 the body runs with
			// 2, then 1, then 0, and the loop stops once the count reaches 0. An empty source
			// gives an empty array and no iterations.
			while (completedCount-- > 0) {
				completed[completedCount] = global::haxe.lang.Runtime.toString(completedSource.__get(completedCount));
				 }
			this._completedCells = completed;
			// consumables is always wrapped in a new record, whatever the source holds, so the
			// field is never null after construction.
			this._consumables = new global::lanvetor.rambo.gameData.NpcChainsConsumableRecord(global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true));
			if (global::haxe.root.Reflect.hasField(value, "difficulty")) {
				this._difficulty = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "difficulty", 1200508475, true));
				 }
			// endTime, spoilTime and streakExpires are read as doubles through getField_f, with no
			// presence check.
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			this._eventDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "eventDefId", 1400716934, true));
			if (global::haxe.root.Reflect.hasField(value, "eventId")) {
				this._eventId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "eventId", 110805653, true));
				 }
			if (global::haxe.root.Reflect.hasField(value, "maxPlayerLevel")) {
				this._maxPlayerLevel = (global::System.Nullable<int>) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxPlayerLevel", 15450655, true));
				 }
			// The double is cast to int, which truncates toward zero, so a stored 3.9 becomes 3.
			this._minPlayerLevel = (int) (global::haxe.lang.Runtime.getField_f(value, "minPlayerLevel", 494233073, true));
			if (global::haxe.root.Reflect.hasField(value, "nightmareCells")) {
				global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_2 nightmareKeyParser;
				if ((global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_2.__hx_current != null)) {
					nightmareKeyParser = global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_2.__hx_current;
					 }
				else {
					nightmareKeyParser = new global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_2();
					global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_2.__hx_current = nightmareKeyParser;
					 }
				global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_1 nightmareValueFactory;
				if ((global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_1.__hx_current != null)) {
					nightmareValueFactory = global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_1.__hx_current;
					 }
				else {
					nightmareValueFactory = new global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_1();
					global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_1.__hx_current = nightmareValueFactory;
					 }
				// Same construction as cellsProgress, but the factory wraps each raw value in an
				// NpcChainNightmareCell.
				this._nightmareCells = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell>(new global::System.Func<string, int>(nightmareKeyParser.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.NpcChainNightmareCell>(nightmareValueFactory.Delegate), global::haxe.lang.Runtime.getField(value, "nightmareCells", 1828408882, true));
				 }
			// Unlike completedCells, opponents stays null when absent, so callers must tell a null
			// array from an empty one.
			if (global::haxe.root.Reflect.hasField(value, "opponents")) {
				global::haxe.root.Array<object> opponentSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "opponents", 686403638, true)) );
				int opponentCount = opponentSource.length;
				string[] opponentList = new string[opponentCount];
				while (opponentCount-- > 0) {
					opponentList[opponentCount] = global::haxe.lang.Runtime.toString(opponentSource.__get(opponentCount));
					 }
				this._opponents = opponentList;
				 }
			if (global::haxe.root.Reflect.hasField(value, "playerLevelAtSpawn")) {
				this._playerLevelAtSpawn = (global::System.Nullable<int>) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "playerLevelAtSpawn", 1798879269, true));
				 }
			this._spoilTime = global::haxe.lang.Runtime.getField_f(value, "spoilTime", 854071362, true);
			// squads is read without a presence check, so its dictionary is always built, using
			// the same cached-function pattern as the optional maps.
			global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_0 squadsKeyParser;
			if ((global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_0.__hx_current != null)) {
				squadsKeyParser = global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_0.__hx_current;
				 }
			else {
				squadsKeyParser = new global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_0();
				global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_0.__hx_current = squadsKeyParser;
				 }
			global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun squadsValueFactory;
			if ((global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun.__hx_current != null)) {
				squadsValueFactory = global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun.__hx_current;
				 }
			else {
				squadsValueFactory = new global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun();
				global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun.__hx_current = squadsValueFactory;
				 }
			this._squads = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>(new global::System.Func<string, int>(squadsKeyParser.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.Squad>(squadsValueFactory.Delegate), global::haxe.lang.Runtime.getField(value, "squads", 1492251769, true));
			// state and streakCount are cast from double to int, truncating any fraction the same
			// way as minPlayerLevel.
			this._state = (int) (global::haxe.lang.Runtime.getField_f(value, "state", 67859985, true));
			this._streakCount = (int) (global::haxe.lang.Runtime.getField_f(value, "streakCount", 1836226417, true));
			this._streakExpires = global::haxe.lang.Runtime.getField_f(value, "streakExpires", 686628566, true);
			if (global::haxe.root.Reflect.hasField(value, "virtualGroup")) {
				// A present virtualGroup goes through toBool, while an absent one leaves the
				// nullable at null.
				this._virtualGroup = (global::System.Nullable<bool>) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "virtualGroup", 559988020, true));
				 }
			 }}
		
		/// <summary>
		/// Null means the source had no beginTime, or a later dispatch cleared it.
		/// </summary>
		protected global::System.Nullable<double> _beginTime;
		
		/// <summary>
		/// Null until the source or a one-segment dispatch supplies cellsProgress; a deeper
		/// dispatch into it needs it set.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage> _cellsProgress;
		
		/// <summary>
		/// Non-null once the constructor returns, because both places that assign it first read the
		/// source array's length.
		/// </summary>
		protected string[] _completedCells;
		
		/// <summary>
		/// Never null: the constructor and the one-segment consumables dispatch both always build a
		/// new record.
		/// </summary>
		protected global::lanvetor.rambo.gameData.NpcChainsConsumableRecord _consumables;
		
		protected string _difficulty;
		
		protected double _endTime;
		
		protected string _eventDefId;
		
		protected string _eventId;
		
		/// <summary>
		/// Null when absent, unlike minPlayerLevel, which is always read and defaults to no null
		/// state.
		/// </summary>
		protected global::System.Nullable<int> _maxPlayerLevel;
		
		protected int _minPlayerLevel;
		
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell> _nightmareCells;
		
		/// <summary>
		/// Null when the source had no opponents or a dispatch sent null.
		/// </summary>
		protected string[] _opponents;
		
		protected global::System.Nullable<int> _playerLevelAtSpawn;
		
		protected double _spoilTime;
		
		/// <summary>
		/// Set in every construction; a one-segment dispatch replaces it with a new dictionary.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> _squads;
		
		protected int _state;
		
		protected int _streakCount;
		
		protected double _streakExpires;
		
		protected global::System.Nullable<bool> _virtualGroup;
		
		/// <summary>
		/// Each public property reads through its protected _get_ method rather than touching the
		/// field.
		/// </summary>
		public global::System.Nullable<bool> virtualGroup {
			get {
				return this._get_virtualGroup();
				 }
			}
		
		
		public double streakExpires {
			get {
				return this._get_streakExpires();
				 }
			}
		
		
		public int streakCount {
			get {
				return this._get_streakCount();
				 }
			}
		
		
		public int state {
			get {
				return this._get_state();
				 }
			}
		
		
		/// <summary>
		/// Returns the stored dictionary itself. Nested dispatches change that same object, but a
		/// one-segment squads dispatch swaps in a new one, so references taken earlier go stale.
		/// </summary>
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> squads {
			get {
				return this._get_squads();
				 }
			}
		
		
		public double spoilTime {
			get {
				return this._get_spoilTime();
				 }
			}
		
		
		public global::System.Nullable<int> playerLevelAtSpawn {
			get {
				return this._get_playerLevelAtSpawn();
				 }
			}
		
		
		/// <summary>
		/// Returns the stored array, not a copy, so writes into it change this object's state
		/// without raising opponentsChanged.
		/// </summary>
		public string[] opponents {
			get {
				return this._get_opponents();
				 }
			}
		
		
		public global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell> nightmareCells {
			get {
				return this._get_nightmareCells();
				 }
			}
		
		
		public int minPlayerLevel {
			get {
				return this._get_minPlayerLevel();
				 }
			}
		
		
		public global::System.Nullable<int> maxPlayerLevel {
			get {
				return this._get_maxPlayerLevel();
				 }
			}
		
		
		public string eventId {
			get {
				return this._get_eventId();
				 }
			}
		
		
		public string eventDefId {
			get {
				return this._get_eventDefId();
				 }
			}
		
		
		public double endTime {
			get {
				return this._get_endTime();
				 }
			}
		
		
		public string difficulty {
			get {
				return this._get_difficulty();
				 }
			}
		
		
		public global::lanvetor.rambo.gameData.NpcChainsConsumableRecord consumables {
			get {
				return this._get_consumables();
				 }
			}
		
		
		public string[] completedCells {
			get {
				return this._get_completedCells();
				 }
			}
		
		
		public global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage> cellsProgress {
			get {
				return this._get_cellsProgress();
				 }
			}
		
		
		public global::System.Nullable<double> beginTime {
			get {
				return this._get_beginTime();
				 }
			}
		
		
		/// <summary>
		/// The _get_ methods are protected and non-virtual; a subclass can call them but cannot
		/// redirect the public properties.
		/// </summary>
		protected global::System.Nullable<double> _get_beginTime() { unchecked {
			return this._beginTime;
			 }}
		
		
		protected global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage> _get_cellsProgress() { unchecked {
			return this._cellsProgress;
			 }}
		
		
		protected string[] _get_completedCells() { unchecked {
			return this._completedCells;
			 }}
		
		
		protected global::lanvetor.rambo.gameData.NpcChainsConsumableRecord _get_consumables() { unchecked {
			return this._consumables;
			 }}
		
		
		protected string _get_difficulty() { unchecked {
			return this._difficulty;
			 }}
		
		
		protected double _get_endTime() { unchecked {
			return this._endTime;
			 }}
		
		
		protected string _get_eventDefId() { unchecked {
			return this._eventDefId;
			 }}
		
		
		protected string _get_eventId() { unchecked {
			return this._eventId;
			 }}
		
		
		protected global::System.Nullable<int> _get_maxPlayerLevel() { unchecked {
			return this._maxPlayerLevel;
			 }}
		
		
		protected int _get_minPlayerLevel() { unchecked {
			return this._minPlayerLevel;
			 }}
		
		
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell> _get_nightmareCells() { unchecked {
			return this._nightmareCells;
			 }}
		
		
		protected string[] _get_opponents() { unchecked {
			return this._opponents;
			 }}
		
		
		protected global::System.Nullable<int> _get_playerLevelAtSpawn() { unchecked {
			return this._playerLevelAtSpawn;
			 }}
		
		
		protected double _get_spoilTime() { unchecked {
			return this._spoilTime;
			 }}
		
		
		protected global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> _get_squads() { unchecked {
			return this._squads;
			 }}
		
		
		protected int _get_state() { unchecked {
			return this._state;
			 }}
		
		
		protected int _get_streakCount() { unchecked {
			return this._streakCount;
			 }}
		
		
		protected double _get_streakExpires() { unchecked {
			return this._streakExpires;
			 }}
		
		
		protected global::System.Nullable<bool> _get_virtualGroup() { unchecked {
			return this._virtualGroup;
			 }}
		
		
		/// <summary>
		/// Applies one change described by a stack of field names, top segment first, and a new
		/// value. When the top segment names no field here, it returns false with the stack
		/// restored. Otherwise it returns true once the change is applied or forwarded. The stack
		/// must hold at least one segment, since Stack.Pop throws InvalidOperationException when
		/// empty.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) { unchecked {
			// Pop removes this level's segment, so a nested dispatcher sees only the rest of the
			// path.
			string field = path.Pop();
			// Take a stack holding "squads" above "2". After the pop, Count is 1, so many is true
			// and the change goes into the squads dictionary with "2" still on the stack.
			bool many = path.Count > 0;
			switch (field) {
				case "beginTime":
				{
				// Scalar fields accept only a one-segment path; a deeper one throws an exception
				// naming the field.
				if ((!(many))) {
					this._beginTime = ((value == default(object))) ? (default(global::System.Nullable<double>)) : (((global::System.Nullable<double>) (global::haxe.lang.Runtime.toDouble(value)) ));
					// The handler runs after the field is assigned, so it sees the new value. It
					// also runs when the new value equals the old one, since nothing compares
					// them.
					if ((this.beginTimeChanged != null)) {
						this.beginTimeChanged(this._beginTime);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "cellsProgress":
				{
				// A one-segment path replaces the whole dictionary, or clears it on null, and
				// raises cellsProgressChanged. A longer path keeps the dictionary and lets it
				// apply the rest.
				if ((!(many))) {
					if ((value == default(object))) {
						this._cellsProgress = default(global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage>);
						 }
					else {
						// Dispatch uses its own cached function classes, separate from the
						// constructor's, with the same create-once pattern.
						global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_4 cellsKeyParser;
						if ((global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_4.__hx_current != null)) {
							cellsKeyParser = global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_4.__hx_current;
							 }
						else {
							cellsKeyParser = new global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_4();
							global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_4.__hx_current = cellsKeyParser;
							 }
						global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_3 cellsValueFactory;
						if ((global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_3.__hx_current != null)) {
							cellsValueFactory = global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_3.__hx_current;
							 }
						else {
							cellsValueFactory = new global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_3();
							global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_3.__hx_current = cellsValueFactory;
							 }
						this._cellsProgress = new global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage>(new global::System.Func<string, int>(cellsKeyParser.Delegate), new global::System.Func<object, global::BattleSavedDamage>(cellsValueFactory.Delegate), value);
						 }
					if ((this.cellsProgressChanged != null)) {
						this.cellsProgressChanged(this._cellsProgress);
						 }
					 }
				else {
					// This needs the dictionary to exist: a null cellsProgress makes the call
					// throw NullReferenceException. Whatever the nested Dispatch returns, this
					// method still returns true.
					this.cellsProgress.Dispatch(path, value);
					 }
				break;
				
				 }
				case "completedCells":
				{
				if ((!(many))) {
					// There is no null branch here, unlike opponents: value is cast to an array
					// and its length read directly. The copy loop matches the constructor's.
					global::haxe.root.Array<object> source = ((global::haxe.root.Array<object>) (value) );
					int count = source.length;
					string[] items = new string[count];
					while (count-- > 0) {
						items[count] = global::haxe.lang.Runtime.toString(source.__get(count));
						 }
					this._completedCells = items;
					if ((this.completedCellsChanged != null)) {
						this.completedCellsChanged(this._completedCells);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "consumables":
				{
				if ((!(many))) {
					// A whole replacement wraps value in a new record even when value is null, so
					// consumables never becomes null.
					this._consumables = new global::lanvetor.rambo.gameData.NpcChainsConsumableRecord(value);
					if ((this.consumablesChanged != null)) {
						this.consumablesChanged(this._consumables);
						 }
					 }
				else {
					// Deeper paths go to the existing record, which always exists, and no
					// consumablesChanged event is raised for them.
					this.consumables.Dispatch(path, value);
					 }
				break;
				
				 }
				case "difficulty":
				{
				if ((!(many))) {
					// difficulty is optional, so a null value stores null rather than a string
					// from toString.
					this._difficulty = ((value == default(object))) ? (default(string)) : (((string) (global::haxe.lang.Runtime.toString(value)) ));
					if ((this.difficultyChanged != null)) {
						this.difficultyChanged(this._difficulty);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "endTime":
				{
				if ((!(many))) {
					this._endTime = global::haxe.lang.Runtime.toDouble(value);
					if ((this.endTimeChanged != null)) {
						this.endTimeChanged(this._endTime);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "eventDefId":
				{
				if ((!(many))) {
					// eventDefId has no null branch, unlike eventId; value always goes through
					// toString.
					this._eventDefId = ((string) (global::haxe.lang.Runtime.toString(value)) );
					if ((this.eventDefIdChanged != null)) {
						this.eventDefIdChanged(this._eventDefId);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "eventId":
				{
				if ((!(many))) {
					this._eventId = ((value == default(object))) ? (default(string)) : (((string) (global::haxe.lang.Runtime.toString(value)) ));
					if ((this.eventIdChanged != null)) {
						this.eventIdChanged(this._eventId);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "maxPlayerLevel":
				{
				if ((!(many))) {
					// A null value restores the absent state, while anything else goes through
					// toInt.
					this._maxPlayerLevel = ((value == default(object))) ? (default(global::System.Nullable<int>)) : (((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ));
					if ((this.maxPlayerLevelChanged != null)) {
						this.maxPlayerLevelChanged(this._maxPlayerLevel);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "minPlayerLevel":
				{
				if ((!(many))) {
					// minPlayerLevel has no null branch; value always goes through toInt.
					this._minPlayerLevel = global::haxe.lang.Runtime.toInt(value);
					if ((this.minPlayerLevelChanged != null)) {
						this.minPlayerLevelChanged(this._minPlayerLevel);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "nightmareCells":
				{
				if ((!(many))) {
					// Same rules as cellsProgress: null clears the dictionary, and any other value
					// builds a fresh one from the raw map.
					if ((value == default(object))) {
						this._nightmareCells = default(global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell>);
						 }
					else {
						global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_2 nightmareKeyParser;
						if ((global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_2.__hx_current != null)) {
							nightmareKeyParser = global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_2.__hx_current;
							 }
						else {
							nightmareKeyParser = new global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_2();
							global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_2.__hx_current = nightmareKeyParser;
							 }
						global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_1 nightmareValueFactory;
						if ((global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_1.__hx_current != null)) {
							nightmareValueFactory = global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_1.__hx_current;
							 }
						else {
							nightmareValueFactory = new global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_1();
							global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_1.__hx_current = nightmareValueFactory;
							 }
						this._nightmareCells = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell>(new global::System.Func<string, int>(nightmareKeyParser.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.NpcChainNightmareCell>(nightmareValueFactory.Delegate), value);
						 }
					if ((this.nightmareCellsChanged != null)) {
						this.nightmareCellsChanged(this._nightmareCells);
						 }
					 }
				else {
					// Requires nightmareCells to be set; a null one makes this call throw
					// NullReferenceException.
					this.nightmareCells.Dispatch(path, value);
					 }
				break;
				
				 }
				case "opponents":
				{
				if ((!(many))) {
					// A null value clears opponents to null; otherwise the array is copied from
					// the end, like completedCells.
					if ((value == default(object))) {
						this._opponents = default(string[]);
						 }
					else {
						global::haxe.root.Array<object> opponentSource = ((global::haxe.root.Array<object>) (value) );
						int opponentCount = opponentSource.length;
						string[] opponentList = new string[opponentCount];
						while (opponentCount-- > 0) {
							opponentList[opponentCount] = global::haxe.lang.Runtime.toString(opponentSource.__get(opponentCount));
							 }
						this._opponents = opponentList;
						 }
					if ((this.opponentsChanged != null)) {
						this.opponentsChanged(this._opponents);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "playerLevelAtSpawn":
				{
				if ((!(many))) {
					this._playerLevelAtSpawn = ((value == default(object))) ? (default(global::System.Nullable<int>)) : (((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ));
					if ((this.playerLevelAtSpawnChanged != null)) {
						this.playerLevelAtSpawnChanged(this._playerLevelAtSpawn);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "spoilTime":
				{
				if ((!(many))) {
					this._spoilTime = global::haxe.lang.Runtime.toDouble(value);
					if ((this.spoilTimeChanged != null)) {
						this.spoilTimeChanged(this._spoilTime);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "squads":
				{
				// Unlike the other dictionaries, squads has no null branch: a one-segment change
				// always builds a new dictionary from value.
				if ((!(many))) {
					global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_0 squadsKeyParser;
					if ((global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_0.__hx_current != null)) {
						squadsKeyParser = global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_0.__hx_current;
						 }
					else {
						squadsKeyParser = new global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_0();
						global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_0.__hx_current = squadsKeyParser;
						 }
					global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun squadsValueFactory;
					if ((global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun.__hx_current != null)) {
						squadsValueFactory = global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun.__hx_current;
						 }
					else {
						squadsValueFactory = new global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun();
						global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun.__hx_current = squadsValueFactory;
						 }
					this._squads = new global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>(new global::System.Func<string, int>(squadsKeyParser.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.Squad>(squadsValueFactory.Delegate), value);
					if ((this.squadsChanged != null)) {
						this.squadsChanged(this._squads);
						 }
					 }
				else {
					// Forwards the remaining path into the current squads dictionary, which the
					// constructor always creates.
					this.squads.Dispatch(path, value);
					 }
				break;
				
				 }
				case "state":
				{
				if ((!(many))) {
					// state, streakCount and streakExpires are non-nullable, so value is converted
					// directly with no null branch.
					this._state = global::haxe.lang.Runtime.toInt(value);
					if ((this.stateChanged != null)) {
						this.stateChanged(this._state);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "streakCount":
				{
				if ((!(many))) {
					this._streakCount = global::haxe.lang.Runtime.toInt(value);
					if ((this.streakCountChanged != null)) {
						this.streakCountChanged(this._streakCount);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "streakExpires":
				{
				if ((!(many))) {
					this._streakExpires = global::haxe.lang.Runtime.toDouble(value);
					if ((this.streakExpiresChanged != null)) {
						this.streakExpiresChanged(this._streakExpires);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				case "virtualGroup":
				{
				if ((!(many))) {
					// A null value resets virtualGroup to null; anything else goes through toBool.
					this._virtualGroup = ((value == default(object))) ? (default(global::System.Nullable<bool>)) : (((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ));
					if ((this.virtualGroupChanged != null)) {
						this.virtualGroupChanged(this._virtualGroup);
						 }
					 }
				else {
					throw ((global::System.Exception) (new global::System.Exception((("Invalid change dispatch: " + ( field ?? "null" )) + "")) ));
					 }
				break;
				
				 }
				// For an unknown segment, the segment is pushed back so the stack is as the caller
				// passed it, and false is returned without raising any event.
				default:{
					path.Push(field);
					return false;
					}
			}
			// Reached after every handled case, including ones forwarded into a nested dispatcher.
			return true;
			 }}
		
		
		/// <summary>
		/// Each Changed event is raised only by Dispatch, with the field's new value.
		/// </summary>
		public event global::System.Action<global::System.Nullable<bool>> virtualGroupChanged;
		
		public event global::System.Action<double> streakExpiresChanged;
		
		public event global::System.Action<int> streakCountChanged;
		
		public event global::System.Action<int> stateChanged;
		
		/// <summary>
		/// squadsChanged fires only when the whole dictionary is replaced; changes forwarded inside
		/// it raise nothing here.
		/// </summary>
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>> squadsChanged;
		
		public event global::System.Action<double> spoilTimeChanged;
		
		public event global::System.Action<global::System.Nullable<int>> playerLevelAtSpawnChanged;
		
		public event global::System.Action<string[]> opponentsChanged;
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::lanvetor.rambo.gameData.NpcChainNightmareCell, global::lanvetor.rambo.gameData.NpcChainNightmareCell>> nightmareCellsChanged;
		
		public event global::System.Action<int> minPlayerLevelChanged;
		
		public event global::System.Action<global::System.Nullable<int>> maxPlayerLevelChanged;
		
		public event global::System.Action<string> eventIdChanged;
		
		public event global::System.Action<string> eventDefIdChanged;
		
		public event global::System.Action<double> endTimeChanged;
		
		public event global::System.Action<string> difficultyChanged;
		
		/// <summary>
		/// consumablesChanged fires only on whole replacement, not on changes forwarded into the
		/// record.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.gameData.NpcChainsConsumableRecord> consumablesChanged;
		
		public event global::System.Action<string[]> completedCellsChanged;
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<int, global::BattleSavedDamage, global::BattleSavedDamage>> cellsProgressChanged;
		
		public event global::System.Action<global::System.Nullable<double>> beginTimeChanged;
		
	}
}
