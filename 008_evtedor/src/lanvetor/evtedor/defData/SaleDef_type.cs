/*
 * Builds a typed view of a sale's content from a loosely typed object. Each key is read only when
 * Reflect.hasField reports it. The list keys (chests, craft, products, research, skillRerandom)
 * become arrays of category definitions, one per source element. gem, gemAuto and upgrades each
 * become a single wrapped object. A missing key leaves its field null, so readers must tell
 * "absent" apart from "empty list". Values are set once in the constructor and read back through
 * the public properties and the protected _get_ helpers.
 */
namespace lanvetor.rambo.defData
{
	using System;
	public class SaleDef_type
	{
		public SaleDef_type(object value)
		{
			unchecked
			{
				// Guarded by hasField, so a missing key leaves _chests null, while a present but
				// empty list yields a zero-length array.
				if (global::haxe.root.Reflect.hasField(value, "chests"))
				{
					// The value is cast straight to a Haxe Array; a non-array value under this key
					// fails the cast and the constructor throws.
					global::haxe.root.Array a = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "chests", 974865042, true)) )) );
					int b = a.length;
					global::lanvetor.rambo.defData.ChestSaleCategoryDef[] c = new global::lanvetor.rambo.defData.ChestSaleCategoryDef[b];
					// Walks indices from length-1 down to 0 and fills the same slot, so element
					// order matches the source: for length 3, b becomes 2, 1, 0, then -1 ends the
					// loop.
					while (true)
					{
						b--;
						if (! (b >= 0) )
						{
							break;
						}
						
						c[b] = new global::lanvetor.rambo.defData.ChestSaleCategoryDef(a.__get(b));
					}
					
					this._chests = ((global::lanvetor.rambo.defData.ChestSaleCategoryDef[]) (c) );
				}
				
				if (global::haxe.root.Reflect.hasField(value, "craft"))
				{
					// Same pattern as chests: optional key, reverse fill, source order kept.
					global::haxe.root.Array d = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "craft", 1280292000, true)) )) );
					int e = d.length;
					global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[] f = new global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[e];
					while (true)
					{
						e--;
						if (! (e >= 0) )
						{
							break;
						}
						
						f[e] = new global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef(d.__get(e));
					}
					
					this._craft = ((global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[]) (f) );
				}
				
				if (global::haxe.root.Reflect.hasField(value, "gem"))
				{
					// gem is a single nested object, not a list; SaleDef_type_gem reads its period
					// and values from it.
					this._gem = new global::lanvetor.rambo.defData.SaleDef_type_gem(((object) (global::haxe.lang.Runtime.getField(value, "gem", 5144719, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "gemAuto"))
				{
					// gemAuto also wraps one object, which SaleDef_type_gemAuto splits into a
					// periods list and a values list.
					this._gemAuto = new global::lanvetor.rambo.defData.SaleDef_type_gemAuto(((object) (global::haxe.lang.Runtime.getField(value, "gemAuto", 187400094, true)) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "products"))
				{
					// Same optional, order-keeping conversion, building ProductSaleCategoryDef
					// items, the element type also used by both gem sections.
					global::haxe.root.Array g = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "products", 1307662948, true)) )) );
					int h = g.length;
					global::lanvetor.rambo.defData.ProductSaleCategoryDef[] i = new global::lanvetor.rambo.defData.ProductSaleCategoryDef[h];
					while (true)
					{
						h--;
						if (! (h >= 0) )
						{
							break;
						}
						
						i[h] = new global::lanvetor.rambo.defData.ProductSaleCategoryDef(g.__get(h));
					}
					
					this._products = ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) (i) );
				}
				
				if (global::haxe.root.Reflect.hasField(value, "research"))
				{
					global::haxe.root.Array j = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "research", 1130777435, true)) )) );
					int k = j.length;
					global::lanvetor.rambo.defData.ResearchSaleCategoryDef[] l = new global::lanvetor.rambo.defData.ResearchSaleCategoryDef[k];
					while (true)
					{
						k--;
						if (! (k >= 0) )
						{
							break;
						}
						
						l[k] = new global::lanvetor.rambo.defData.ResearchSaleCategoryDef(j.__get(k));
					}
					
					this._research = ((global::lanvetor.rambo.defData.ResearchSaleCategoryDef[]) (l) );
				}
				
				if (global::haxe.root.Reflect.hasField(value, "skillRerandom"))
				{
					// The skillRerandom list follows the same optional-key and reverse-loop
					// pattern as the other lists.
					global::haxe.root.Array m = ((global::haxe.root.Array) (((object) (global::haxe.lang.Runtime.getField(value, "skillRerandom", 984062119, true)) )) );
					int n = m.length;
					global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[] o = new global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[n];
					while (true)
					{
						n--;
						if (! (n >= 0) )
						{
							break;
						}
						
						// Unlike the other lists, each element is created through
						// ChildClassFactory.create with the class name given as a string, then
						// cast; the cast throws if the returned object is not an
						// UpgradeSaleCategoryDef.
						o[n] = ((global::lanvetor.rambo.defData.UpgradeSaleCategoryDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.UpgradeSaleCategoryDef", m.__get(n))) );
					}
					
					this._skillRerandom = ((global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[]) (o) );
				}
				
				if (global::haxe.root.Reflect.hasField(value, "upgrades"))
				{
					// Despite the plural key, upgrades is passed whole to Options instead of being
					// turned into an array.
					this._upgrades = new global::lanvetor.rambo.defData.Options(((object) (global::haxe.lang.Runtime.getField(value, "upgrades", 1749832791, true)) ));
				}
				
			}
		}
		
		/// <summary>
		/// Each backing field stays null when its key was absent from the input object.
		/// </summary>
		protected global::lanvetor.rambo.defData.ChestSaleCategoryDef[] _chests;
		
		protected global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[] _craft;
		
		protected global::lanvetor.rambo.defData.SaleDef_type_gem _gem;
		
		protected global::lanvetor.rambo.defData.SaleDef_type_gemAuto _gemAuto;
		
		protected global::lanvetor.rambo.defData.ProductSaleCategoryDef[] _products;
		
		protected global::lanvetor.rambo.defData.ResearchSaleCategoryDef[] _research;
		
		protected global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[] _skillRerandom;
		
		protected global::lanvetor.rambo.defData.Options _upgrades;
		
		/// <summary>
		/// Properties hand back the stored reference through the _get_ helpers, so every caller
		/// shares the same arrays and objects.
		/// </summary>
		public global::lanvetor.rambo.defData.Options upgrades
		{
			get
			{
				return ((global::lanvetor.rambo.defData.Options) this._get_upgrades() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[] skillRerandom
		{
			get
			{
				return ((global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[]) this._get_skillRerandom() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.ResearchSaleCategoryDef[] research
		{
			get
			{
				return ((global::lanvetor.rambo.defData.ResearchSaleCategoryDef[]) this._get_research() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.ProductSaleCategoryDef[] products
		{
			get
			{
				return ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) this._get_products() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.SaleDef_type_gemAuto gemAuto
		{
			get
			{
				return ((global::lanvetor.rambo.defData.SaleDef_type_gemAuto) this._get_gemAuto() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.SaleDef_type_gem gem
		{
			get
			{
				return ((global::lanvetor.rambo.defData.SaleDef_type_gem) this._get_gem() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[] craft
		{
			get
			{
				return ((global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[]) this._get_craft() );
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.ChestSaleCategoryDef[] chests
		{
			get
			{
				return ((global::lanvetor.rambo.defData.ChestSaleCategoryDef[]) this._get_chests() );
			}
			
		}
		
		
		/// <summary>
		/// Returns the backing field as is, null when the key was missing.
		/// </summary>
		protected global::lanvetor.rambo.defData.ChestSaleCategoryDef[] _get_chests()
		{
			return ((global::lanvetor.rambo.defData.ChestSaleCategoryDef[]) this._chests );
		}
		
		
		protected global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[] _get_craft()
		{
			return ((global::lanvetor.rambo.defData.CraftUpgradeSaleCategoryDef[]) this._craft );
		}
		
		
		protected global::lanvetor.rambo.defData.SaleDef_type_gem _get_gem()
		{
			return ((global::lanvetor.rambo.defData.SaleDef_type_gem) this._gem );
		}
		
		
		protected global::lanvetor.rambo.defData.SaleDef_type_gemAuto _get_gemAuto()
		{
			return ((global::lanvetor.rambo.defData.SaleDef_type_gemAuto) this._gemAuto );
		}
		
		
		protected global::lanvetor.rambo.defData.ProductSaleCategoryDef[] _get_products()
		{
			return ((global::lanvetor.rambo.defData.ProductSaleCategoryDef[]) this._products );
		}
		
		
		protected global::lanvetor.rambo.defData.ResearchSaleCategoryDef[] _get_research()
		{
			return ((global::lanvetor.rambo.defData.ResearchSaleCategoryDef[]) this._research );
		}
		
		
		protected global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[] _get_skillRerandom()
		{
			return ((global::lanvetor.rambo.defData.UpgradeSaleCategoryDef[]) this._skillRerandom );
		}
		
		
		protected global::lanvetor.rambo.defData.Options _get_upgrades()
		{
			return ((global::lanvetor.rambo.defData.Options) this._upgrades );
		}
		
	}
}
