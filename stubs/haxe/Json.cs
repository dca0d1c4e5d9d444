// Stand-in for the Haxe runtime (C# target): haxe.Json, JSON text to anonymous objects and arrays and back.
using haxe.lang;

namespace haxe
{
	public static class Json
	{
		public static object parse(string text)
		{
			return new haxe.format.JsonParser(text).parseRec();
		}

		public static string stringify(object value, Function replacer = null, string space = null)
		{
			return haxe.format.JsonPrinter.print(value, replacer, space);
		}
	}
}
