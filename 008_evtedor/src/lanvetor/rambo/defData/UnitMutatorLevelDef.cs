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
				this._damage = ( (global::haxe.lang.Runtime.getField(value, "damage", 501518447, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heal"))
			{
				this._heal = ( (global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "heal", 1158359336, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "health"))
			{
				this._health = ( (global::haxe.lang.Runtime.getField(value, "health", 2097555612, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "health", 2097555612, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "hitHeal"))
			{
				this._hitHeal = ( (global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "hitHeal", 1519436059, true))) );
			}
		}
		
		public double? damage { get { return this._get_damage(); } }
		protected double? _get_damage() { return this._damage; }
		
		public double? heal { get { return this._get_heal(); } }
		protected double? _get_heal() { return this._heal; }
		
		public int? health { get { return this._get_health(); } }
		protected int? _get_health() { return this._health; }
		
		public double? hitHeal { get { return this._get_hitHeal(); } }
		protected double? _get_hitHeal() { return this._hitHeal; }
		
		protected double? _damage;
		protected double? _heal;
		protected int? _health;
		protected double? _hitHeal;
	}
}
