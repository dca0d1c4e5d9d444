/*
 * Reads two numeric lists, fuseMultiplier and slotLevelMultipliers, from a dynamic record once at
 * construction. It exposes them as double arrays through read-only properties backed by protected
 * getters.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class MultiplierSkillDef
	{
		public    MultiplierSkillDef(object value)
		{
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "fuseMultiplier", 1251020418, true)) )) );
				int index = source.length;
				double[] items = new double[index];
				
				// The post-decrement test runs the body once per element and fills the copy back
				// to front. With length 3 it writes indices 2, 1 and 0, so source order is kept.
				// With length 0 the loop never runs and the result is an empty array.
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toDouble(source.__get(index));
				}
				
				this._fuseMultiplier = items;
			}
			{
				haxe.root.Array source = ((haxe.root.Array) (((haxe.root.Array) (Runtime.getField(value, "slotLevelMultipliers", 815327436, true)) )) );
				int index = source.length;
				double[] items = new double[index];
				
				while (((int) (index--) ) > 0) 
				{
					items[index] = Runtime.toDouble(source.__get(index));
				}
				
				this._slotLevelMultipliers = items;
			}
		}
		
		
		public     double[] slotLevelMultipliers
		{
			get{ return this._get_slotLevelMultipliers(); }
		}
		
		
		public     double[] fuseMultiplier
		{
			get{ return this._get_fuseMultiplier(); }
		}
		
		
		 protected   double[] _fuseMultiplier;
		
		 protected   double[] _slotLevelMultipliers;
		
		
		 protected   double[] _get_fuseMultiplier()
		{
			return this._fuseMultiplier;
		}
		
		
		 protected   double[] _get_slotLevelMultipliers()
		{
			return this._slotLevelMultipliers;
		}
		
	}
}
