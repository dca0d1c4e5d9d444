using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Damage a map item took in a battle, and when its repair ends.
	/// </summary>
	public class MapItemDamageState : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MapItemDamageState(object value)
		{
			this._damage = ((int) (global::haxe.lang.Runtime.getField_f(value, "damage", 501518447, true)) );
			if (global::haxe.root.Reflect.hasField(value, "repairEndTime"))
			{
				this._repairEndTime = ( (global::haxe.lang.Runtime.getField(value, "repairEndTime", 934415291, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "repairEndTime", 934415291, true))) );
			}
			
		}
		
		public event global::System.Action<int> damageChanged;
		public int damage { get { return this._get_damage(); } }
		protected int _get_damage() { return this._damage; }
		
		public event global::System.Action<double?> repairEndTimeChanged;
		public double? repairEndTime { get { return this._get_repairEndTime(); } }
		protected double? _get_repairEndTime() { return this._repairEndTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "damage":
				{
					if (!tmp)
					{
						this._damage = global::haxe.lang.Runtime.toInt(value);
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
				case "repairEndTime":
				{
					if (!tmp)
					{
						this._repairEndTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.repairEndTimeChanged != null)
						{
							this.repairEndTimeChanged(this._repairEndTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: repairEndTime");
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
		
		protected int _damage;
		protected double? _repairEndTime;
	}
}
