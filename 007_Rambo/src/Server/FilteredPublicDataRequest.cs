/*
 * Base request that posts a list of user ids plus a JSON filter schema and parses the response
 * into a per-user map; subclasses supply ParseUserData to turn each user's payload into T.
 */
using System.Collections.Generic;
using Elravan.Log;
using Elravan.Network;
using Elravan.Server;
using haxe.root;
using evtedor.server.publicDataFilter;
using Rambo.Extension;

namespace Rambo.Server
{
	public abstract class FilteredPublicDataRequest<T> : HttpRequest
		where T : class
	{
		private readonly string[] _usersIds;
		private readonly FilterSchema _schema;
		private Dictionary<string, T> _data;

		protected abstract T ParseUserData(object haxeObject);
		
		protected FilteredPublicDataRequest(string[] usersIds, FilterSchema schema) :
				base(UrlType.PublicDataFiltered, "Filtered public data request")
		{
			_usersIds = usersIds;
			_schema = schema;
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			string schema = _schema.AsJson();
			Tracer.Log(schema, TagType.Server);
			return new List<IHttpField>
			{
				new HttpJson("users", _usersIds),
				new HttpVariable("schema", schema),
			};
		}

		public Dictionary<string, T> Data
		{
			// The first read parses the raw response and stores it in _data; later reads return
			// that stored map.
			get { return _data ?? ParseResponse(); }
		}

		private Dictionary<string, T> ParseResponse()
		{
			_data = new Dictionary<string, T>();
			object userHash = haxe.Json.parse(_request.RawData);
			Array users = haxe.root.Reflect.fields(userHash);
			int i = -1;
			while (++i < users.length)
			{
				string user = (string) users[i];
				object userData = haxe.root.Reflect.field(userHash, user);
				// Users without a data field stay in the map with a null value, so every user key
				// in the response appears, e.g. {"a":{"data":{...}},"b":{}} yields a mapped to
				// parsed data and b mapped to null.
				if (!haxe.root.Reflect.hasField(userData, "data"))
				{
					_data[user] = null;
				}
				else
				{
					_data[user] = ParseUserData(haxe.root.Reflect.field(userData, "data"));
				}
			}
			return _data;
		}
	}
}
