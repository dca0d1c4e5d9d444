/*
 * Tags TutorialStageEvent with the TutorialStageStart type, adding no members.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.TutorialStageStart)]
	public class TutorialStageStartEvent : TutorialStageEvent
	{
	}
}
