/*
 * Holds the groupId and milestoneId strings of a reward reason, read once from a dynamic object.
 */
namespace lanvetor.rambo.defData
{
	public class RewardReason_clanHeadhuntingMilestone
	{
		public RewardReason_clanHeadhuntingMilestone(object value)
		{
			unchecked
			{
				// Both values go through Runtime.toString rather than a plain cast, and neither
				// key is guarded by hasField, so both must be present.
				this._groupId = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "groupId", 116883706, true)) ));
				this._milestoneId = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "milestoneId", 235215723, true)) ));
			}
		}
		
		protected string _groupId;
		
		protected string _milestoneId;
		
		public string milestoneId
		{
			get
			{
				return ((string) this._get_milestoneId() );
			}
			
		}
		
		
		public string groupId
		{
			get
			{
				return ((string) this._get_groupId() );
			}
			
		}
		
		
		protected string _get_groupId()
		{
			return ((string) this._groupId );
		}
		
		
		protected string _get_milestoneId()
		{
			return ((string) this._milestoneId );
		}
		
	}
}
