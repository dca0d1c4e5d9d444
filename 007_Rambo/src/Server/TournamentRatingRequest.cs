/*
 * HTTP request that sends a tournament id and the session id and reads the reply as a JSON array
 * of strings, exposed through Users.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;
using Elravan.Common;
using Rambo.SharedLogic;

namespace Rambo.Server
{
	public class TournamentRatingRequest : HttpRequest
	{
		private readonly string _tournamentId;
		private readonly string _sessionId;
		private string[] _rating;

		public string[] Users
		{
			// Casts _request to the JsonLoader type created below and caches its data on first
			// read; a null result is read again on the next access.
			get { return _rating ?? (_rating = (_request as JsonLoader<string[]>).Data); }
		}

		public TournamentRatingRequest(string tournamentId) : base(UrlType.UpdateStateRequest, "Tournament rating request")
		{
			_tournamentId = tournamentId;
			// The session id is read once here, at construction.
			_sessionId = UncaughtExceptionManager.CurrentSessionInfo.SessionId;
		}

		protected override RequestLoader CreateLoader()
		{
			return new JsonLoader<string[]>(_debugInfo, PrintLoadedData);
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField>
				{
					new HttpVariable("tournamentId", _tournamentId),
					new HttpVariable("sessionId", _sessionId)
				};
		}

	}
}
