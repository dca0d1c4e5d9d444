/*
 * Empty event marker for a change of competition period; it carries no data.
 */
namespace Rambo.Services.ModelServices.Events
{
	public class CompetitionPeriodChanged : IEvent
	{
	}
}
