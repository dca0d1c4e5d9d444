/*
 * Reads the fields that units and heroes share from a loosely typed object and keeps them behind
 * read-only properties. UnitDef calls this constructor first, so every key here is read from the
 * same source before the subclass adds its own. Text keys and the burst values are left null when
 * absent. Attack time, attack range and move speed are plain numbers that fall back to zero.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// What heroes and units share: name, icon and description.
	/// </summary>
	public class UnitDefBase
	{
		public UnitDefBase(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "smallIcon"))
			{
				this._smallIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "smallIcon", 1827435488, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "prefabId"))
			{
				// prefabId is stored separately from the prefab and placementPrefab keys that
				// UnitDef reads, and none of them is derived from another.
				this._prefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "attackTime"))
			{
				// attackTime is a plain int, so an absent key leaves it at zero, and callers
				// cannot tell a missing value from an explicit 0.
				this._attackTime = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackTime", 119764981, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "attackRange"))
			{
				this._attackRange = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "attackRange", 198141141, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "moveSpeed"))
			{
				this._moveSpeed = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "moveSpeed", 1060136630, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "burst"))
			{
				// burst and burstReload are nullable, so unlike attackTime a missing or null key
				// gives null rather than zero. The value is read twice, once to test for null and
				// once to convert.
				this._burst = ( (global::haxe.lang.Runtime.getField(value, "burst", 988919200, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burst", 988919200, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "burstReload"))
			{
				this._burstReload = ( (global::haxe.lang.Runtime.getField(value, "burstReload", 1753576729, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "burstReload", 1753576729, true))) );
			}
			
		}
		
		/// <summary>
		/// Each public property forwards to a protected getter that returns the field, so
		/// subclasses can read a value through the getter or the field directly.
		/// </summary>
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		public string smallIcon { get { return this._get_smallIcon(); } }
		protected string _get_smallIcon() { return this._smallIcon; }
		
		public string prefabId { get { return this._get_prefabId(); } }
		protected string _get_prefabId() { return this._prefabId; }
		
		public int attackTime { get { return this._get_attackTime(); } }
		protected int _get_attackTime() { return this._attackTime; }
		
		public double attackRange { get { return this._get_attackRange(); } }
		protected double _get_attackRange() { return this._attackRange; }
		
		public double moveSpeed { get { return this._get_moveSpeed(); } }
		protected double _get_moveSpeed() { return this._moveSpeed; }
		
		public int? burst { get { return this._get_burst(); } }
		protected int? _get_burst() { return this._burst; }
		
		public int? burstReload { get { return this._get_burstReload(); } }
		protected int? _get_burstReload() { return this._burstReload; }
		
		protected string _name;
		protected string _icon;
		protected string _desc;
		protected string _smallIcon;
		protected string _prefabId;
		protected int _attackTime;
		protected double _attackRange;
		protected double _moveSpeed;
		protected int? _burst;
		protected int? _burstReload;
	}
}
