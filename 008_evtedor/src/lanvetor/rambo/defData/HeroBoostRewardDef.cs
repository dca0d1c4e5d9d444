/*
 * Reads a hero reward from a dynamic object: a hero definition id string and a nested
 * HeroBoostData built from the boost object.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero given as a reward, with the boost it comes with.
	/// </summary>
	public class HeroBoostRewardDef
	{
		/// <summary>
		/// Both keys are optional, so defId and boost are null when missing.
		/// </summary>
		public HeroBoostRewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "boost"))
			{
				// The boost gets its own HeroBoostData, whose Dispatch can later change it in
				// place while this object keeps the same reference.
				this._boost = new global::lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
			}
			
		}
		
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public global::lanvetor.rambo.defData.HeroBoostData boost { get { return this._get_boost(); } }
		protected global::lanvetor.rambo.defData.HeroBoostData _get_boost() { return this._boost; }
		
		protected string _defId;
		protected global::lanvetor.rambo.defData.HeroBoostData _boost;
	}
}
