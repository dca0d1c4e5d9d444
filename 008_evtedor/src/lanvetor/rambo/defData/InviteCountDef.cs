/*
 * Pairs a friend-count threshold with the reward given at it, both read from a dynamic object.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The reward for a number of registered friends.
	/// </summary>
	public class InviteCountDef
	{
		/// <summary>
		/// Both keys are optional: a missing userCount stays 0 and a missing reward stays null.
		/// </summary>
		public InviteCountDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "userCount"))
			{
				this._userCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "userCount", 1949692548, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				// The reward object is parsed by InviteRewardDef, which may itself leave hero,
				// real or chest unset.
				this._reward = new global::lanvetor.rambo.defData.InviteRewardDef(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			
		}
		
		public int userCount { get { return this._get_userCount(); } }
		protected int _get_userCount() { return this._userCount; }
		
		public global::lanvetor.rambo.defData.InviteRewardDef reward { get { return this._get_reward(); } }
		protected global::lanvetor.rambo.defData.InviteRewardDef _get_reward() { return this._reward; }
		
		protected int _userCount;
		protected global::lanvetor.rambo.defData.InviteRewardDef _reward;
	}
}
