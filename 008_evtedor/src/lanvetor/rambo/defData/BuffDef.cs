/*
 * Reads a buff definition from a raw object. It takes text fields for display, a type, a duration,
 * a cost per key and a display order. Every field is optional and read only if hasField finds it.
 * The value types have no null state, so a missing duration reads as 0 and a missing uiOrder as 0.
 * A missing text or cost reads as null. Nothing changes after construction.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A buff sold in the market: its type, duration and cost.
	/// </summary>
	public class BuffDef
	{
		public BuffDef(object value)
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
			
			if (global::haxe.root.Reflect.hasField(value, "type"))
			{
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "duration"))
			{
				// duration is a plain double, so a buff whose definition omits it reads as lasting
				// 0.
				this._duration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "buyCost"))
			{
				// DataConvert.dictionary keeps the keys as they are and converts each value with
				// toInt; the dictionary is null when the field is absent.
				this._buyCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "buyCost", 185780403, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "uiOrder"))
			{
				// uiOrder is a non-nullable int here, so an absent order sorts as 0.
				this._uiOrder = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true));
			}
			
		}
		
		/// <summary>
		/// All properties are read-only wrappers over fields set once in the constructor.
		/// </summary>
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string type { get { return this._get_type(); } }
		protected string _get_type() { return this._type; }
		
		public double duration { get { return this._get_duration(); } }
		protected double _get_duration() { return this._duration; }
		
		/// <summary>
		/// The dictionary itself is handed out, so a caller that edits it changes this definition
		/// too.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> buyCost { get { return this._get_buyCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_buyCost() { return this._buyCost; }
		
		public int uiOrder { get { return this._get_uiOrder(); } }
		protected int _get_uiOrder() { return this._uiOrder; }
		
		protected string _name;
		protected string _desc;
		protected string _icon;
		protected string _type;
		protected double _duration;
		protected global::System.Collections.Generic.Dictionary<string, int> _buyCost;
		protected int _uiOrder;
	}
}
