/*
 * Extends a resource-storage level with an integer protection value, read after the base
 * constructor has consumed the same raw object. SafeBoxDef builds one of these per entry of its
 * levels array.
 */
namespace lanvetor.rambo.defData
{
	public class SafeBoxLevelDef : global::lanvetor.rambo.defData.ResourceStorageLevelDef
	{
		public SafeBoxLevelDef(object value) : base(value)
		{
			unchecked
			{
				// Required field, truncated to int.
				this._protection = ((int) (global::haxe.lang.Runtime.getField_f(value, "protection", 1684155417, true)) );
			}
		}
		
		protected int _protection;
		
		public int protection
		{
			get
			{
				return ((int) this._get_protection() );
			}
			
		}
		
		
		protected int _get_protection()
		{
			return ((int) this._protection );
		}
		
	}
}
