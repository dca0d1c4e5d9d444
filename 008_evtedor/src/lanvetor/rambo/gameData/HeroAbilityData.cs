/*
 * Holds one hero ability's level and optional id, built from a dynamic object and kept current by
 * Dispatch. Dispatch applies a change addressed by a stack of field names and then raises the
 * matching changed event. Both fields are leaves, so any path longer than one name throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// One hero ability card: its definition and level.
	/// </summary>
	public class HeroAbilityData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public HeroAbilityData(object value)
		{
			// Level is read without a presence check. Id below is read only when the source has
			// it, and otherwise stays null.
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
		}
		
		public event global::System.Action<int> levelChanged;
		public int level { get { return this._get_level(); } }
		protected int _get_level() { return this._level; }
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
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
				case "id":
				{
					if (!tmp)
					{
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null)
						{
							this.idChanged(this._id);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: id");
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back so the caller gets the stack as it was.
					// Returning false tells the caller that this object did not take the change.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int _level;
		protected string _id;
	}
}
