/*
 * Adds a required attackCost to the ExpLevelDef base fields. It is read as a double and truncated
 * to int by the cast, so 5.9 becomes 5.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PlayerLevelDef : global::lanvetor.rambo.defData.ExpLevelDef
	{
		
		public PlayerLevelDef(object value) : base(value)
		{
			this._attackCost = ((int) (global::haxe.lang.Runtime.getField_f(value, "attackCost", 2079025717, true)) );
		}
		
		
		protected int _attackCost;
		
		public int attackCost
		{
			get
			{
				return this._get_attackCost();
			}
		}
		
		
		protected int _get_attackCost()
		{
			return this._attackCost;
		}
		
	}
}
