// Stand-in for JsonFx.Json's member attributes: [JsonName] renames a field or property in JSON, [JsonIgnore] leaves it out.
using System;

namespace JsonFx.Json
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class JsonNameAttribute : Attribute
	{
		public JsonNameAttribute(string jsonName)
		{
			Name = jsonName;
		}

		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = false)]
	public class JsonIgnoreAttribute : Attribute
	{
	}
}
