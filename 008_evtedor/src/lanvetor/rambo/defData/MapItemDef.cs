/*
 * Parses the common description of a map item from a dynamic object. Required fields are read
 * directly. Optional fields are read only when Reflect.hasField finds them, so missing numbers
 * stay null through Nullable and missing strings or objects stay null. Cost objects become
 * string-to-int dictionaries. Levels are built through the virtual _init_levels, which derived
 * definitions override to produce their own level types. Every value is exposed through a
 * read-only property that forwards to a protected getter.
 */
namespace lanvetor.rambo.defData;
using System;

public partial class MapItemDef {
	protected string _battleType;
	protected global::System.Collections.Generic.Dictionary<string, int> _buildCost;
	/// <summary>
	/// Nullable fields like this one are null whenever the source lacks the key, so callers must
	/// check HasValue before reading Value.
	/// </summary>
	protected global::System.Nullable<double> _buildDuration;
	protected int _buildExp;
	protected bool _canBuy;
	protected bool _canMove;
	protected string _desc;
	protected string _destroyedPrefabId;
	protected global::System.Nullable<double> _expireDuration;
	protected string _icon;
	protected global::lanvetor.rambo.defData.MapItemLevelDef[] _levels;
	protected string _marketType;
	protected global::System.Nullable<int> _marketWeight;
	/// <summary>
	/// Unlike _buildCost, this dictionary is null when the source has no materialBuildCost field.
	/// </summary>
	protected global::System.Collections.Generic.Dictionary<string, int> _materialBuildCost;
	protected string _name;
	protected string _openGraph;
	protected string _preloadPrefabId;
	protected global::System.Nullable<int> _rank;
	protected string _removeDescription;
	protected string _removeTitle;
	protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
	protected string _shortDesc;
	protected int _size;
	protected string _slotType;
	protected global::System.Nullable<int> _stunRemoveWeight;
	protected string _type;
	public MapItemDef(object value) {
		this._battleType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
		// The buildCost field is required, and every key is copied through Runtime.toInt. An empty
		// cost object gives an empty dictionary.
		object @object = global::haxe.lang.Runtime.getField(value, "buildCost", 1644229787, true);
		 global::System.Collections.Generic.Dictionary<string, int> buildCostMap = new global::System.Collections.Generic.Dictionary<string, int>();
		 int costIndex = 0;
		 global::haxe.root.Array costKeys = global::haxe.root.Reflect.fields(@object);
		while ((costIndex < costKeys.length)) {
			string k = global::haxe.lang.Runtime.toString(costKeys.__get(costIndex));
			 costIndex++;
			buildCostMap.Add(k, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(@object, k)));
		}
		this._buildCost = buildCostMap;
		// This optional-field pattern repeats below: hasField guards the read. A present key with
		// a numeric value such as 60 sets _buildDuration to 60.0, and an absent key leaves it
		// null.
		if (global::haxe.root.Reflect.hasField(value, "buildDuration")) {
			this._buildDuration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "buildDuration", 257852578, true));
		}
		// The value arrives as a double, and the cast to int truncates toward zero.
		int buildExp = ((int)(global::haxe.lang.Runtime.getField_f(value, "buildExp", 1403820559, true)));
		this._buildExp = buildExp;
		bool canBuy = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "canBuy", 941289750, true));
		this._canBuy = canBuy;
		bool canMove = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "canMove", 1723386689, true));
		this._canMove = canMove;
		this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
		if (global::haxe.root.Reflect.hasField(value, "destroyedPrefabId")) {
			string destroyedPrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "destroyedPrefabId", 1627238520, true));
			this._destroyedPrefabId = destroyedPrefabId;
		}
		if (global::haxe.root.Reflect.hasField(value, "expireDuration")) {
			this._expireDuration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "expireDuration", 1748911699, true));
		}
		this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
		// A virtual call made from the constructor runs the derived override before that class's
		// own constructor body has run. Overrides must therefore not depend on fields the subclass
		// sets itself. The cast requires the levels field to be a Haxe Array.
		this._levels = this._init_levels(((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true))));
		this._marketType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "marketType", 193340054, true));
		if (global::haxe.root.Reflect.hasField(value, "marketWeight")) {
			this._marketWeight = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "marketWeight", 1035227220, true));
		}
		// Material costs are copied only when present. A present but empty object gives an empty
		// dictionary, which is different from the null left when the field is missing.
		if (global::haxe.root.Reflect.hasField(value, "materialBuildCost")) {
			object object1 = global::haxe.lang.Runtime.getField(value, "materialBuildCost", 171387636, true);
			 global::System.Collections.Generic.Dictionary<string, int> materialCostMap = new global::System.Collections.Generic.Dictionary<string, int>();
			 int materialIndex = 0;
			 global::haxe.root.Array materialKeys = global::haxe.root.Reflect.fields(object1);
			while ((materialIndex < materialKeys.length)) {
				string k1 = global::haxe.lang.Runtime.toString(materialKeys.__get(materialIndex));
				 materialIndex++;
				materialCostMap.Add(k1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(object1, k1)));
			}
			this._materialBuildCost = materialCostMap;
		}
		this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
		if (global::haxe.root.Reflect.hasField(value, "openGraph")) {
			string openGraph = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "openGraph", 219119396, true));
			this._openGraph = openGraph;
		}
		if (global::haxe.root.Reflect.hasField(value, "preloadPrefabId")) {
			string preloadPrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "preloadPrefabId", 93532264, true));
			this._preloadPrefabId = preloadPrefabId;
		}
		// When rank is present it passes through Runtime.toInt; when it is absent, _rank stays
		// null rather than 0.
		if (global::haxe.root.Reflect.hasField(value, "rank")) {
			this._rank = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rank", 1269058988, true));
		}
		if (global::haxe.root.Reflect.hasField(value, "removeDescription")) {
			this._removeDescription = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "removeDescription", 426615576, true));
		}
		if (global::haxe.root.Reflect.hasField(value, "removeTitle")) {
			this._removeTitle = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "removeTitle", 242152116, true));
		}
		if (global::haxe.root.Reflect.hasField(value, "restriction")) {
			// The restriction object is built through ChildClassFactory and then cast, which
			// throws InvalidCastException if the factory returns something other than a
			// RestrictionsDef.
			object cl = ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			this._restriction = ((global::lanvetor.rambo.defData.RestrictionsDef)(cl));
		}
		this._shortDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "shortDesc", 321453293, true));
		// Size is required and is truncated from double, like buildExp.
		this._size = ((int)(global::haxe.lang.Runtime.getField_f(value, "size", 1280549057, true)));
		if (global::haxe.root.Reflect.hasField(value, "slotType")) {
			string slotType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "slotType", 548525016, true));
			this._slotType = slotType;
		}
		if (global::haxe.root.Reflect.hasField(value, "stunRemoveWeight")) {
			// The weight is kept only when the key exists, so null means "not set" and 0 means an
			// explicit zero.
			int weight = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "stunRemoveWeight", 662322486, true));
			this._stunRemoveWeight = weight;
		}
		this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
	}
	protected string _get_battleType() {
		return this._battleType;
	}
	protected global::System.Collections.Generic.Dictionary<string, int> _get_buildCost() {
		return this._buildCost;
	}
	protected global::System.Nullable<double> _get_buildDuration() {
		return this._buildDuration;
	}
	protected int _get_buildExp() {
		return this._buildExp;
	}
	protected bool _get_canBuy() {
		return this._canBuy;
	}
	protected bool _get_canMove() {
		return this._canMove;
	}
	protected string _get_desc() {
		return this._desc;
	}
	protected string _get_destroyedPrefabId() {
		return this._destroyedPrefabId;
	}
	protected global::System.Nullable<double> _get_expireDuration() {
		return this._expireDuration;
	}
	protected string _get_icon() {
		return this._icon;
	}
	protected global::lanvetor.rambo.defData.MapItemLevelDef[] _get_levels() {
		return this._levels;
	}
	/// <summary>
	/// The default builds plain MapItemLevelDef entries through the factory. It is called once,
	/// from the constructor, with the raw levels array, and it fills the result from the last index
	/// down to 0 to keep the source order.
	/// </summary>
	virtual protected global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
		 global::haxe.root.Array levelValues = ((global::haxe.root.Array)(value));
		 int levelCount = levelValues.length;
		 global::lanvetor.rambo.defData.MapItemLevelDef[] levels = new global::lanvetor.rambo.defData.MapItemLevelDef[levelCount];
		while ((levelCount-- > 0)) {
			object cl = ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", levelValues.__get(levelCount));
			// Each factory result is cast to MapItemLevelDef, which throws InvalidCastException if
			// it is of another type.
			levels[levelCount] = ((global::lanvetor.rambo.defData.MapItemLevelDef)(cl));
		}
		return levels;
	}
	protected string _get_marketType() {
		return this._marketType;
	}
	protected global::System.Nullable<int> _get_marketWeight() {
		return this._marketWeight;
	}
	protected global::System.Collections.Generic.Dictionary<string, int> _get_materialBuildCost() {
		return this._materialBuildCost;
	}
	protected string _get_name() {
		return this._name;
	}
	protected string _get_openGraph() {
		return this._openGraph;
	}
	protected string _get_preloadPrefabId() {
		return this._preloadPrefabId;
	}
	protected global::System.Nullable<int> _get_rank() {
		return this._rank;
	}
	protected string _get_removeDescription() {
		return this._removeDescription;
	}
	protected string _get_removeTitle() {
		return this._removeTitle;
	}
	protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
		return this._restriction;
	}
	protected string _get_shortDesc() {
		return this._shortDesc;
	}
	protected int _get_size() {
		return this._size;
	}
	protected string _get_slotType() {
		return this._slotType;
	}
	protected global::System.Nullable<int> _get_stunRemoveWeight() {
		return this._stunRemoveWeight;
	}
	protected string _get_type() {
		return this._type;
	}
	public string battleType {
		get {
			return this._get_battleType();
		}
	}
	/// <summary>
	/// Returns the stored dictionary, not a copy, so edits made through it change this def for
	/// every reader.
	/// </summary>
	public global::System.Collections.Generic.Dictionary<string, int> buildCost {
		get {
			return this._get_buildCost();
		}
	}
	public global::System.Nullable<double> buildDuration {
		get {
			return this._get_buildDuration();
		}
	}
	public int buildExp {
		get {
			return this._get_buildExp();
		}
	}
	public bool canBuy {
		get {
			return this._get_canBuy();
		}
	}
	public bool canMove {
		get {
			return this._get_canMove();
		}
	}
	public string desc {
		get {
			return this._get_desc();
		}
	}
	public string destroyedPrefabId {
		get {
			return this._get_destroyedPrefabId();
		}
	}
	public global::System.Nullable<double> expireDuration {
		get {
			return this._get_expireDuration();
		}
	}
	public string icon {
		get {
			return this._get_icon();
		}
	}
	/// <summary>
	/// The runtime type of this array depends on the override that built it. For example, a
	/// LockedAreaDef holds a LockedAreaLevelDef[], so writing a different level kind into it throws
	/// ArrayTypeMismatchException.
	/// </summary>
	public global::lanvetor.rambo.defData.MapItemLevelDef[] levels {
		get {
			return this._get_levels();
		}
	}
	public string marketType {
		get {
			return this._get_marketType();
		}
	}
	public global::System.Nullable<int> marketWeight {
		get {
			return this._get_marketWeight();
		}
	}
	/// <summary>
	/// This may be null, unlike buildCost, so callers must check it before iterating.
	/// </summary>
	public global::System.Collections.Generic.Dictionary<string, int> materialBuildCost {
		get {
			return this._get_materialBuildCost();
		}
	}
	public string name {
		get {
			return this._get_name();
		}
	}
	public string openGraph {
		get {
			return this._get_openGraph();
		}
	}
	public string preloadPrefabId {
		get {
			return this._get_preloadPrefabId();
		}
	}
	public global::System.Nullable<int> rank {
		get {
			return this._get_rank();
		}
	}
	public string removeDescription {
		get {
			return this._get_removeDescription();
		}
	}
	public string removeTitle {
		get {
			return this._get_removeTitle();
		}
	}
	/// <summary>
	/// Null when the source had no restriction field.
	/// </summary>
	public global::lanvetor.rambo.defData.RestrictionsDef restriction {
		get {
			return this._get_restriction();
		}
	}
	public string shortDesc {
		get {
			return this._get_shortDesc();
		}
	}
	public int size {
		get {
			return this._get_size();
		}
	}
	public string slotType {
		get {
			return this._get_slotType();
		}
	}
	public global::System.Nullable<int> stunRemoveWeight {
		get {
			return this._get_stunRemoveWeight();
		}
	}
	public string type {
		get {
			return this._get_type();
		}
	}
}
