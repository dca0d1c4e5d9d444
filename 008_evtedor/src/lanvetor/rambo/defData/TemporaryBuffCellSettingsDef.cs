/*
 * Reads a settings object into a jagged array of bonus-hero string groups and a double named
 * consumablesBonusHeroPercent. Both fields are required and are exposed through read-only
 * properties backed by protected getters.
 */
namespace lanvetor.rambo.defData
{
	public class TemporaryBuffCellSettingsDef
	{
		protected string[][] _bonusHeroes;
		protected double _consumablesBonusHeroPercent;

		public TemporaryBuffCellSettingsDef(object value)
		{
			// Array mapping
			haxe.root.Array valueArray19 = (haxe.root.Array)haxe.lang.Runtime.getField(value, "bonusHeroes", 1748377319, true);
			int lenArray19 = valueArray19.length;
			// The outer and inner loops both count down from the length and fill each slot from
			// the last index to the first, so each group and each name keeps its source position.
			// An empty source yields an empty array, not null.
			string[][] outputArray19 =new string[lenArray19][];
			while (lenArray19-- > 0)
			{
				// Array mapping
				haxe.root.Array valueArray20 = (haxe.root.Array)valueArray19.__get(lenArray19);
				int lenArray20 = valueArray20.length;
				string[] outputArray20 = new string[lenArray20];
				while (lenArray20-- > 0)
				{
					// Each element is converted with Runtime.toString rather than cast.
					outputArray20[lenArray20] = haxe.lang.Runtime.toString(valueArray20.__get(lenArray20));
				}
				outputArray19[lenArray19] = outputArray20;
			}
			_bonusHeroes = outputArray19;
			_consumablesBonusHeroPercent = haxe.lang.Runtime.getField_f(value, "consumablesBonusHeroPercent", 602971164, true);
		}
		public double consumablesBonusHeroPercent
		{
			get
			{
				return _get_consumablesBonusHeroPercent();
			}
		}

		public string[][] bonusHeroes
		{
			get
			{
				return _get_bonusHeroes();
			}
		}

		protected string[][] _get_bonusHeroes()
		{
			return _bonusHeroes;
		}

		protected double _get_consumablesBonusHeroPercent()
		{
			return _consumablesBonusHeroPercent;
		}
	}
}
