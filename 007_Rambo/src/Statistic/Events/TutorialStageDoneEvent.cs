/*
 * Tags TutorialStageEvent with the TutorialStageDone type, adding no members.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.TutorialStageDone)]
	public class TutorialStageDoneEvent : TutorialStageEvent
	{
	}
}
