/*
 * Adds no fields to ResourceStorageBaseDef; its only change is building level entries as
 * SafeBoxLevelDef.
 */
namespace lanvetor.rambo.defData
{
	using System;
	public class SafeBoxDef : global::lanvetor.rambo.defData.ResourceStorageBaseDef
	{
		public SafeBoxDef(object value) : base(value)
		{
			unchecked
			{
			}
		}
		
		/// <summary>
		/// Same reverse, index-keeping fill as other _init_levels overrides; the SafeBoxLevelDef[]
		/// is returned as MapItemLevelDef[].
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			unchecked
			{
				global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
				int b = a.length;
				global::lanvetor.rambo.defData.SafeBoxLevelDef[] c = new global::lanvetor.rambo.defData.SafeBoxLevelDef[b];
				while (true)
				{
					b--;
					if (! (b >= 0) )
					{
						break;
					}
					
					c[b] = new global::lanvetor.rambo.defData.SafeBoxLevelDef(a.__get(b));
				}
				
				return c;
			}
		}
		
	}
}
