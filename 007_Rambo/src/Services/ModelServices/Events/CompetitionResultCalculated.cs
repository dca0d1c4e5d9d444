/*
 * Empty event marker for calculated competition results; it carries no data.
 */
namespace Rambo.Services.ModelServices.Events
{
	public class CompetitionResultCalculated : IEvent
	{
	}
}
