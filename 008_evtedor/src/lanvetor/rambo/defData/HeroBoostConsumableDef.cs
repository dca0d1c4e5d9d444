/*
 * Reads the shared fields of a hero boost consumable from a loosely typed object;
 * HeroAbilityCardDef calls this constructor before reading its own keys. Strings stay null when
 * their key is absent. Counts and flags use nullable types, so absence and a stored null both read
 * as null. sellCost becomes a string-to-int dictionary and restriction a nested RestrictionsDef.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero boost consumable: its name and look, the experience it gives and what it costs or sells for.
	/// </summary>
	public class HeroBoostConsumableDef
	{
		public HeroBoostConsumableDef(object value)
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
			
			if (global::haxe.root.Reflect.hasField(value, "largeIcon"))
			{
				this._largeIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "largeIcon", 894124244, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				// exp is fetched twice, once for the null test and once for the conversion. A null
				// value gives null, so an exp of 0 stays 0 and is not mistaken for a missing one.
				this._exp = ( (global::haxe.lang.Runtime.getField(value, "exp", 5049501, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "realCost"))
			{
				// realCost uses the same null-keeping pattern, so callers must check HasValue
				// before using it.
				this._realCost = ( (global::haxe.lang.Runtime.getField(value, "realCost", 82918603, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "realCost", 82918603, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "sellCost"))
			{
				// Keys of sellCost are kept unchanged and each value is turned into an int with
				// Runtime.toInt, so {"a": 50} gives a dictionary mapping a to 50. The dictionary
				// is null when the key is missing.
				this._sellCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "sellCost", 605071103, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "smallIcon"))
			{
				this._smallIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "smallIcon", 1827435488, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "uiOrder"))
			{
				// uiOrder is nullable, so consumables without it read as null, and any sort on it
				// has to decide where those go.
				this._uiOrder = ( (global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unsellable"))
			{
				// unsellable is a bool? read with Runtime.toBool: it is null when absent or null
				// and the converted value otherwise, so false and missing are distinct.
				this._unsellable = ( (global::haxe.lang.Runtime.getField(value, "unsellable", 1033834885, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "unsellable", 1033834885, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				// A present restriction key always reaches the RestrictionsDef constructor,
				// whatever its value; an absent key leaves restriction null.
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
		}
		
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string largeIcon { get { return this._get_largeIcon(); } }
		protected string _get_largeIcon() { return this._largeIcon; }
		
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public int? exp { get { return this._get_exp(); } }
		protected int? _get_exp() { return this._exp; }
		
		public int? realCost { get { return this._get_realCost(); } }
		protected int? _get_realCost() { return this._realCost; }
		
		public global::System.Collections.Generic.Dictionary<string, int> sellCost { get { return this._get_sellCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_sellCost() { return this._sellCost; }
		
		public string smallIcon { get { return this._get_smallIcon(); } }
		protected string _get_smallIcon() { return this._smallIcon; }
		
		public int? uiOrder { get { return this._get_uiOrder(); } }
		protected int? _get_uiOrder() { return this._uiOrder; }
		
		public bool? unsellable { get { return this._get_unsellable(); } }
		protected bool? _get_unsellable() { return this._unsellable; }
		
		/// <summary>
		/// All properties return the stored values through protected non-virtual getters. There are
		/// no setters, and the sellCost dictionary is returned by reference, so edits by a caller
		/// show up for all holders.
		/// </summary>
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		/// <summary>
		/// These fields are protected, and HeroAbilityCardDef declares its own _sellCost of the
		/// same name, which hides this one within that class.
		/// </summary>
		protected string _name;
		protected string _desc;
		protected string _icon;
		protected string _largeIcon;
		protected string _type;
		protected int? _exp;
		protected int? _realCost;
		protected global::System.Collections.Generic.Dictionary<string, int> _sellCost;
		protected string _smallIcon;
		protected int? _uiOrder;
		protected bool? _unsellable;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
	}
}
