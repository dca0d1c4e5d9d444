/*
 * Reads a clan war reward perk's value as a nullable double; it stays null both when the key is
 * absent and when its value is null, instead of becoming 0.0.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A perk won in a clan war.
	/// </summary>
	public class ClanWarRewardPerkDef
	{
		public ClanWarRewardPerkDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "value"))
			{
				this._value = ( (global::haxe.lang.Runtime.getField(value, "value", 834174833, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "value", 834174833, true))) );
			}
			
		}
		
		public double? value { get { return this._get_value(); } }
		protected double? _get_value() { return this._value; }
		
		protected double? _value;
	}
}
