using System.Collections;

namespace lanvetor.SharedLogic
{
	/// <summary>
	/// The client's arguments in the form the rules read them and the batch sends them: a
	/// dictionary becomes an object with a field a key, an array a Haxe Array, their values
	/// converted the same way; anything else goes as it is.
	/// </summary>
	public static class HaxeArgs
	{
		public static object convert(object value)
		{
			IDictionary dictionary = value as IDictionary;
			if (dictionary != null)
			{
				global::haxe.lang.DynamicObject result = new global::haxe.lang.DynamicObject();
				foreach (DictionaryEntry entry in dictionary)
				{
					global::haxe.root.Reflect.setField(result, global::haxe.root.Std.@string(entry.Key), convert(entry.Value));
				}
				return result;
			}
			
			System.Array array = value as System.Array;
			if (array != null)
			{
				global::haxe.root.Array result = new global::haxe.root.Array();
				foreach (object item in array)
				{
					result.push(convert(item));
				}
				return result;
			}
			
			return value;
		}
	}
}
