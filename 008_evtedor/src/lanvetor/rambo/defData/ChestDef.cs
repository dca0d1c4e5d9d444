/*
 * Reads a chest definition from a raw object and keeps it read-only. It holds display text, single
 * and pack costs per key, and an optional nested limit. It also holds free and tutorial flags, a
 * skill id, reward categories by key, nested reward logic, a prefab id and a display order. Every
 * field is read only if hasField finds it. Nested definitions are built by their own constructors
 * from the raw field value. Missing reference fields and nullable fields stay null, while
 * packAmount, a plain int, falls back to 0.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A chest: its name and look, what a chest and a pack of chests cost, and its reward categories.
	/// </summary>
	public class ChestDef
	{
		public ChestDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buyCost"))
			{
				// Keys are kept as they are and each value is converted with toInt; a chest
				// without buyCost has a null dictionary, not an empty one.
				this._buyCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "packAmount"))
			{
				// packAmount is non-nullable, so a definition without it reads as 0.
				this._packAmount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "packAmount", 396330385, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "packCost"))
			{
				// packCost uses the same key and value conversion as buyCost, but the two are read
				// on their own; neither is derived from the other or from packAmount.
				this._packCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "packCost", 629580230, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "limited"))
			{
				// ChestLimitedDef parses the raw field itself; if the field is absent, limited
				// stays null.
				this._limited = new global::lanvetor.rambo.defData.ChestLimitedDef(global::haxe.lang.Runtime.getField(value, "limited", 250870874, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "free"))
			{
				// free has three states: true, false, or null when the field is missing or null.
				this._free = ( (global::haxe.lang.Runtime.getField(value, "free", 1136827564, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "free", 1136827564, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "tutorial"))
			{
				// tutorial follows the same three-state rule as free.
				this._tutorial = ( (global::haxe.lang.Runtime.getField(value, "tutorial", 45453214, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "tutorial", 45453214, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skillId"))
			{
				this._skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "skillId", 857480140, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardCategories"))
			{
				// Two levels of conversion are applied: each dictionary value is a raw array, and
				// each element of it becomes a ChestRewardCategory.
				this._rewardCategories = global::lanvetor.DataConvert.dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]>(global::haxe.lang.Runtime.getField(value, "rewardCategories", 2097871659, true), (k) => k, (v) => global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.ChestRewardCategory>(v, (e) => new global::lanvetor.rambo.defData.ChestRewardCategory(e)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardLogic"))
			{
				// The nested reward logic object is built only when the field is present.
				this._rewardLogic = new global::lanvetor.rambo.defData.ChestDef_rewardLogic(global::haxe.lang.Runtime.getField(value, "rewardLogic", 119692143, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "prefabId"))
			{
				this._prefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "uiOrder"))
			{
				// Unlike BuffDef, uiOrder here is nullable, so a missing order reads as null
				// rather than 0.
				this._uiOrder = ( (global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true))) );
			}
			
		}
		
		/// <summary>
		/// The properties only read the fields; nothing in this class writes them after the
		/// constructor.
		/// </summary>
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public global::System.Collections.Generic.Dictionary<string, int> buyCost { get { return this._get_buyCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_buyCost() { return this._buyCost; }
		
		/// <summary>
		/// A caller cannot tell an explicit 0 from a missing packAmount.
		/// </summary>
		public int packAmount { get { return this._get_packAmount(); } }
		protected int _get_packAmount() { return this._packAmount; }
		
		public global::System.Collections.Generic.Dictionary<string, int> packCost { get { return this._get_packCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_packCost() { return this._packCost; }
		
		public global::lanvetor.rambo.defData.ChestLimitedDef limited { get { return this._get_limited(); } }
		protected global::lanvetor.rambo.defData.ChestLimitedDef _get_limited() { return this._limited; }
		
		public bool? free { get { return this._get_free(); } }
		protected bool? _get_free() { return this._free; }
		
		public bool? tutorial { get { return this._get_tutorial(); } }
		protected bool? _get_tutorial() { return this._tutorial; }
		
		public string skillId { get { return this._get_skillId(); } }
		protected string _get_skillId() { return this._skillId; }
		
		/// <summary>
		/// The dictionary and its arrays are handed out as they are, so edits by a caller show up
		/// in this definition.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> rewardCategories { get { return this._get_rewardCategories(); } }
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> _get_rewardCategories() { return this._rewardCategories; }
		
		public global::lanvetor.rambo.defData.ChestDef_rewardLogic rewardLogic { get { return this._get_rewardLogic(); } }
		protected global::lanvetor.rambo.defData.ChestDef_rewardLogic _get_rewardLogic() { return this._rewardLogic; }
		
		public string prefabId { get { return this._get_prefabId(); } }
		protected string _get_prefabId() { return this._prefabId; }
		
		public int? uiOrder { get { return this._get_uiOrder(); } }
		protected int? _get_uiOrder() { return this._uiOrder; }
		
		/// <summary>
		/// Fields are set only in the constructor; reference fields stay null when their raw field
		/// is missing.
		/// </summary>
		protected string _name;
		protected string _desc;
		protected string _icon;
		protected global::System.Collections.Generic.Dictionary<string, int> _buyCost;
		protected int _packAmount;
		protected global::System.Collections.Generic.Dictionary<string, int> _packCost;
		protected global::lanvetor.rambo.defData.ChestLimitedDef _limited;
		protected bool? _free;
		protected bool? _tutorial;
		protected string _skillId;
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ChestRewardCategory[]> _rewardCategories;
		protected global::lanvetor.rambo.defData.ChestDef_rewardLogic _rewardLogic;
		protected string _prefabId;
		protected int? _uiOrder;
	}
}
