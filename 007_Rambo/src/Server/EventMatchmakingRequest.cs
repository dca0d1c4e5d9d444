/*
 * HTTP request polling matchmaking state for an event, sending the session id and event id as
 * fields.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;

namespace Rambo.Server
{
	public class EventMatchmakingRequest : HttpRequest
	{
		private readonly string _sessionId;
		private readonly string _eventId;

		public EventMatchmakingRequest(string sessionId, string eventId) : base(UrlType.EventSearchGame, "Event matchmaking state request")
		{
			_sessionId = sessionId;
			_eventId = eventId;
		}

		public bool Finished
		{
			get
			{
				object finished;
				// A missing "finished" key reads as false; a present value is cast directly to
				// bool.
				return JsonBody.TryGetValue("finished", out finished) && (bool)finished;
			}
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField>
			{
				new HttpVariable("sessionId", _sessionId),
				new HttpVariable("eventId", _eventId)
			};
		}
	}
}
