/*
 * Holds a damage and a health value, both doubles read from a dynamic record at construction. Both
 * are read without a presence check, and neither has a setter, so they stay fixed after creation.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class NightmareBattleModifier
	{
		public    NightmareBattleModifier(object value)
		{
			this._damage = Runtime.getField_f(value, "damage", 501518447, true);
			this._health = Runtime.getField_f(value, "health", 2097555612, true);
		}
		
		
		public     double health
		{
			get{ return this._get_health(); }
		}
		
		
		public     double damage
		{
			get{ return this._get_damage(); }
		}
		
		
		 protected   double _damage;
		
		 protected   double _health;
		
		
		 protected   double _get_damage()
		{
			return this._damage;
		}
		
		
		 protected   double _get_health()
		{
			return this._health;
		}
		
	}
}
