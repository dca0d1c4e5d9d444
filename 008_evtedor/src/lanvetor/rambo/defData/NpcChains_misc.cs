  /*
   * Copies a flat set of settings from a raw config object: numbers, strings, and two arrays
   * converted element by element into native string and int arrays. None of the fields has a
   * presence check like the optional fields in other defs. The getters hand out the stored arrays,
   * so writing into one of them changes this instance for every reader.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class NpcChains_misc {
		protected double _announcementPeriod;
		
		/// <summary>
		/// Same order as the source descriptions array, index for index.
		/// </summary>
		protected string[] _descriptions;
		
		protected string _helpTitle;
		
		protected int _milestoneStep;
		
		protected int[] _refillRealCosts;
		
		protected string _rewardDescription;
		
		protected double _streakExpirationTime;
		
		protected string _topDescription;
		
		
		public NpcChains_misc(object value ) {
			this._announcementPeriod = ((double) (global::haxe.lang.Runtime.getField_f(value, "announcementPeriod", 388796712, true)) );
			global::haxe.root.Array descriptionsArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "descriptions", 1514853367, true)) );
			{
				// Fills from the last index down to 0, so with 3 entries the loop writes indexes
				// 2, 1, then 0; an empty source gives an empty array, not null.
				int descriptionCount = descriptionsArray.length;
				this._descriptions = new string[descriptionCount];
				while (descriptionCount-- > 0) {
					this._descriptions[descriptionCount] = global::haxe.lang.Runtime.toString(descriptionsArray.__get(descriptionCount));
				}
			}
			this._helpTitle = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "helpTitle", 963163927, true));
			// Cast from the double that getField_f returns, dropping any fraction, so 4.7 stores
			// 4.
			this._milestoneStep = ((int) (global::haxe.lang.Runtime.getField_f(value, "milestoneStep", 1958456028, true)) );
			global::haxe.root.Array costsArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "refillRealCosts", 1440458418, true)) );
			{
				int costCount = costsArray.length;
				this._refillRealCosts = new int[costCount];
				while (costCount-- > 0) {
					// Each element goes through Runtime.toInt, so source entries are converted
					// rather than cast directly.
					this._refillRealCosts[costCount] = global::haxe.lang.Runtime.toInt(costsArray.__get(costCount));
				}
			}
			this._rewardDescription = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "rewardDescription", 1829105101, true));
			// Kept as a double, unlike milestoneStep, so a fractional value such as 1.5 survives
			// unchanged.
			this._streakExpirationTime = ((double) (global::haxe.lang.Runtime.getField_f(value, "streakExpirationTime", 595550202, true)) );
			this._topDescription = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "topDescription", 2081409127, true));
		}
		
		
		public string topDescription {
			get { return this._get_topDescription(); }
		}
		
		
		public double streakExpirationTime {
			get { return this._get_streakExpirationTime(); }
		}
		
		
		public string rewardDescription {
			get { return this._get_rewardDescription(); }
		}
		
		
		public int[] refillRealCosts {
			get { return this._get_refillRealCosts(); }
		}
		
		
		public int milestoneStep {
			get { return this._get_milestoneStep(); }
		}
		
		
		public string helpTitle {
			get { return this._get_helpTitle(); }
		}
		
		
		public string[] descriptions {
			get { return this._get_descriptions(); }
		}
		
		
		public double announcementPeriod {
			get { return this._get_announcementPeriod(); }
		}
		
		
		protected double _get_announcementPeriod() {
			return this._announcementPeriod;
		}
		
		
		protected string[] _get_descriptions() {
			return this._descriptions;
		}
		
		
		protected string _get_helpTitle() {
			return this._helpTitle;
		}
		
		
		protected int _get_milestoneStep() {
			return this._milestoneStep;
		}
		
		
		protected int[] _get_refillRealCosts() {
			return this._refillRealCosts;
		}
		
		
		protected string _get_rewardDescription() {
			return this._rewardDescription;
		}
		
		
		protected double _get_streakExpirationTime() {
			return this._streakExpirationTime;
		}
		
		
		protected string _get_topDescription() {
			return this._topDescription;
		}
		
		
	}
}
