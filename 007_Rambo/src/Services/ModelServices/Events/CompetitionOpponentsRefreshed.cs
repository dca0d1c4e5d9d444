/*
 * Empty event marker for refreshed competition opponents; it carries no data.
 */
namespace Rambo.Services.ModelServices.Events
{
	public class CompetitionOpponentsRefreshed : IEvent
	{
	}
}
