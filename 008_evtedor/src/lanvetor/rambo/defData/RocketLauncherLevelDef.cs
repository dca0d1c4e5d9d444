/*
 * Extends a tower level with an integer burst value, read from the same raw level object after the
 * base constructor has read its own keys. RocketLauncherDef builds one of these per entry of its
 * levels array.
 */
namespace lanvetor.rambo.defData
{
	public class RocketLauncherLevelDef : global::lanvetor.rambo.defData.TowerLevelDef
	{
		public RocketLauncherLevelDef(object value) : base(value)
		{
			unchecked
			{
				// Truncated from a double to an int.
				this._burst = ((int) (global::haxe.lang.Runtime.getField_f(value, "burst", 988919200, true)) );
			}
		}
		
		protected int _burst;
		
		public int burst
		{
			get
			{
				return ((int) this._get_burst() );
			}
			
		}
		
		
		protected int _get_burst()
		{
			return ((int) this._burst );
		}
		
	}
}
