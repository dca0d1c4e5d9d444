using System;
using System.Collections.Generic;
using haxe.root;

namespace lanvetor
{
	/// <summary>
	/// Builds the typed arrays and dictionaries of the data wrappers from the dynamic state: each
	/// element, key and value goes through the given converter. A null source gives null.
	/// </summary>
	public static class DataConvert
	{
		public static T[] array<T>(object value, Func<object, T> convert)
		{
			if (value == null)
			{
				return null;
			}
			global::haxe.root.Array source = (global::haxe.root.Array) value;
			T[] result = new T[source.length];
			for (int i = 0; i < source.length; i++)
			{
				result[i] = convert(source.__get(i));
			}
			return result;
		}

		public static Dictionary<K, V> dictionary<K, V>(object value, Func<string, K> convertKey, Func<object, V> convertValue)
		{
			if (value == null)
			{
				return null;
			}
			Dictionary<K, V> result = new Dictionary<K, V>();
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(value);
			for (int i = 0; i < fields.length; i++)
			{
				string field = global::haxe.lang.Runtime.toString(fields.__get(i));
				result[convertKey(field)] = convertValue(global::haxe.root.Reflect.field(value, field));
			}
			return result;
		}
	}
}
