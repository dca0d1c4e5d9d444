/*
 * Each class here is a one-argument function object that turns an evtedor.Event into a
 * ConditionResult. Calls enter through __hx_invoke1_o, which unpacks the argument and checks the
 * event's _hx_index. Most classes return Delta(1) for one matching index. A few report the event's
 * amount or rating delta, and one reports the rating's newValue as an Absolute result. Every event
 * that does not match gives ConditionResult.None. Only the first class holds per-instance state: a
 * resource name fixed at construction.
 */
namespace evtedor {
namespace modules {
/// <summary>
/// Reports resource gains for a single resource name, so one instance is built for each name being
/// tracked.
/// </summary>
public class ConditionProcessor_processCondition_251__Fun : haxe.lang.Function {
	/// <summary>
	/// The resource name compared with each gain event's name; it is set once in the constructor
	/// and read on every call.
	/// </summary>
	public string value4;

	public ConditionProcessor_processCondition_251__Fun(string value4) : base(1, 0) {
		this.value4 = value4;
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		// The runtime passes the argument either in the dynamic slot or, when that slot holds
		// Runtime.undefined, in the float slot. The event is read from whichever slot was used.
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		// Index 3 is handled as an Event_GainResource, and the gain only counts when its source
		// also has index 9.
		if (ev._hx_index == 3) {
			if (((Event_GainResource) ev).source._hx_index == 9) {
				int amount = ((Event_GainResource) ev).amount;
				// C# string == compares by value, ordinally and case-sensitively, so "Gold" does
				// not match "gold". A null value4 matches only a null name.
				if (((Event_GainResource) ev).name == this.value4) {
					// A zero gain is reported as None rather than Delta(0). A gain of 5 for the
					// tracked name gives Delta(5), and a negative amount passes through as a
					// negative delta.
					if (amount == 0) {
						return ConditionResult.None;
					} else {
						return ConditionResult.Delta(amount);
					}
				} else {
					return ConditionResult.None;
				}
			} else {
				return ConditionResult.None;
			}
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 12 and ignores its payload.
/// </summary>
public class ConditionProcessor_processCondition_332__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_332__Fun __hx_current;

	public ConditionProcessor_processCondition_332__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 12) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Reports the amount of each Event_CraftEquipment, which has index 27.
/// </summary>
public class ConditionProcessor_processCondition_359__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_359__Fun __hx_current;

	public ConditionProcessor_processCondition_359__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 27) {
			int amount = ((Event_CraftEquipment) ev).amount;
			// Only positive amounts count: an amount of 4 gives Delta(4), while 0 or -1 give None.
			if (amount > 0) {
				if (amount == 0) {
					return ConditionResult.None;
				} else {
					return ConditionResult.Delta(amount);
				}
			} else {
				return ConditionResult.None;
			}
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 13.
/// </summary>
public class ConditionProcessor_processCondition_336__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_336__Fun __hx_current;

	public ConditionProcessor_processCondition_336__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 13) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 22.
/// </summary>
public class ConditionProcessor_processCondition_41__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_41__Fun __hx_current;

	public ConditionProcessor_processCondition_41__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 22) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 26.
/// </summary>
public class ConditionProcessor_processCondition_355__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_355__Fun __hx_current;

	public ConditionProcessor_processCondition_355__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 26) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Reports rating increases from Event_ChangeRating, which has index 0, as deltas.
/// </summary>
public class ConditionProcessor_processCondition_278__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_278__Fun __hx_current;

	public ConditionProcessor_processCondition_278__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 0) {
			int delta = ((Event_ChangeRating) ev).delta;
			// Only rating gains count: a delta of 3 gives Delta(3), while -2 or 0 give None, so
			// losses are never reported as negative deltas.
			if (delta > 0) {
				if (delta == 0) {
					return ConditionResult.None;
				} else {
					return ConditionResult.Delta(delta);
				}
			} else {
				return ConditionResult.None;
			}
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Reports how many hero parts an Event_AddHeroParts adds; that event has index 25.
/// </summary>
public class ConditionProcessor_processCondition_344__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_344__Fun __hx_current;

	public ConditionProcessor_processCondition_344__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 25) {
			int amount = ((Event_AddHeroParts) ev).amount;
			// Zero or negative amounts give None. An amount of 2 gives Delta(2).
			if (amount > 0) {
				if (amount == 0) {
					return ConditionResult.None;
				} else {
					return ConditionResult.Delta(amount);
				}
			} else {
				return ConditionResult.None;
			}
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 14.
/// </summary>
public class ConditionProcessor_processCondition_340__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_340__Fun __hx_current;

	public ConditionProcessor_processCondition_340__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 14) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Tracks the current rating rather than counting changes to it.
/// </summary>
public class ConditionProcessor_processCondition_287__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_287__Fun __hx_current;

	public ConditionProcessor_processCondition_287__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 0) {
			// This reports the event's newValue as an Absolute result, not as a change. An event
			// carrying newValue 1200 gives Absolute(1200) whatever its delta, including when the
			// delta is negative.
			return ConditionResult.Absolute(((Event_ChangeRating) ev).newValue);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 17.
/// </summary>
public class ConditionProcessor_processCondition_116__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_116__Fun __hx_current;

	public ConditionProcessor_processCondition_116__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 17) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 5.
/// </summary>
public class ConditionProcessor_processCondition_95__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_95__Fun __hx_current;

	public ConditionProcessor_processCondition_95__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 5) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
/// <summary>
/// Adds one for every event with index 4. Any other event, including one with index 0, gives None
/// here.
/// </summary>
public class ConditionProcessor_processCondition_296__Fun : haxe.lang.Function {
	public static ConditionProcessor_processCondition_296__Fun __hx_current;

	public ConditionProcessor_processCondition_296__Fun() : base(1, 0) {
	}

	public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
		evtedor.Event ev = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (evtedor.Event)(object)__fn_float1 : (evtedor.Event)__fn_dyn1;
		if (ev._hx_index == 4) {
			return ConditionResult.Delta(1);
		} else {
			return ConditionResult.None;
		}
	}
}
}
}
