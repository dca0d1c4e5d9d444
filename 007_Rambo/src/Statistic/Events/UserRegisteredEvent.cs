/*
 * Registration statistics event. While its DeltaDNA parameters are built, it fills UserCountry
 * from ClientInfo and passes AddAllParameters a set of rating, level and resource amount names.
 */
namespace Rambo.Statistic.Events
{
	using System.Collections.Generic;
	using DeltaDNA;
	using Rambo.SharedLogic;

	[StatisticsEventType(StatisticsEventType.UserRegistered)]
	public class UserRegisteredEvent : TrackEventRequest
	{
		public string ReasonType { get; set; }
		public string ReasonSubType { get; set; }
		public string UserCountry { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			// A null country code leaves whatever UserCountry already holds.
			if (ClientInfo.CountryCode != null)
			{
				UserCountry = ClientInfo.CountryCode;
			}

			AddAllParameters(gameEvent, new HashSet<string>
			{
				"userrating",
				"userlevel",
				"hqlevel",
				"clanlevel",

				"realsamt",
				"productamt",
				"productamtmax",
				"bucksamt",
				"bucksamtmax",
				"stoneamt",
				"stoneamtmax",
				"woodamt",
				"woodamtmax",
				"ironamt",
				"ironamtmax"
			});
		}
	}
}
