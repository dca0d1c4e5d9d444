/*
 * Defines a range-bounded map item that adds three strings, a shield target, an effect icon and an
 * effect description, and whose levels are ShieldGeneratorLevelDef objects. The base constructor
 * runs first on the raw record, and then the three strings are read from the same record. The
 * _init_levels override turns a raw levels array into typed level objects.
 */
namespace lanvetor.rambo.defData
{
	using System;
	public class ShieldGeneratorDef : global::lanvetor.rambo.defData.RangeBoundedMapItemDef
	{
		/// <summary>
		/// All three shield fields are required strings.
		/// </summary>
		public ShieldGeneratorDef(object value) : base(value)
		{
			unchecked
			{
				this._shieldEffectDescription = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "shieldEffectDescription", 1194826562, true)) ));
				this._shieldEffectIcon = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "shieldEffectIcon", 355977331, true)) ));
				this._shieldTarget = global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "shieldTarget", 374298778, true)) ));
			}
		}
		
		protected string _shieldEffectDescription;
		
		protected string _shieldEffectIcon;
		
		protected string _shieldTarget;
		
		public string shieldTarget
		{
			get
			{
				return ((string) this._get_shieldTarget() );
			}
			
		}
		
		
		public string shieldEffectIcon
		{
			get
			{
				return ((string) this._get_shieldEffectIcon() );
			}
			
		}
		
		
		public string shieldEffectDescription
		{
			get
			{
				return ((string) this._get_shieldEffectDescription() );
			}
			
		}
		
		
		/// <summary>
		/// Builds the levels as ShieldGeneratorLevelDef objects in source order, returned as the
		/// base element type.
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			unchecked
			{
				// The cast throws InvalidCastException when value is some other type.
				global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
				int b = a.length;
				// The array is typed as ShieldGeneratorLevelDef[] but returned as
				// MapItemLevelDef[] through C# array covariance, so storing a different level
				// subtype into it through the base type throws ArrayTypeMismatchException.
				global::lanvetor.rambo.defData.ShieldGeneratorLevelDef[] c = new global::lanvetor.rambo.defData.ShieldGeneratorLevelDef[b];
				// b counts down from length - 1 to 0, so for three levels c[2], c[1] and c[0] are
				// filled in turn, and c[i] always comes from source element i. An empty array
				// returns an empty, non-null array.
				while (true)
				{
					b--;
					if (! (b >= 0) )
					{
						break;
					}
					
					c[b] = new global::lanvetor.rambo.defData.ShieldGeneratorLevelDef(a.__get(b));
				}
				
				return c;
			}
		}
		
		
		protected string _get_shieldEffectDescription()
		{
			return ((string) this._shieldEffectDescription );
		}
		
		
		protected string _get_shieldEffectIcon()
		{
			return ((string) this._shieldEffectIcon );
		}
		
		
		protected string _get_shieldTarget()
		{
			return ((string) this._shieldTarget );
		}
		
	}
}
