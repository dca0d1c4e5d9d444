/*
 * Competition phases with implicit values: NotStarted is 0, up to Passed at 3.
 */
namespace Rambo.Models
{
	public enum CompetitionPeriod
	{
		NotStarted,
		Started,
		Finished,
		Passed,
	}
}
