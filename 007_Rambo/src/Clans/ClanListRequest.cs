/*
 * Searches clans on the server with optional filters and exposes the results as clan data. The
 * constructor records only the filters that were given, under the server's key names.
 * GenerateRequestFields serializes them into one compact JSON "filters" field. The response must
 * be a JSON array, which is parsed on the first read of Entries and cached.
 */
using System.Collections.Generic;
using System.Text;
using haxe;
using haxe.root;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Network;
using Elravan.Server;
using lanvetor.rambo.clanData;

namespace Rambo.Clans
{
    class ClanListRequest : HttpRequest
    {
	    private List<ClanDataBase> _entries;

	    private readonly IDictionary<string, object> _filters = new Dictionary<string, object>();

		public ClanListRequest(
			string name = null,
			bool? open = null,
			int? level = null,
			int? rating = null,
			string region = null,
			int? minMembers = null,
			int? maxMembers = null) : base(UrlType.ClanList, "Clan List Request")
		{
			// An empty string is treated like null and left out.
			if (!string.IsNullOrEmpty(name))
			{
				_filters.Add("name", name);
			}
			if (open != null)
			{
				_filters.Add("open", open.Value);
			}
			if (level != null)
			{
				_filters.Add("level", level);
			}
			if (rating != null)
			{
				_filters.Add("rating", rating);
			}
			if (!string.IsNullOrEmpty(region))
			{
				_filters.Add("region", region);
			}
			if (minMembers != null)
			{
				// minMembers and maxMembers are sent under the keys minUsers and maxUsers.
				_filters.Add("minUsers", minMembers);
			}
			if (maxMembers != null)
			{
				_filters.Add("maxUsers", maxMembers);
			}
		}

	    public List<ClanDataBase> Entries
	    {
		    get
		    {
			    if (_entries == null)
			    {
				    // The cast assumes the response body is a JSON array.
				    var ja = (Array)Json.parse(_request.RawData);
					_entries = new List<ClanDataBase>(ja.length);
				    for (var i = 0; i < ja.length; i++)
				    {
						_entries.Add(new ClanDataBase(ja[i]));
				    }
			    }
			    return _entries;
		    }
	    }

		protected override List<IHttpField> GenerateRequestFields()
		{
			// With no filters set, for example ClanListRequest() with no arguments, null is
			// returned instead of an empty JSON object.
			if (_filters.Count == 0) 
				return null;

			var output = new StringBuilder();
			var writer = new JsonWriter(output, new JsonWriterSettings { PrettyPrint = false });
			writer.Write(_filters);

			return new List<IHttpField>
			{
				new HttpVariable("filters", output.ToString()),
			};
		}
    }
}
