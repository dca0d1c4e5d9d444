/*
 * Holds a hero-tomb condition with one optional count. It is read once from a raw object and
 * changes afterwards only through Dispatch with the one-name path count, which raises
 * countChanged.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Condition: collect hero tombs.
	/// </summary>
	public class ConditionDef_collectHeroTomb : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ConditionDef_collectHeroTomb(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				this._count = ( (global::haxe.lang.Runtime.getField(value, "count", 1248019663, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
			}
			
		}
		
		public event global::System.Action<int?> countChanged;
		public int? count { get { return this._get_count(); } }
		protected int? _get_count() { return this._count; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "count":
				{
					if (!tmp)
					{
						// A null change value makes count null, not 0. The event fires even when
						// the count is unchanged.
						this._count = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.countChanged != null)
						{
							this.countChanged(this._count);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: count");
					}
				}
				break;
				default:
				{
					// Any other name is put back and false is returned, so the path reaches the
					// caller as given.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int? _count;
	}
}
