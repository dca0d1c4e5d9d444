/*
 * Supplies the ActivatedFeatureDef base with piggy-bank tiers by overriding _init_tiers, so each
 * raw tier becomes a PiggyBankTierDef.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PiggyBankDef : global::lanvetor.rambo.defData.ActivatedFeatureDef
	{
		
		public PiggyBankDef(object value) : base(value)
		{
		}
		
		
		protected override global::lanvetor.rambo.defData.ActivatedFeatureTierDef[] _init_tiers(object value)
		{
			global::haxe.root.Array values = ((global::haxe.root.Array) (value) );
			int index = values.length;
			global::lanvetor.rambo.defData.PiggyBankTierDef[] tiers = new global::lanvetor.rambo.defData.PiggyBankTierDef[index];
			// Fills slots from last to first, and an empty array returns a zero-length array.
			while ((index > 0)){
				index = (index - 1);
				tiers[index] = new global::lanvetor.rambo.defData.PiggyBankTierDef(values.__get(index));
			}
			
			return tiers;
		}
		
	}
}
