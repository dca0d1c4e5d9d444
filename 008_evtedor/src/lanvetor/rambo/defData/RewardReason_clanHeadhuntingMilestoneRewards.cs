/*
 * Holds a group identifier and a milestone identifier, read as strings from one sub-object. The
 * constructor stores both, and the read-only properties return them unchanged.
 */
namespace lanvetor.rambo.defData
{
	public class RewardReason_clanHeadhuntingMilestoneRewards
	{
		/// <summary>
		/// Reads the same two keys as RewardReason_clanHeadhuntingMilestone; keep the two in step
		/// if either changes.
		/// </summary>
		public RewardReason_clanHeadhuntingMilestoneRewards(object value)
		{
			unchecked
			{
				// Neither key is guarded by hasField, so a sub-object missing groupId still
				// constructs, with the field set from getField's lenient result.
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
