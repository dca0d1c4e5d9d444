/*
 * Requests one clan's details by id. The raw response is parsed into clan data on the first read
 * of Info and cached for later reads.
 */
using System.Collections.Generic;
using haxe;
using haxe.root;
using Elravan.Network;
using Elravan.Server;
using lanvetor.rambo.clanData;

namespace Rambo.Clans
{
	public class ClanInfoRequest : HttpRequest
	{
		#region Private fields

		private readonly string _clanId;
		private ClanDataBase _clanInfo;

		#endregion

		public ClanInfoRequest(string clanId) : base(UrlType.ClanInfo, "Clan Info Request")
		{
			_clanId = clanId;
		}

		public ClanDataBase Info {
			get {
				if (_clanInfo == null)
				{
					// Info must only be read once the request holds raw response data.
					_clanInfo = new ClanDataBase(Json.parse(_request.RawData));
				}
				return _clanInfo;
			}
		}

		protected override List<IHttpField> GenerateRequestFields() {
			return new List<IHttpField>{
				new HttpVariable("clanId", _clanId),
			};
		}
	}
}
