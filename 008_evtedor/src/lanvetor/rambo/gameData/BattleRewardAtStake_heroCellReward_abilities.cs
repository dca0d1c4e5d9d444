/*
 * Holds one ability reward, a card id and its level, and keeps both in step with change messages.
 * The constructor copies a field only when the source object has it, so a missing key leaves the
 * default (null or 0). Dispatch applies later updates: it writes the new value and then raises the
 * matching Changed event, so handlers read the new value.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The ability card a hero cell gives: the card and its level.
	/// </summary>
	public class BattleRewardAtStake_heroCellReward_abilities : global::lanvetor.rambo.gameData.IDispatcher
	{
		public BattleRewardAtStake_heroCellReward_abilities(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "level"))
			{
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			
		}
		
		public event global::System.Action<string> defIdChanged;
		public string defId { get { return this._get_defId(); } }
		protected string _get_defId() { return this._defId; }
		
		public event global::System.Action<int> levelChanged;
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// The top segment names the field. Any segment left below it would point inside a
			// plain string or int, so the defId and level branches throw on such a path.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "defId":
				{
					if (!tmp)
					{
						this._defId = global::haxe.lang.Runtime.toString(value);
						// The event fires on every write, even when the new value equals the old
						// one, since nothing is compared.
						if (this.defIdChanged != null)
						{
							this.defIdChanged(this._defId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
				}
				break;
				case "level":
				{
					if (!tmp)
					{
						this._level = global::haxe.lang.Runtime.toInt(value);
						if (this.levelChanged != null)
						{
							this.levelChanged(this._level);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: level");
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back before false is returned, so the caller gets
					// the path exactly as it came and can try it elsewhere.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _defId;
		protected int _level;
	}
}
