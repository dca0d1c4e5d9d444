/*
 * Extends ActivatedFeatureTierDef with piggy-bank tier settings: a lock-ignoring flag, a lock
 * count and a nested resources table parsed by PiggyBankTierDef_resources. All are required and
 * are read in the constructor after the base has read its own fields.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PiggyBankTierDef : global::lanvetor.rambo.defData.ActivatedFeatureTierDef
	{
		
		public PiggyBankTierDef(object value) : base(value)
		{
			this._ignoreLocks = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "ignoreLocks", 478373814, true));
			// locksCount arrives as a double, and the int cast truncates toward zero, so 3.7
			// becomes 3.
			this._locksCount = ((int) (global::haxe.lang.Runtime.getField_f(value, "locksCount", 1856835975, true)) );
			// The resources sub-object is parsed in full here, during construction.
			this._resources = new global::lanvetor.rambo.defData.PiggyBankTierDef_resources(global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
		}
		
		
		protected bool _ignoreLocks;
		
		protected int _locksCount;
		
		protected global::lanvetor.rambo.defData.PiggyBankTierDef_resources _resources;
		
		public global::lanvetor.rambo.defData.PiggyBankTierDef_resources resources
		{
			get
			{
				return this._get_resources();
			}
		}
		
		
		public int locksCount
		{
			get
			{
				return this._get_locksCount();
			}
		}
		
		
		public bool ignoreLocks
		{
			get
			{
				return this._get_ignoreLocks();
			}
		}
		
		
		protected bool _get_ignoreLocks()
		{
			return this._ignoreLocks;
		}
		
		
		protected int _get_locksCount()
		{
			return this._locksCount;
		}
		
		
		protected global::lanvetor.rambo.defData.PiggyBankTierDef_resources _get_resources()
		{
			return this._resources;
		}
		
	}
}
