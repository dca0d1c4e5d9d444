/*
 * Holds a clan log entry that adds an optional damage amount to the fields handled by ClanLogBase.
 * The base class gets the first chance at each dispatched change. Only names it rejects reach the
 * damage case here.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A member did damage in a clan war.
	/// </summary>
	public class DamageLog : global::lanvetor.rambo.clanData.ClanLogBase, global::lanvetor.rambo.gameData.IDispatcher
	{
		public DamageLog(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "damage"))
			{
				// A missing field and a present null both leave damage null; any other value is
				// converted with toInt.
				this._damage = ( (global::haxe.lang.Runtime.getField(value, "damage", 501518447, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true))) );
			}
			
		}
		
		public event global::System.Action<int?> damageChanged;
		public int? damage { get { return this._get_damage(); } }
		protected int? _get_damage() { return this._damage; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// A false result from the base has already restored the stack, so the Pop below sees
			// the same field name.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "damage":
				{
					if (!tmp)
					{
						// A null value clears damage to null instead of being converted.
						this._damage = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.damageChanged != null)
						{
							this.damageChanged(this._damage);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: damage");
					}
				}
				break;
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _damage;
	}
}
