/*
 * Reads a product entry on top of the UiSortable base. It takes a required valueId, plus optional
 * discount, hidden and promo flags and an optional offerSlot string.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class ProductDef : global::lanvetor.rambo.defData.UiSortable
	{
		
		public ProductDef(object value) : base(value)
		{
			// The flags are stored as Nullable<bool> so that three states survive: null when the
			// key is absent, and otherwise whatever Runtime.toBool returns. This keeps an absent
			// key and a false value distinguishable.
			if (global::haxe.root.Reflect.hasField(value, "discount"))
			{
				this._discount = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "discount", 728763585, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hidden"))
			{
				this._hidden = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "hidden", 1284898666, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "offerSlot"))
			{
				// offerSlot is a string, so it simply stays null when absent.
				this._offerSlot = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "offerSlot", 255585722, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "promo"))
			{
				this._promo = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "promo", 1217389775, true))) );
			}
			
			// valueId is the only field here read without a presence check.
			this._valueId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "valueId", 1886141868, true));
		}
		
		
		/// <summary>
		/// Example: for a source with hidden set to true and no discount or promo keys, hidden
		/// holds true while discount and promo hold null.
		/// </summary>
		protected global::System.Nullable<bool> _discount;
		
		protected global::System.Nullable<bool> _hidden;
		
		protected string _offerSlot;
		
		protected global::System.Nullable<bool> _promo;
		
		protected string _valueId;
		
		public string valueId
		{
			get
			{
				return this._get_valueId();
			}
		}
		
		
		/// <summary>
		/// promo returns the stored Nullable&lt;bool&gt; unchanged, or null when the key was
		/// absent.
		/// </summary>
		public global::System.Nullable<bool> promo
		{
			get
			{
				return this._get_promo();
			}
		}
		
		
		public string offerSlot
		{
			get
			{
				return this._get_offerSlot();
			}
		}
		
		
		public global::System.Nullable<bool> hidden
		{
			get
			{
				return this._get_hidden();
			}
		}
		
		
		public global::System.Nullable<bool> discount
		{
			get
			{
				return this._get_discount();
			}
		}
		
		
		protected global::System.Nullable<bool> _get_discount()
		{
			return this._discount;
		}
		
		
		protected global::System.Nullable<bool> _get_hidden()
		{
			return this._hidden;
		}
		
		
		protected string _get_offerSlot()
		{
			return this._offerSlot;
		}
		
		
		protected global::System.Nullable<bool> _get_promo()
		{
			return this._promo;
		}
		
		
		protected string _get_valueId()
		{
			return this._valueId;
		}
		
	}
}
