/*
 * Holds a sale's product ids, its values as a ProductSaleType and an optional end time, filled
 * from whichever fields a dynamic object has and then updated by path-based dispatches. Dispatch
 * pops one path segment: products and endTime accept only whole replacements and throw on deeper
 * paths, while values either gets replaced or passes the remaining path on to the
 * ProductSaleType's own Dispatch. Each replacement raises the matching changed event; an unknown
 * segment is pushed back and false returned.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The products a running sale offers and its values (bonus or discount tables), cached when
	/// the sale starts.
	/// </summary>
	public class ProductSaleCachedData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ProductSaleCachedData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "products"))
			{
				// Each element is turned into a string with toString; without the field, _products
				// stays null.
				this._products = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "products", 1307662948, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "values"))
			{
				this._values = new global::lanvetor.rambo.defData.ProductSaleType(global::haxe.lang.Runtime.getField(value, "values", 1337394146, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				this._endTime = ( (global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true))) );
			}
			
		}
		
		public event global::System.Action<string[]> productsChanged;
		public string[] products { get { return this._get_products(); } }
		protected string[] _get_products() { return this._products; }
		
		public event global::System.Action<double?> endTimeChanged;
		public double? endTime { get { return this._get_endTime(); } }
		protected double? _get_endTime() { return this._endTime; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.ProductSaleType> valuesChanged;
		public global::lanvetor.rambo.defData.ProductSaleType values { get { return this._get_values(); } }
		protected global::lanvetor.rambo.defData.ProductSaleType _get_values() { return this._values; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "products":
				{
					if (!tmp)
					{
						// A null value clears the array to null instead of converting it, so
						// subscribers must accept a null argument.
						this._products = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.productsChanged != null)
						{
							this.productsChanged(this._products);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: products");
					}
				}
				break;
				case "values":
				{
					if (!tmp)
					{
						this._values = ( (value == default(object)) ? null : new global::lanvetor.rambo.defData.ProductSaleType(value) );
						if (this.valuesChanged != null)
						{
							this.valuesChanged(this._values);
						}
					}
					else
					{
						// Nested changes go to the current ProductSaleType, so _values has to be
						// set before a deeper path arrives; the popped segment has already been
						// removed from path.
						this.values.Dispatch(path, value);
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						this._endTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				default:
				{
					// Restoring the segment leaves path as the caller passed it, so a false result
					// can be handled with the same path.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string[] _products;
		protected double? _endTime;
		protected global::lanvetor.rambo.defData.ProductSaleType _values;
	}
}
