/*
 * Fetches the clan leaderboard, optionally for one region. The JSON array response is parsed into
 * top entries on the first read of Entries and cached.
 */
using System.Collections.Generic;
using haxe;
using haxe.root;
using Elravan.Log;
using Elravan.Network;
using Elravan.Server;
using lanvetor.rambo.clanData;

namespace Rambo.Clans
{
    class ClansTopRequest : HttpRequest
    {
	    private List<ClanDataTopEntry> _entries;

	    private readonly string _region;

		public ClansTopRequest(string region = null) : base(UrlType.ClansTop, "Clans Top Request")
		{
			_region = region;
		}

	    public List<ClanDataTopEntry> Entries
	    {
		    get
		    {
			    if (_entries == null)
			    {
				    // The cast assumes the response body is a JSON array.
				    var ja = (Array) Json.parse(_request.RawData);
					_entries = new List<ClanDataTopEntry>(ja.length);
				    for (var i = 0; i < ja.length; i++)
				    {
						_entries.Add(new ClanDataTopEntry(ja[i]));
				    }
			    }
			    return _entries;
		    }
	    }

		protected override List<IHttpField> GenerateRequestFields()
		{
			// A null or empty region falls back to the base class's fields, so no region field is
			// sent.
			if (!string.IsNullOrEmpty(_region))
			{
				return new List<IHttpField>
				{
					new HttpVariable("region", _region),
				};
			}

			return base.GenerateRequestFields();
		}
    }
}
