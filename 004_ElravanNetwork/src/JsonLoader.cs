/*
 * Deserializes the finished response's UTF-8 text into T, exposed through Data; empty or
 * unparsable text records a WrongJson error so the base raises Error instead of Complete.
 */
using JsonFx.Json;
using System;

namespace Elravan.Network
{
	public class JsonLoader<T> : RequestLoader
	{
		private T _data;

		public JsonLoader(string actionName, bool printLoadedData) : base(actionName, printLoadedData) { }

		protected override bool Parse()
		{
			// Empty text is a failure with an empty exception message.
			bool hasError = string.IsNullOrEmpty(RawData);
			string errorMessage = string.Empty;
			if (!hasError)
			{
				try
				{
					_data = JsonReader.Deserialize<T>(RawData);
				}
				catch (Exception e)
				{
					errorMessage = e.ToString();
					_data = default(T);
					hasError = true;
				}
			}

			if (hasError)
			{
				SetError(LoaderErrorCode.WrongJson, $"Parse JSON error: '{errorMessage}', data:'{RawData}'");
				Log.Tracer.Log(ErrorMessage, Log.TagType.Network);

				return false;
			}

			return true;
		}

		public T Data
		{
			get { return _data; }
		}
	}
}
