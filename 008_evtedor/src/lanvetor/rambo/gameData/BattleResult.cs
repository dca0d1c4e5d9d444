/*
 * Holds a battle's outcome: a success flag, the damage and the reward. It is filled from a loosely
 * typed object and updated by Dispatch, which replaces one field per call and raises that field's
 * event after the assignment. A path deeper than one name throws for every field.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The outcome of the last battle.
	/// </summary>
	public class BattleResult : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// All three keys are optional. success stays null when it is missing or null, so an
		/// unknown outcome differs from false.
		/// </summary>
		public BattleResult(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "success"))
			{
				this._success = ( (global::haxe.lang.Runtime.getField(value, "success", 944645571, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "success", 944645571, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "damage"))
			{
				// damage and reward are kept as the objects received, with no conversion, so their
				// shape is up to the reader.
				this._damage = global::haxe.lang.Runtime.getField(value, "damage", 501518447, true);
			}
			
			if (global::haxe.root.Reflect.hasField(value, "reward"))
			{
				this._reward = global::haxe.lang.Runtime.getField(value, "reward", 186260335, true);
			}
			
		}
		
		public event global::System.Action<bool?> successChanged;
		public bool? success { get { return this._get_success(); } }
		protected bool? _get_success() { return this._success; }
		
		public event global::System.Action<object> damageChanged;
		public object damage { get { return this._get_damage(); } }
		protected object _get_damage() { return this._damage; }
		
		public event global::System.Action<object> rewardChanged;
		public object reward { get { return this._get_reward(); } }
		protected object _get_reward() { return this._reward; }
		
		/// <summary>
		/// Returns true after replacing a known field, and false, with the name pushed back, for an
		/// unknown one.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "success":
				{
					if (!tmp)
					{
						// Null maps to a null bool? rather than to false.
						this._success = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.successChanged != null)
						{
							this.successChanged(this._success);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: success");
					}
				}
				break;
				case "damage":
				{
					if (!tmp)
					{
						this._damage = value;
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
				case "reward":
				{
					if (!tmp)
					{
						this._reward = value;
						if (this.rewardChanged != null)
						{
							this.rewardChanged(this._reward);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: reward");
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
		
		protected bool? _success;
		protected object _damage;
		protected object _reward;
	}
}
