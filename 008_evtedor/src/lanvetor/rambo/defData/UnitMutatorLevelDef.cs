/*
 * Reads one level of a unit mutator as four nullable integers: damage, heal, health and hitHeal.
 * In UnitLevelDef, damage and health are plain ints that become zero when absent. Here every value
 * is null when its key is absent or null, so a caller can tell a stat that is not set from one set
 * to zero. For example, a source with only damage 12 gives damage 12 and null for the other three.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A level of a unit mutator: the unit level values it replaces; a value left out keeps the unit's own.
	/// </summary>
	public class UnitMutatorLevelDef
	{
		public UnitMutatorLevelDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "damage"))
			{
				// The value is read twice, first to compare with null and then to convert with
				// toInt.
				this._damage = ( (global::haxe.lang.Runtime.getField(value, "damage", 501518447, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heal"))
			{
				this._heal = ( (global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "health"))
			{
				this._health = ( (global::haxe.lang.Runtime.getField(value, "health", 2097555612, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "health", 2097555612, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hitHeal"))
			{
				this._hitHeal = ( (global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true))) );
			}
		}
		
		public int? damage { get { return this._get_damage(); } }
		protected int? _get_damage() { return this._damage; }
		
		public int? heal { get { return this._get_heal(); } }
		protected int? _get_heal() { return this._heal; }
		
		public int? health { get { return this._get_health(); } }
		protected int? _get_health() { return this._health; }
		
		public int? hitHeal { get { return this._get_hitHeal(); } }
		protected int? _get_hitHeal() { return this._hitHeal; }
		
		protected int? _damage;
		protected int? _heal;
		protected int? _health;
		protected int? _hitHeal;
	}
}
