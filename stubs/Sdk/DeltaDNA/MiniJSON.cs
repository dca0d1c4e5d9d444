// Stand-in for the DeltaDNA SDK's MiniJSON parser: plain JSON through JsonFx.
namespace DeltaDNA.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return JsonFx.Json.JsonReader.Deserialize(json);
		}
	}
}
