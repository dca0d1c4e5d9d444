  /*
   * Reads a selection strategy whose three settings are all optional. Two are booleans stored as
   * nullable, so an absent field stays null. The third is a nested object naming an activity. The
   * three are read independently, so any combination of them, including none, can be present.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OptionSelectionStrategy {
		protected global::System.Nullable<bool> _activitiesSchedulerWeek;
		
		protected lanvetor.rambo.defData.OptionSelectionStrategy_activityCompletionsCount _activityCompletionsCount;
		
		protected global::System.Nullable<bool> _single;
		
		
		public OptionSelectionStrategy(object value ) {
			if (global::haxe.root.Reflect.hasField(value, "activitiesSchedulerWeek")) {
				// Runtime.toBool converts the raw value; null here means the field was absent,
				// which is distinct from false.
				this._activitiesSchedulerWeek = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "activitiesSchedulerWeek", 955773858, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "activityCompletionsCount")) {
				// Built only when present; otherwise activityCompletionsCount is null.
				this._activityCompletionsCount = new lanvetor.rambo.defData.OptionSelectionStrategy_activityCompletionsCount(global::haxe.lang.Runtime.getField(value, "activityCompletionsCount", 175379303, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "single")) {
				this._single = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "single", 958490248, true));
			}
			
		}
		
		
		public global::System.Nullable<bool> single {
			get { return this._get_single(); }
		}
		
		
		public lanvetor.rambo.defData.OptionSelectionStrategy_activityCompletionsCount activityCompletionsCount {
			get { return this._get_activityCompletionsCount(); }
		}
		
		
		public global::System.Nullable<bool> activitiesSchedulerWeek {
			get { return this._get_activitiesSchedulerWeek(); }
		}
		
		
		protected global::System.Nullable<bool> _get_activitiesSchedulerWeek() {
			return this._activitiesSchedulerWeek;
		}
		
		
		protected lanvetor.rambo.defData.OptionSelectionStrategy_activityCompletionsCount _get_activityCompletionsCount() {
			return this._activityCompletionsCount;
		}
		
		
		protected global::System.Nullable<bool> _get_single() {
			return this._single;
		}
		
		
	}
}
