/*
 * Stores an optional uiOrder value and lets Dispatch update it at run time. Dispatch raises
 * uiOrderChanged with the new value.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace lanvetor.rambo.defData
{
	public class UiSortable : global::lanvetor.rambo.gameData.IDispatcher
	{
		public event Action<int?> uiOrderChanged;
		protected int? _uiOrder;

		public UiSortable(object value)
		{
			if (haxe.root.Reflect.hasField(value, "uiOrder"))
			{
				_uiOrder = new int?(haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true)));
			}
		}
		public int? uiOrder
		{
			get
			{
				return _get_uiOrder();
			}
		}

		protected int? _get_uiOrder()
		{
			return _uiOrder;
		}
		/// <summary>
		/// Pops the head of path, which must not be empty. If the head is uiOrder with nothing
		/// after it, the value is stored (null clears it), the event fires and true is returned; a
		/// deeper uiOrder path throws. Any other name is pushed back, leaving path unchanged, and
		/// false is returned. For example, a path holding only "uiOrder" with value 5 stores 5 and
		/// fires with 5.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			string next = path.Pop();
			bool complexPath = path.Count > 0;
			// Value
			if (next == "uiOrder")
			{
				if (!complexPath)
				{
					_uiOrder = value == null ? default(int?) : new int?(haxe.lang.Runtime.toInt(value));
					if (uiOrderChanged != null)
					{
						uiOrderChanged.Invoke(_uiOrder);
					}
				}
				else
				{
					throw new Exception("Invalid change dispatch: uiOrder");
				}
			}
			else
			{
				path.Push(next);
				return false;
			}
			return true;
		}
	}
}
