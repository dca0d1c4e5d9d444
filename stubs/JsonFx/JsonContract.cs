// Stand-in for JsonFx.Json's type mapping, done by Newtonsoft.Json: public fields and read-write properties, [JsonName], [JsonIgnore], enums by name, untyped values as Dictionary<string, object>, arrays, int/long/double.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	internal static class JsonContract
	{
		public static readonly JsonSerializer Reader = Create(NullValueHandling.Ignore, Formatting.None);
		public static readonly JsonSerializer Writer = Create(NullValueHandling.Include, Formatting.None);
		public static readonly JsonSerializer PrettyWriter = Create(NullValueHandling.Include, Formatting.Indented);

		private static JsonSerializer Create(NullValueHandling nulls, Formatting formatting)
		{
			var serializer = JsonSerializer.Create(new JsonSerializerSettings
			{
				ContractResolver = Resolver.Instance,
				NullValueHandling = nulls,
				Formatting = formatting,
				DateParseHandling = DateParseHandling.None,
				FloatParseHandling = FloatParseHandling.Double,
				ObjectCreationHandling = ObjectCreationHandling.Replace,
			});
			serializer.Converters.Add(new StringEnumConverter());
			serializer.Converters.Add(new UntypedConverter());
			return serializer;
		}

		/// <summary>Reads the value at the reader into plain objects: objects to Dictionary&lt;string, object&gt;,
		/// arrays to an array of their common element type (object[] when mixed), whole numbers to int or long.</summary>
		public static object ReadUntyped(Newtonsoft.Json.JsonReader reader)
		{
			if (reader.TokenType == JsonToken.None || reader.TokenType == JsonToken.Comment)
			{
				if (!reader.Read())
					return null;
			}

			switch (reader.TokenType)
			{
				case JsonToken.StartObject:
					var dictionary = new Dictionary<string, object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndObject)
					{
						var key = (string)reader.Value;
						reader.Read();
						dictionary[key] = ReadUntyped(reader);
					}
					return dictionary;

				case JsonToken.StartArray:
					var items = new List<object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndArray)
						items.Add(ReadUntyped(reader));
					return ToArray(items);

				case JsonToken.Integer:
					if (reader.Value is long l)
						return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
					return Convert.ToDouble(reader.Value);

				case JsonToken.Null:
				case JsonToken.Undefined:
					return null;

				default:
					return reader.Value;
			}
		}

		private static Array ToArray(List<object> items)
		{
			Type common = null;
			var hasNull = false;
			foreach (var item in items)
			{
				if (item == null)
				{
					hasNull = true;
					continue;
				}
				var type = item.GetType();
				if (common == null)
					common = type;
				else if (common != type)
				{
					common = null;
					break;
				}
			}

			if (common == null || (hasNull && common.IsValueType))
				return items.ToArray();

			var array = Array.CreateInstance(common, items.Count);
			for (var i = 0; i < items.Count; i++)
				array.SetValue(items[i], i);
			return array;
		}

		private sealed class UntypedConverter : JsonConverter
		{
			public override bool CanWrite { get { return false; } }

			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(object);
			}

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return ReadUntyped(reader);
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}

		private sealed class Resolver : DefaultContractResolver
		{
			public static readonly Resolver Instance = new Resolver();

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var anonymous = objectType.IsDefined(typeof(CompilerGeneratedAttribute), false);
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
				var members = new List<MemberInfo>();
				members.AddRange(objectType.GetProperties(flags)
					.Where(p => p.CanRead && (p.CanWrite || anonymous) && p.GetIndexParameters().Length == 0));
				members.AddRange(objectType.GetFields(flags));
				return members.Where(m => !m.IsDefined(typeof(JsonIgnoreAttribute), true)).ToList();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var property = base.CreateProperty(member, memberSerialization);
				var name = member.GetCustomAttribute<JsonNameAttribute>(true);
				if (name != null && !string.IsNullOrEmpty(name.Name))
					property.PropertyName = name.Name;

				var field = member as FieldInfo;
				var prop = member as PropertyInfo;
				property.Readable = true;
				property.Writable = field != null ? !field.IsLiteral : prop.GetSetMethod(true) != null;
				property.Ignored = false;
				return property;
			}
		}
	}
}
