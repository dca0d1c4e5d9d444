/*
 * Holds a product's optional bonus and discount tables as DispatchingDictionary instances, and
 * lets them be replaced or updated later through Dispatch. The constructor builds each table only
 * when its key is present, using cached converter objects for keys and values. Dispatch pops the
 * first path segment. If nothing is left, it rebuilds the whole table from the new value and
 * raises the matching changed event; otherwise it forwards the rest of the path to the existing
 * table. bonus holds an inner DispatchingDictionary<string, int, int?> per key, while discount
 * maps to strings.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductSaleType : global::lanvetor.rambo.gameData.IDispatcher
	{
		
		/// <summary>
		/// A missing bonus or discount key leaves that table null until a Dispatch call with a
		/// one-segment path assigns it.
		/// </summary>
		public ProductSaleType(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "bonus"))
			{
				// Each converter is cached in a static __hx_current field. The first use creates
				// and stores it, and later calls reuse it instead of allocating again.
				global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_4 bonusKeyFun;
				if (( global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_4.__hx_current != null ))
				{
					bonusKeyFun = global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_4.__hx_current;
				}
				else
				{
					bonusKeyFun = new global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_4();
					global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_4.__hx_current = bonusKeyFun;
				}
				
				System.Func<string, string> bonusKey = new System.Func<string, string>(bonusKeyFun.Delegate);
				global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_1 bonusValueFun;
				if (( global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_1.__hx_current != null ))
				{
					bonusValueFun = global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_1.__hx_current;
				}
				else
				{
					bonusValueFun = new global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_1();
					global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_1.__hx_current = bonusValueFun;
				}
				
				this._bonus = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>>(bonusKey, new System.Func<object, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>>(bonusValueFun.Delegate), global::haxe.lang.Runtime.getField(value, "bonus", 922183327, true));
			}
			
			
			if (global::haxe.root.Reflect.hasField(value, "discount"))
			{
				// discount uses a separate pair of cached converters: a string key converter and a
				// value converter typed Func<object, string>.
				global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_0 discountKeyFun;
				if (( global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_0.__hx_current != null ))
				{
					discountKeyFun = global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_0.__hx_current;
				}
				else
				{
					discountKeyFun = new global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_0();
					global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun_0.__hx_current = discountKeyFun;
				}
				
				System.Func<string, string> discountKey = new System.Func<string, string>(discountKeyFun.Delegate);
				global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun discountValueFun;
				if (( global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun.__hx_current != null ))
				{
					discountValueFun = global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun.__hx_current;
				}
				else
				{
					discountValueFun = new global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun();
					global::lanvetor.rambo.defData.ProductSaleType_new_711__Fun.__hx_current = discountValueFun;
				}
				
				this._discount = new global::lanvetor.DispatchingDictionary<string, string, string>(discountKey, new System.Func<object, string>(discountValueFun.Delegate), global::haxe.lang.Runtime.getField(value, "discount", 728763585, true));
			}
			
		}
		
		
		/// <summary>
		/// Raised after Dispatch replaces the whole bonus table, with the new table, possibly null,
		/// as its argument. Forwarding into the existing table does not raise it.
		/// </summary>
		public event System.Action<global::lanvetor.DispatchingDictionary<string,global::lanvetor.DispatchingDictionary<string,int,global::System.Nullable<int>>,global::lanvetor.DispatchingDictionary<string,int,global::System.Nullable<int>>>> bonusChanged;
		
		public event System.Action<global::lanvetor.DispatchingDictionary<string,string,string>> discountChanged;
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> _bonus;
		
		protected global::lanvetor.DispatchingDictionary<string, string, string> _discount;
		
		public global::lanvetor.DispatchingDictionary<string, string, string> discount
		{
			get
			{
				return this._get_discount();
			}
		}
		
		
		public global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> bonus
		{
			get
			{
				return this._get_bonus();
			}
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> _get_bonus()
		{
			return this._bonus;
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, string, string> _get_discount()
		{
			return this._discount;
		}
		
		
		/// <summary>
		/// Applies one update addressed by path, a stack whose top is the segment for this object.
		/// It returns true when the head is bonus or discount and false otherwise, and an empty
		/// stack makes Pop throw InvalidOperationException. Example: to replace bonus wholesale,
		/// push "bonus" alone; to reach an entry inside it, push "gold" then "bonus", so Pop yields
		/// "bonus" and the rest is forwarded.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string head = path.Pop();
			// tail is true when segments remain below the head, meaning the update targets
			// something inside the table rather than the table itself.
			bool tail = ( path.Count > 0 );
			switch (head)
			{
				case "bonus":
				{
					if (( ! (tail) ))
					{
						global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> newBonus;
						// A null value clears the table, and bonusChanged still fires, with null.
						if (( value == null ))
						{
							newBonus = null;
						}
						else
						{
							// Dispatch uses its own cached converter classes, separate from the
							// constructor's. Its key converter returns strings unchanged, and its
							// value converter builds an inner DispatchingDictionary per entry.
							global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_4 bonusKeyFun;
							if (( global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_4.__hx_current != null ))
							{
								bonusKeyFun = global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_4.__hx_current;
							}
							else
							{
								bonusKeyFun = new global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_4();
								global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_4.__hx_current = bonusKeyFun;
							}
							
							System.Func<string, string> bonusKey = new System.Func<string, string>(bonusKeyFun.Delegate);
							global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_1 bonusValueFun;
							if (( global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_1.__hx_current != null ))
							{
								bonusValueFun = global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_1.__hx_current;
							}
							else
							{
								bonusValueFun = new global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_1();
								global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_1.__hx_current = bonusValueFun;
							}
							
							newBonus = new global::lanvetor.DispatchingDictionary<string, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>>(bonusKey, new System.Func<object, global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>>(bonusValueFun.Delegate), value);
						}
						
						// The old table is replaced rather than merged, so entries missing from
						// value are gone after this assignment.
						this._bonus = newBonus;
						// The event fires after the field is set, so handlers that read bonus see
						// the new table.
						if (( this.bonusChanged != null ))
						{
							this.bonusChanged(this._bonus);
						}
						
					}
					else
					{
						// Forwards the remaining path, with the head already popped. This requires
						// bonus to be non-null, since a null table makes this call throw
						// NullReferenceException.
						this.bonus.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "discount":
				{
					if (( ! (tail) ))
					{
						global::lanvetor.DispatchingDictionary<string, string, string> newDiscount;
						if (( value == null ))
						{
							newDiscount = null;
						}
						else
						{
							global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_0 discountKeyFun;
							if (( global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_0.__hx_current != null ))
							{
								discountKeyFun = global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_0.__hx_current;
							}
							else
							{
								discountKeyFun = new global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_0();
								global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun_0.__hx_current = discountKeyFun;
							}
							
							System.Func<string, string> discountKey = new System.Func<string, string>(discountKeyFun.Delegate);
							global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun discountValueFun;
							if (( global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun.__hx_current != null ))
							{
								discountValueFun = global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun.__hx_current;
							}
							else
							{
								discountValueFun = new global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun();
								global::lanvetor.rambo.defData.ProductSaleType_Dispatch_711__Fun.__hx_current = discountValueFun;
							}
							
							// Built like the bonus table, but with a value converter that passes
							// each raw value through Runtime.toString.
							newDiscount = new global::lanvetor.DispatchingDictionary<string, string, string>(discountKey, new System.Func<object, string>(discountValueFun.Delegate), value);
						}
						
						this._discount = newDiscount;
						if (( this.discountChanged != null ))
						{
							this.discountChanged(this._discount);
						}
						
					}
					else
					{
						// The same forwarding rule applies as for bonus, so discount must already
						// exist.
						this.discount.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Pushing head back restores the stack, so the caller sees the path as it was
					// before this call.
					path.Push(head);
					return false;
				}
				
			}
			
			// Reached by both handled cases, whether the table was replaced or the update was
			// forwarded.
			return true;
		}
		
	}
}
