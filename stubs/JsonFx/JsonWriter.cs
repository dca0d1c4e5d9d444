// Stand-in for JsonFx.Json.JsonWriter and JsonWriterSettings: writes values as JSON text through Newtonsoft.Json (see JsonContract).
using System;
using System.IO;
using System.Text;

namespace JsonFx.Json
{
	public class JsonWriterSettings
	{
		public bool PrettyPrint { get; set; }
	}

	public class JsonWriter : IDisposable
	{
		private readonly TextWriter _output;
		private readonly JsonWriterSettings _settings;

		public JsonWriter(StringBuilder output)
			: this(output, new JsonWriterSettings())
		{
		}

		public JsonWriter(StringBuilder output, JsonWriterSettings settings)
			: this(new StringWriter(output), settings)
		{
		}

		public JsonWriter(TextWriter output, JsonWriterSettings settings)
		{
			_output = output;
			_settings = settings ?? new JsonWriterSettings();
		}

		public void Write(object value)
		{
			var serializer = _settings.PrettyPrint ? JsonContract.PrettyWriter : JsonContract.Writer;
			serializer.Serialize(_output, value);
			_output.Flush();
		}

		public static string Serialize(object value)
		{
			var output = new StringBuilder();
			using (var writer = new JsonWriter(output))
				writer.Write(value);
			return output.ToString();
		}

		public void Dispose()
		{
			_output.Flush();
		}
	}
}
