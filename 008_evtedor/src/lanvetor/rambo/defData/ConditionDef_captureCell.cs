/*
 * Holds a capture-cell condition read from a raw object: an optional cell id and an optional
 * count, each null when its key is absent. Dispatch replaces either value when the path names it
 * alone and raises its Changed event. For any other name it restores the path and returns false.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// Condition: capture a global map cell.
	/// </summary>
	public class ConditionDef_captureCell : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ConditionDef_captureCell(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "cellId"))
			{
				this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "count"))
			{
				// A count key holding null stays null instead of turning into 0.
				this._count = ( (global::haxe.lang.Runtime.getField(value, "count", 1248019663, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
			}
			
		}
		
		public event global::System.Action<string> cellIdChanged;
		public string cellId { get { return this._get_cellId(); } }
		protected string _get_cellId() { return this._cellId; }
		
		public event global::System.Action<int?> countChanged;
		public int? count { get { return this._get_count(); } }
		protected int? _get_count() { return this._count; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// Any name left below cellId or count is an error, since both are leaves. A path such
			// as cellId then x throws.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "cellId":
				{
					if (!tmp)
					{
						this._cellId = global::haxe.lang.Runtime.toString(value);
						if (this.cellIdChanged != null)
						{
							this.cellIdChanged(this._cellId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: cellId");
					}
				}
				break;
				case "count":
				{
					if (!tmp)
					{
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
					// Pushing the name back leaves the stack as it came in, so the caller can
					// offer it to another handler.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _cellId;
		protected int? _count;
	}
}
