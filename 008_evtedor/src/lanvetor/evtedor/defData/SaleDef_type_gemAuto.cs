/*
 * Reads the automatic gem sale section, which carries a list of periods where SaleDef_type_gem has
 * a single period, plus the same kind of values list. Both lists are read without hasField checks,
 * so both keys must be present. Each list becomes an array whose indices match the source list.
 */
namespace lanvetor.rambo.defData
{
	using System;
	public class SaleDef_type_gemAuto
	{
		public SaleDef_type_gemAuto(object value)
		{
			unchecked
			{
				// periods is parsed first, so if it throws, values is never read.
				global::haxe.root.Array a = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "periods", 2094628946, true)) )) );
				int b = a.length;
				global::lanvetor.rambo.defData.GemSalePeriodDef[] c = new global::lanvetor.rambo.defData.GemSalePeriodDef[b];
				// Counts b down from length-1: for two periods, c[1] is built and then c[0], which
				// leaves the source order intact.
				while (true)
				{
					b--;
					if (! (b >= 0) )
					{
						break;
					}
					
					c[b] = new global::lanvetor.rambo.defData.GemSalePeriodDef(a.__get(b));
				}
				
				this._periods = ((global::lanvetor.rambo.defData.GemSalePeriodDef[]) (c) );
				// values is converted the same way into ProductSaleCategoryDef items, matching the
				// values list of SaleDef_type_gem.
				global::haxe.root.Array d = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "values", 1337394146, true)) )) );
				int e = d.length;
				global::lanvetor.rambo.defData.ProductSaleCategoryDef[] f = new global::lanvetor.rambo.defData.ProductSaleCategoryDef[e];
				while (true)
				{
					e--;
					if (! (e >= 0) )
					{
						break;
					}
					
					f[e] = new global::lanvetor.rambo.defData.ProductSaleCategoryDef(d.__get(e));
				}
				
				this._values = ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) (f) );
			}
		}
		
		protected global::lanvetor.rambo.defData.GemSalePeriodDef[] _periods;
		
		protected global::lanvetor.rambo.defData.ProductSaleCategoryDef[] _values;
		
		public global::lanvetor.rambo.defData.ProductSaleCategoryDef[] values
		{
			get
			{
				return ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) this._get_values() );
			}
			
		}
		
		
		/// <summary>
		/// Returns the shared array, so replacing an element through it changes what every reader
		/// of this object sees.
		/// </summary>
		public global::lanvetor.rambo.defData.GemSalePeriodDef[] periods
		{
			get
			{
				return ((global::lanvetor.rambo.defData.GemSalePeriodDef[]) this._get_periods() );
			}
			
		}
		
		
		protected global::lanvetor.rambo.defData.GemSalePeriodDef[] _get_periods()
		{
			return ((global::lanvetor.rambo.defData.GemSalePeriodDef[]) this._periods );
		}
		
		
		protected global::lanvetor.rambo.defData.ProductSaleCategoryDef[] _get_values()
		{
			return ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) this._values );
		}
		
	}
}
