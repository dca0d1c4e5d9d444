/*
 * Extends TowerDef with an integer spread and parses the level list as TimeTowerLevelDef entries.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NeuroMachinegunDef : TowerDef
	{
		public    NeuroMachinegunDef(object value):base(value)
		{
			// This runs after the base constructor. The double is truncated toward zero, so 2.9
			// becomes 2.
			this._spread = ((int) (Runtime.getField_f(value, "spread", 1133691507, true)) );
		}
		
		
		public     int spread
		{
			get{ return this._get_spread(); }
		}
		
		
		 protected   int _spread;
		
		
		override  protected   MapItemLevelDef[] _init_levels(object value)
		{
			haxe.root.Array source = ((haxe.root.Array) (value) );
			int index = source.length;
			// The array is returned as MapItemLevelDef[] through array covariance, so storing
			// another level subtype into it throws ArrayTypeMismatchException.
			TimeTowerLevelDef[] levels = new TimeTowerLevelDef[index];
			
			while (((int) (index--) ) > 0) 
			{
				levels[index] = new TimeTowerLevelDef(source.__get(index));
			}
			
			return levels;
		}
		
		
		 protected   int _get_spread()
		{
			return this._spread;
		}
		
	}
}
