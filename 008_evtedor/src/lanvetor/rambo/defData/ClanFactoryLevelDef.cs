/*
 * Extends the generator level read by ResGeneratorLevelDef with one double, speedUpCostMultiplier,
 * which is read after the base constructor has run on the same raw object.
 */
namespace lanvetor.rambo.defData
{
	public class ClanFactoryLevelDef : lanvetor.rambo.defData.ResGeneratorLevelDef
	{
		public double speedUpCostMultiplier
		{
			get
			{
				return _get_speedUpCostMultiplier();
			}
		}
		public ClanFactoryLevelDef(object value) : base(value)
		{
			_speedUpCostMultiplier = haxe.lang.Runtime.getField_f(value, "speedUpCostMultiplier", 1800593808, true);
		}
		protected double _speedUpCostMultiplier;
		protected double _get_speedUpCostMultiplier()
		{
			return this._speedUpCostMultiplier;
		}
	}
}
