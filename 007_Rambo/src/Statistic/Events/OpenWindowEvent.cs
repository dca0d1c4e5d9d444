namespace Rambo.Statistic.Events
{
	/// <summary>
	/// Sent when a window opens; ReasonType names the window. Windows that show an offer add it
	/// through SetOfferData and its real price through the RealCurrency fields.
	/// </summary>
	[StatisticsEventType(StatisticsEventType.OpenWindow)]
	public class OpenWindowEvent : OfferEventBase
	{
		public string ReasonType { get; set; }
		public string ReasonSubType { get; set; }
		public string CohortGroup { get; set; }
		public string Stage { get; set; }
		public string RealCurrencyType { get; set; }
		public long? RealCurrencyAmount { get; set; }
	}
}
