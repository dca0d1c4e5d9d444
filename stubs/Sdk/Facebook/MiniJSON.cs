// Stand-in for the Facebook SDK's MiniJSON parser: plain JSON through JsonFx.
namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return JsonFx.Json.JsonReader.Deserialize(json);
		}
	}
}
