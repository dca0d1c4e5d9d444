/*
 * Reads the invite reward table from a dynamic object: an array of count thresholds built as
 * InviteCountDef, a single reward built as InviteRewardDef, and two integer limits.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The rewards for inviting friends: by the number of friends registered, and the one for
	/// each friend who reaches the reward level.
	/// </summary>
	public class InvitesDef
	{
		/// <summary>
		/// All four keys are optional. Missing objects stay null and missing integers stay 0.
		/// </summary>
		public InvitesDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "byCount"))
			{
				// Elements keep their order from the source array, and nothing here sorts them by
				// userCount.
				this._byCount = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.InviteCountDef>(global::haxe.lang.Runtime.getField(value, "byCount", 704041848, true), (v) => new global::lanvetor.rambo.defData.InviteCountDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "byLevel"))
			{
				// byLevel is one reward object, not a list.
				this._byLevel = new global::lanvetor.rambo.defData.InviteRewardDef(global::haxe.lang.Runtime.getField(value, "byLevel", 1375118381, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxCount"))
			{
				// maxCount and rewardLevel are converted with toInt and kept without range checks.
				this._maxCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxCount", 1954584459, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rewardLevel"))
			{
				this._rewardLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rewardLevel", 9541525, true));
			}
			
		}
		
		public global::lanvetor.rambo.defData.InviteCountDef[] byCount { get { return this._get_byCount(); } }
		protected global::lanvetor.rambo.defData.InviteCountDef[] _get_byCount() { return this._byCount; }
		
		public global::lanvetor.rambo.defData.InviteRewardDef byLevel { get { return this._get_byLevel(); } }
		protected global::lanvetor.rambo.defData.InviteRewardDef _get_byLevel() { return this._byLevel; }
		
		public int maxCount { get { return this._get_maxCount(); } }
		protected int _get_maxCount() { return this._maxCount; }
		
		public int rewardLevel { get { return this._get_rewardLevel(); } }
		protected int _get_rewardLevel() { return this._rewardLevel; }
		
		protected global::lanvetor.rambo.defData.InviteCountDef[] _byCount;
		protected global::lanvetor.rambo.defData.InviteRewardDef _byLevel;
		protected int _maxCount;
		protected int _rewardLevel;
	}
}
