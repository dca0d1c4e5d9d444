/*
 * Wraps a single nested definition, the tutorialStage filter. It is built from the raw field of
 * the same name and returned unchanged through a read-only property.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class StatisticsFilterDef {
		public  StatisticsFilterDef(object value) {
			this._tutorialStage = new lanvetor.rambo.defData.TutorialStageStatisticsFilterDef(haxe.lang.Runtime.getField(value, "tutorialStage", 1499459136, true));
		}
		
		
		protected lanvetor.rambo.defData.TutorialStageStatisticsFilterDef _tutorialStage;
		public lanvetor.rambo.defData.TutorialStageStatisticsFilterDef tutorialStage {
			get {
				return this._get_tutorialStage();
			}
		}
		
		
		protected lanvetor.rambo.defData.TutorialStageStatisticsFilterDef _get_tutorialStage() {
			return this._tutorialStage;
		}
	}
}
