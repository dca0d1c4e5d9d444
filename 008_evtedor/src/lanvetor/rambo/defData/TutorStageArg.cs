/*
 * Holds up to three optional strings: action, cellId and unit. Each is set only when the matching
 * field exists and is otherwise left null, so any subset may be present.
 */
namespace lanvetor.rambo.defData
{
	public class TutorStageArg
	{
		protected string _action;
		protected string _cellId;
		protected string _unit;

		public TutorStageArg(object value)
		{
			if (haxe.root.Reflect.hasField(value, "action"))
			{
				// Runtime.toString is applied to the raw field value, so a non-string value in the
				// source is converted to text rather than rejected.
				_action = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "action", 373701558, true));
			}
			if (haxe.root.Reflect.hasField(value, "cellId"))
			{
				_cellId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			}
			if (haxe.root.Reflect.hasField(value, "unit"))
			{
				_unit = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "unit", 1302973060, true));
			}
		}
		public string unit
		{
			get
			{
				return _get_unit();
			}
		}

		public string cellId
		{
			get
			{
				return _get_cellId();
			}
		}

		public string action
		{
			get
			{
				return _get_action();
			}
		}

		protected string _get_action()
		{
			return _action;
		}

		protected string _get_cellId()
		{
			return _cellId;
		}

		protected string _get_unit()
		{
			return _unit;
		}
	}
}
