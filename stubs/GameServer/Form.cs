// The game server's stand-in: reads the fields of a client's form POST (url-encoded, or multipart when the form carries it so).
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace GameServer
{
	internal static class Form
	{
		public static Dictionary<string, string> Read(HttpListenerRequest request)
		{
			string body;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();

			var fields = new Dictionary<string, string>();
			var type = request.ContentType ?? "";
			var at = type.IndexOf("boundary=");
			if (type.StartsWith("multipart/form-data") && at >= 0)
			{
				// Each part: --boundary CRLF headers CRLF CRLF value CRLF.
				var boundary = "--" + type.Substring(at + 9).Trim('"');
				foreach (var part in body.Split(boundary))
				{
					var nameAt = part.IndexOf("name=\"");
					var valueAt = part.IndexOf("\r\n\r\n");
					if (nameAt < 0 || valueAt < 0)
						continue;
					var name = part.Substring(nameAt + 6, part.IndexOf('"', nameAt + 6) - nameAt - 6);
					var value = part.Substring(valueAt + 4);
					fields[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
				}
				return fields;
			}

			var query = HttpUtility.ParseQueryString(body, Encoding.UTF8);
			foreach (string key in query.AllKeys)
			{
				if (key != null)
					fields[key] = query[key];
			}
			return fields;
		}
	}
}
