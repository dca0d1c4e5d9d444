/*
 * Parses a troop template: required description, icon and name strings, an optional template-wide
 * restriction and a required set of named slots. The slots are keyed by the field names of the
 * source slots object. Each slot value is parsed into a TroopTemplateSlotDef, which carries its
 * own optional restriction.
 */
using System.Collections.Generic;


namespace lanvetor.rambo.defData
{
	public class TroopsTemplatesDef
	{
		protected string _description;
		protected string _icon;
		protected string _name;
		protected RestrictionsDef _restriction;
		protected Dictionary<string, TroopTemplateSlotDef> _slots;

		public TroopsTemplatesDef(object value)
		{
			_description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
			_icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			_name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			// The restriction is built by type name through ChildClassFactory rather than with
			// new, and it stays null when the field is absent.
			if (haxe.root.Reflect.hasField(value, "restriction"))
			{
				_restriction = (RestrictionsDef)ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			// Structure (Object) mapping to Dictionary<K, V>
			object valueObject11 = haxe.lang.Runtime.getField(value, "slots", 2127323317, true);
			Dictionary<string, TroopTemplateSlotDef> outputObject11 = new Dictionary<string, TroopTemplateSlotDef>();
			int indexObject11 = 0;
			// Reflect.fields returns the field names of the slots object. An object with no fields
			// gives an empty dictionary.
			haxe.root.Array fieldsObject11 = haxe.root.Reflect.fields(valueObject11);
			while (indexObject11 < fieldsObject11.length)
			{
				string fieldObject11 = haxe.lang.Runtime.toString(fieldsObject11.__get(indexObject11));
				indexObject11++;
				// Each slot name maps to its own TroopTemplateSlotDef. Looking up a name that was
				// not a field makes the dictionary indexer throw KeyNotFoundException.
				outputObject11.Add(fieldObject11, new TroopTemplateSlotDef(haxe.root.Reflect.field(valueObject11, fieldObject11)));
			}
			_slots = outputObject11;
		}

		public Dictionary<string, TroopTemplateSlotDef> slots
		{
			get
			{
				return _get_slots();
			}
		}

		public RestrictionsDef restriction
		{
			get
			{
				return _get_restriction();
			}
		}

		public string name
		{
			get
			{
				return _get_name();
			}
		}

		public string icon
		{
			get
			{
				return _get_icon();
			}
		}

		public string description
		{
			get
			{
				return _get_description();
			}
		}

		protected string _get_description()
		{
			return _description;
		}

		protected string _get_icon()
		{
			return _icon;
		}

		protected string _get_name()
		{
			return _name;
		}

		protected RestrictionsDef _get_restriction()
		{
			return _restriction;
		}

		protected Dictionary<string, TroopTemplateSlotDef> _get_slots()
		{
			return _slots;
		}
	}
}
