/*
 * Parses one tutorial action: a required name, a required execute string and an args object whose
 * field names become integer dictionary keys.
 */
using System.Collections.Generic;
using System;


namespace lanvetor.rambo.defData
{
	public class TutorAction
	{
		protected Dictionary<int, string> _args;
		protected string _execute;
		protected string _name;

		public TutorAction(object value)
		{
			// Structure (Object) mapping to Dictionary<K, V>
			object valueObject8 = haxe.lang.Runtime.getField(value, "args", 1081380189, true);
			Dictionary<int, string> outputObject8 = new Dictionary<int, string>();
			int indexObject8 = 0;
			// Each field name of args, such as "0" or "1", goes through Std.parseInt and
			// Runtime.toInt to become the key. The field's value is stored as a string.
			haxe.root.Array fieldsObject8 = haxe.root.Reflect.fields(valueObject8);
			while (indexObject8 < fieldsObject8.length)
			{
				string fieldObject8 = haxe.lang.Runtime.toString(fieldsObject8.__get(indexObject8));
				indexObject8++;
				// If two names parse to the same number, such as "1" and "01", Dictionary.Add
				// throws ArgumentException.
				outputObject8.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(fieldObject8)), haxe.lang.Runtime.toString(haxe.root.Reflect.field(valueObject8, fieldObject8)));
			}
			_args = outputObject8;
			_execute = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "execute", 1275922997, true));
			_name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
		}

		public string name
		{
			get
			{
				return _get_name();
			}
		}

		public string execute
		{
			get
			{
				return _get_execute();
			}
		}

		public Dictionary<int, string> args
		{
			get
			{
				return _get_args();
			}
		}

		protected Dictionary<int, string> _get_args()
		{
			return _args;
		}

		protected string _get_execute()
		{
			return _execute;
		}

		protected string _get_name()
		{
			return _name;
		}
	}
}
