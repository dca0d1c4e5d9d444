// Stand-in for JsonFx.Json.JsonReader: reads JSON text into typed classes or plain objects through Newtonsoft.Json (see JsonContract).
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private readonly string _input;

		public JsonReader(string input)
		{
			_input = input;
		}

		public T Deserialize<T>()
		{
			return (T)Deserialize(_input, typeof(T));
		}

		public object Deserialize()
		{
			return Deserialize(_input, null);
		}

		public static T Deserialize<T>(string value)
		{
			return (T)Deserialize(value, typeof(T));
		}

		public static object Deserialize(string value)
		{
			return Deserialize(value, null);
		}

		/// <summary>Empty text gives null (or the type's default); a null type or object reads plain objects.</summary>
		public static object Deserialize(string value, Type type)
		{
			if (string.IsNullOrWhiteSpace(value))
				return type != null && type.IsValueType ? Activator.CreateInstance(type) : null;

			using (var reader = new JsonTextReader(new StringReader(value)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
			{
				if (type == null || type == typeof(object))
					return JsonContract.ReadUntyped(reader);
				return JsonContract.Reader.Deserialize(reader, type);
			}
		}

		/// <summary>Converts a plain value (e.g. a Dictionary&lt;string, object&gt; read before) to the given type.</summary>
		public static T CoerceType<T>(object value)
		{
			return (T)CoerceType(typeof(T), value);
		}

		public static object CoerceType(Type targetType, object value)
		{
			if (value == null)
				return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
			if (targetType.IsInstanceOfType(value))
				return value;

			var token = JToken.FromObject(value, JsonContract.Writer);
			using (var reader = token.CreateReader())
				return JsonContract.Reader.Deserialize(reader, targetType);
		}
	}
}
