/*
 * Builds the HOME request for the "getReplay" call, sending the battle id as its only field.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;

namespace Rambo.Battle.Initialization
{
	public class LoadReplayRequest : HttpRequest
	{
		private readonly string _battleId;

		public LoadReplayRequest(string battleId) : base(UrlType.HOME, "getReplay")
		{
			_battleId = battleId;
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField>
			{
				new HttpVariable("battleId", _battleId),
			};
		}
	}
}
