using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The clan chest points of a won battle against a player and of a won revenge.
	/// </summary>
	public class ClanChestSettingsDef_pointsPerWin
	{
		public ClanChestSettingsDef_pointsPerWin(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "pvp"))
			{
				this._pvp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "pvp", 5596074, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "revenge"))
			{
				this._revenge = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "revenge", 452535722, true));
			}
			
		}
		
		public int pvp { get { return this._get_pvp(); } }
		protected int _get_pvp() { return this._pvp; }
		
		public int revenge { get { return this._get_revenge(); } }
		protected int _get_revenge() { return this._revenge; }
		
		protected int _pvp;
		protected int _revenge;
	}
}
