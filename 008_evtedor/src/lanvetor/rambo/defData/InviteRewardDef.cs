/*
 * Reads an invite reward from a dynamic object as three independent optional parts: a hero reward
 * with its boost, a nullable integer named real, and a chest reward.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// An invite reward: a hero, gold or a chest.
	/// </summary>
	public class InviteRewardDef
	{
		/// <summary>
		/// Each part is read only if its key is present, and nothing stops more than one from being
		/// set. Callers should check every part for null rather than assume exactly one is set.
		/// </summary>
		public InviteRewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "hero"))
			{
				this._hero = new global::lanvetor.rambo.defData.HeroBoostRewardDef(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "real"))
			{
				// real is null both when the key is missing and when it holds null; otherwise
				// toInt converts it.
				this._real = ( (global::haxe.lang.Runtime.getField(value, "real", 1269255006, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "real", 1269255006, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chest"))
			{
				this._chest = new global::lanvetor.rambo.defData.ChestInviteRewardDef(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			
		}
		
		public global::lanvetor.rambo.defData.HeroBoostRewardDef hero { get { return this._get_hero(); } }
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef _get_hero() { return this._hero; }
		
		public int? real { get { return this._get_real(); } }
		protected int? _get_real() { return this._real; }
		
		public global::lanvetor.rambo.defData.ChestInviteRewardDef chest { get { return this._get_chest(); } }
		protected global::lanvetor.rambo.defData.ChestInviteRewardDef _get_chest() { return this._chest; }
		
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef _hero;
		protected int? _real;
		protected global::lanvetor.rambo.defData.ChestInviteRewardDef _chest;
	}
}
