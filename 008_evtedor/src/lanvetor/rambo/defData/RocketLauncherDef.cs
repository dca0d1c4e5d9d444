/*
 * Extends TowerDef with a required integer burstReload and builds level entries as
 * RocketLauncherLevelDef objects.
 */
namespace lanvetor.rambo.defData
{
	using System;
	public class RocketLauncherDef : global::lanvetor.rambo.defData.TowerDef
	{
		/// <summary>
		/// base(value) runs before burstReload is read, so TowerDef's handling of the same object
		/// happens first.
		/// </summary>
		public RocketLauncherDef(object value) : base(value)
		{
			unchecked
			{
				this._burstReload = ((int) (global::haxe.lang.Runtime.getField_f(value, "burstReload", 1753576729, true)) );
			}
		}
		
		protected int _burstReload;
		
		public int burstReload
		{
			get
			{
				return ((int) this._get_burstReload() );
			}
			
		}
		
		
		protected int _get_burstReload()
		{
			return ((int) this._burstReload );
		}
		
		
		/// <summary>
		/// Turns the raw level array into RocketLauncherLevelDef objects in source order. The array
		/// is returned as MapItemLevelDef[] through array covariance, so storing a different
		/// MapItemLevelDef subtype into it later throws ArrayTypeMismatchException.
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			unchecked
			{
				// value must be the level array itself, not the object that contains it.
				global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
				int b = a.length;
				global::lanvetor.rambo.defData.RocketLauncherLevelDef[] c = new global::lanvetor.rambo.defData.RocketLauncherLevelDef[b];
				while (true)
				{
					b--;
					if (! (b >= 0) )
					{
						break;
					}
					
					c[b] = new global::lanvetor.rambo.defData.RocketLauncherLevelDef(a.__get(b));
				}
				
				return c;
			}
		}
		
	}
}
