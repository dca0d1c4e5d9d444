/*
 * Base for tutorial stage statistics events. TryCreate gets an event of the derived type from
 * StatisticSystem and fills the stage id, stage and substage. MaySend drops events by a stage list
 * from the defs, and the DeltaDNA parameters are built from a name set holding stageid.
 */
namespace Rambo.Statistic.Events
{
	using System.Collections.Generic;
	using System.Linq;
	using DeltaDNA;
	using Elravan.SharedLogic;
	using Rambo.SharedLogic;
	using lanvetor.rambo.defData;

	public abstract class TutorialStageEvent : TrackEventRequest
	{
		protected TutorialStageEvent()
		{
		}

		public string StageId { get; set; }

		public string TutorialStage { get; set; }

		public string TutorialSubStage { get; set; }

		public override bool MaySend(ISharedLogic logic)
		{
			// Events with no stage id skip the filter and are always sent.
			if (StageId == null) { return true; }

			var statisticsFilter = logic.Defs.statisticsFilter;
			var filter = statisticsFilter.tutorialStage;
			var contains = !filter.stages.Contains(StageId);

			// Example: with invert false a listed stage gives false != false, so it is not sent;
			// with invert true only listed stages pass.
			return filter.invert != contains;
		}

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
		{
			AddAllParameters(gameEvent, new HashSet<string> {"stageid"});
		}

		/// <summary>
		/// Fills the three properties only when StatisticSystem.TryCreateEvent succeeds; otherwise
		/// it returns false.
		/// </summary>
		public static bool TryCreate<T>(out T result, string id, string stage, string subStage) where T : TutorialStageEvent, new()
		{
			if (StatisticSystem.TryCreateEvent(out result))
			{
				result.StageId = id;
				result.TutorialStage = stage;
				result.TutorialSubStage = subStage;

				return true;
			}

			return false;
		}
	}
}
