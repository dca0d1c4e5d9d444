/*
 * Adds a required type to the SaleCategoryDef base. The nested type object is handed to
 * ProductSaleType, which parses the optional bonus and discount tables and can later accept
 * path-based updates.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleCategoryDef : global::lanvetor.rambo.defData.SaleCategoryDef
	{
		
		public ProductSaleCategoryDef(object value) : base(value)
		{
			this._type = new global::lanvetor.rambo.defData.ProductSaleType(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		
		
		protected global::lanvetor.rambo.defData.ProductSaleType _type;
		
		public global::lanvetor.rambo.defData.ProductSaleType type
		{
			get
			{
				return this._get_type();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ProductSaleType _get_type()
		{
			return this._type;
		}
		
	}
}
