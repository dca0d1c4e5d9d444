/*
 * Describes one prize: guaranteed and hidden flags, an integer random weight and a PrizeReward
 * parsed from the nested reward object. All are required and are read once in the constructor.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PrizeDef
	{
		
		public PrizeDef(object value)
		{
			// isGuaranteed and isHidden are separate flags, so a prize can have both set.
			this._isGuaranteed = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isGuaranteed", 885132262, true));
			this._isHidden = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isHidden", 620731124, true));
			// randomWeight is truncated toward zero when cast from double, so 2.5 becomes 2 and
			// any weight below 1 becomes 0.
			this._randomWeight = ((int) (global::haxe.lang.Runtime.getField_f(value, "randomWeight", 1502604251, true)) );
			// The nested reward object goes straight to PrizeReward's constructor, which does its
			// own parsing.
			this._reward = new global::lanvetor.rambo.prizeReward.PrizeReward(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
		}
		
		
		protected bool _isGuaranteed;
		
		protected bool _isHidden;
		
		protected int _randomWeight;
		
		protected global::lanvetor.rambo.prizeReward.PrizeReward _reward;
		
		public global::lanvetor.rambo.prizeReward.PrizeReward reward
		{
			get
			{
				return this._get_reward();
			}
		}
		
		
		public int randomWeight
		{
			get
			{
				return this._get_randomWeight();
			}
		}
		
		
		public bool isHidden
		{
			get
			{
				return this._get_isHidden();
			}
		}
		
		
		public bool isGuaranteed
		{
			get
			{
				return this._get_isGuaranteed();
			}
		}
		
		
		protected bool _get_isGuaranteed()
		{
			return this._isGuaranteed;
		}
		
		
		protected bool _get_isHidden()
		{
			return this._isHidden;
		}
		
		
		protected int _get_randomWeight()
		{
			return this._randomWeight;
		}
		
		
		protected global::lanvetor.rambo.prizeReward.PrizeReward _get_reward()
		{
			return this._reward;
		}
		
	}
}
