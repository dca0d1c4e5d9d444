/*
 * Holds the NPC-chain reward section of an end-of-battle result, read once from a dynamic object
 * in the constructor. All four fields are optional: each is set only when value has it. Otherwise
 * points has no value and the other members stay null. healthBonus is wrapped in its own class,
 * which reads both of its fields without presence checks.
 */
namespace lanvetor.rambo.modules.battleModule {
	public class EndBattleResult_npcChainReward {
		protected lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward_healthBonus _healthBonus;
		protected System.Nullable<int> _points;
		protected string _pointsMilestoneRewardId;
		protected string _streakMilestoneRewardId;
		
		/// <summary>
		/// EndBattleResult calls this only when its own npcChainReward field is present.
		/// </summary>
		public EndBattleResult_npcChainReward(object value) {
			if(haxe.root.Reflect.hasField(value, "healthBonus")) {
				_healthBonus = new lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward_healthBonus(haxe.lang.Runtime.getField(value, "healthBonus", 2105145443, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "points")) {
				// Nullable, so a missing points field is not confused with zero points.
				_points = (int) haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "points", 1999508003, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "pointsMilestoneRewardId")) {
				_pointsMilestoneRewardId = (string) haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "pointsMilestoneRewardId", 740898583, true));
			}
			
			if(haxe.root.Reflect.hasField(value, "streakMilestoneRewardId")) {
				_streakMilestoneRewardId = (string) haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "streakMilestoneRewardId", 883809884, true));
			}
			
		}
		
		/// <summary>
		/// Both milestone reward ids can be null, so callers need to check before using them.
		/// </summary>
		public string streakMilestoneRewardId { get {
			return this._get_streakMilestoneRewardId();
		} }
		
		public string pointsMilestoneRewardId { get {
			return this._get_pointsMilestoneRewardId();
		} }
		
		public System.Nullable<int> points { get {
			return this._get_points();
		} }
		
		public lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward_healthBonus healthBonus { get {
			return this._get_healthBonus();
		} }
		
		protected lanvetor.rambo.modules.battleModule.EndBattleResult_npcChainReward_healthBonus _get_healthBonus() {
			return this._healthBonus;
		}
		
		protected System.Nullable<int> _get_points() {
			return this._points;
		}
		
		protected string _get_pointsMilestoneRewardId() {
			return this._pointsMilestoneRewardId;
		}
		
		protected string _get_streakMilestoneRewardId() {
			return this._streakMilestoneRewardId;
		}
		
	}
}
