/*
 * Reads the gem sale section: a required period object becomes a GemSalePeriodDef, and a required
 * values list becomes an order-preserving array of ProductSaleCategoryDef.
 */
namespace lanvetor.rambo.defData
{
	using System;
	public class SaleDef_type_gem
	{
		public SaleDef_type_gem(object value)
		{
			unchecked
			{
				// Neither key is checked with hasField, unlike the optional keys in SaleDef_type,
				// so the input must carry both period and values.
				this._period = new global::lanvetor.rambo.defData.GemSalePeriodDef(((object) (global::haxe.lang.Runtime.getField(value, "period", 991650049, true)) ));
				global::haxe.root.Array a = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "values", 1337394146, true)) )) );
				int b = a.length;
				global::lanvetor.rambo.defData.ProductSaleCategoryDef[] c = new global::lanvetor.rambo.defData.ProductSaleCategoryDef[b];
				// Reverse loop fills each index in place; an empty values list gives a zero-length
				// array, not null.
				while (true)
				{
					b--;
					if (! (b >= 0) )
					{
						break;
					}
					
					c[b] = new global::lanvetor.rambo.defData.ProductSaleCategoryDef(a.__get(b));
				}
				
				this._values = ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) (c) );
			}
		}
		
		protected global::lanvetor.rambo.defData.GemSalePeriodDef _period;
		
		protected global::lanvetor.rambo.defData.ProductSaleCategoryDef[] _values;
		
		/// <summary>
		/// Both properties expose the stored array and period directly through the protected
		/// getters.
		/// </summary>
		public global::lanvetor.rambo.defData.ProductSaleCategoryDef[] values
		{
			get
			{
				return ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) this._get_values() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.GemSalePeriodDef period
		{
			get
			{
				return ((global::lanvetor.rambo.defData.GemSalePeriodDef) this._get_period() );
			}
			
		}
		
		
		protected global::lanvetor.rambo.defData.GemSalePeriodDef _get_period()
		{
			return ((global::lanvetor.rambo.defData.GemSalePeriodDef) this._period );
		}
		
		
		protected global::lanvetor.rambo.defData.ProductSaleCategoryDef[] _get_values()
		{
			return ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) this._values );
		}
		
	}
}
