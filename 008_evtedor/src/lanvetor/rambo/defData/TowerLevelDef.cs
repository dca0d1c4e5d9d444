/*
 * Adds a required integer damage to the fields read by MapItemLevelDef, truncating the double it
 * reads toward zero.
 */
namespace lanvetor.rambo.defData
{
	public class TowerLevelDef : MapItemLevelDef
	{
		protected int _damage;

		public TowerLevelDef(object value): base(value)
		{
			_damage = (int)(haxe.lang.Runtime.getField_f(value, "damage", 501518447, true));
		}
		public int damage
		{
			get
			{
				return _get_damage();
			}
		}

		protected int _get_damage()
		{
			return _damage;
		}
	}
}
