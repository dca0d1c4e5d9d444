/*
 * Parses the required prizes array into a PrizeDef array of the same length and order, exposed
 * through the prizes property.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PrizePackDef
	{
		
		public PrizePackDef(object value)
		{
			global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "prizes", 829087137, true)) );
			int index = values.length;
			global::lanvetor.rambo.defData.PrizeDef[] prizes = new global::lanvetor.rambo.defData.PrizeDef[index];
			// Counts down from the length, so each slot i holds the PrizeDef built from element i.
			// An empty array yields an empty PrizeDef array.
			while ((index > 0)){
				index = (index - 1);
				prizes[index] = new global::lanvetor.rambo.defData.PrizeDef(values.__get(index));
			}
			
			this._prizes = prizes;
		}
		
		
		protected global::lanvetor.rambo.defData.PrizeDef[] _prizes;
		
		public global::lanvetor.rambo.defData.PrizeDef[] prizes
		{
			get
			{
				return this._get_prizes();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.PrizeDef[] _get_prizes()
		{
			return this._prizes;
		}
		
	}
}
