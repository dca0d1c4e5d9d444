/*
 * Reads one perk effect from a loosely typed object, adding to what the UiSortable base
 * constructor takes from the same object. It stores an optional name and description, plus a
 * required numeric value and its value type.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PerkEffectDef : global::lanvetor.rambo.defData.UiSortable
	{
		
		public PerkEffectDef(object value) : base(value)
		{
			// description and name are read only when present, so a missing key leaves that
			// property returning null.
			if (global::haxe.root.Reflect.hasField(value, "description"))
			{
				this._description = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "description", 1595738364, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			// value and valueType are read without a presence check, and value comes through
			// getField_f as a double.
			this._value = global::haxe.lang.Runtime.getField_f(value, "value", 834174833, true);
			this._valueType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "valueType", 428714699, true));
		}
		
		
		protected string _description;
		
		protected string _name;
		
		protected double _value;
		
		protected string _valueType;
		
		public string valueType
		{
			get
			{
				return this._get_valueType();
			}
		}
		
		
		public double value
		{
			get
			{
				return this._get_value();
			}
		}
		
		
		public string name
		{
			get
			{
				return this._get_name();
			}
		}
		
		
		public string description
		{
			get
			{
				return this._get_description();
			}
		}
		
		
		protected string _get_description()
		{
			return this._description;
		}
		
		
		protected string _get_name()
		{
			return this._name;
		}
		
		
		protected double _get_value()
		{
			return this._value;
		}
		
		
		protected string _get_valueType()
		{
			return this._valueType;
		}
		
	}
}
