/*
 * Holds four strings read from one sub-object: an event identifier, a group identifier, a reward
 * type and a reward value. The constructor reads each once, and the read-only properties return
 * them unchanged.
 */
namespace lanvetor.rambo.defData
{
	public class RewardReason_npcChain
	{
		/// <summary>
		/// All four values are required and stored as strings, rewardValue included, so any numeric
		/// meaning must be parsed by the caller.
		/// </summary>
		public RewardReason_npcChain(object value)
		{
			unchecked
			{
				// The four reads are independent and none is guarded by hasField, so their order
				// does not change the stored values.
				this._eventId = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "eventId", 110805653, true)) ));
				// groupId uses the same key string and hash number as the groupId read in the clan
				// headhunting sub-records.
				this._groupId = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "groupId", 116883706, true)) ));
				this._rewardType = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "rewardType", 320871881, true)) ));
				this._rewardValue = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "rewardValue", 1072103810, true)) ));
			}
		}
		
		protected string _eventId;
		
		protected string _groupId;
		
		protected string _rewardType;
		
		protected string _rewardValue;
		
		public string rewardValue
		{
			get
			{
				return ((string) this._get_rewardValue() );
			}
			
		}
		
		
		public string rewardType
		{
			get
			{
				return ((string) this._get_rewardType() );
			}
			
		}
		
		
		public string groupId
		{
			get
			{
				return ((string) this._get_groupId() );
			}
			
		}
		
		
		public string eventId
		{
			get
			{
				return ((string) this._get_eventId() );
			}
			
		}
		
		
		protected string _get_eventId()
		{
			return ((string) this._eventId );
		}
		
		
		protected string _get_groupId()
		{
			return ((string) this._groupId );
		}
		
		
		protected string _get_rewardType()
		{
			return ((string) this._rewardType );
		}
		
		
		protected string _get_rewardValue()
		{
			return ((string) this._rewardValue );
		}
		
	}
}
