using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A clan level: the experience it starts at.
	/// </summary>
	public class ClanLevelDef
	{
		public ClanLevelDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "exp"))
			{
				this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true));
			}
		}
		
		public int exp { get { return this._get_exp(); } }
		protected int _get_exp() { return this._exp; }
		
		protected int _exp;
	}
}
