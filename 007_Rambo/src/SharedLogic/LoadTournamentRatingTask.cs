/*
 * Processing task that requests the rating of the player's current, unfinished tournament. Start
 * reads the tournament id from shared logic data. With no id it completes at once; otherwise it
 * starts a TournamentRatingRequest and forwards that request's Complete and Error to this task's
 * callbacks. Request stays null when no request was made.
 */
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Elravan.Server.Result;
using Rambo.Server;
using Rambo.SharedLogic;
using System;
using System.Collections.Generic;

namespace Rambo.SharedLogic
{
	public class LoadTournamentRatingTask : IProcessingTask
	{
		private readonly ISharedLogic _logic;

		public LoadTournamentRatingTask(ISharedLogic logic)
		{
			Request = null;
			_logic = logic;
		}

		#region IProcessingTask implementation

		public Action<IProcessingTask> Complete { get; set; }
		public Action<IProcessingTask> Error { get; set; }
		public int Priority { get; private set; }
		public Dictionary<string, object> Response { get; private set; }
		public RequestResult Result { get; private set; }

		#endregion
		public TournamentRatingRequest Request { get; private set; }

		public void Start()
		{
			string tournamentId = null;
			// A tournament counts only while its result is null; any null link in this chain
			// leaves the id null.
			if (_logic.Data != null && _logic.Data.self.tournament != null && _logic.Data.self.tournament.current != null &&  _logic.Data.self.tournament.current.result == null)
			{
				tournamentId = _logic.Data.self.tournament.current.id;
			}

			if (tournamentId == null)
			{
				Tracer.LogWarning("No tournamentId to request", TagType.General);
				// Having no tournament is reported as Complete, not Error.
				if (Complete != null)
				{
					Complete(this);
				}
				return;
			}

			Request = new TournamentRatingRequest(tournamentId);
			Request.Complete += request =>
				{
					if (Complete != null)
						Complete(this);
				};
			Request.Error += request =>
				{
					if (Error != null)
						Error(this);
				};
			Request.Start();
		}

		public void Stop()
		{
		}

		public void Clear()
		{
		}
	}
}
