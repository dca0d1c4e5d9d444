/*
 * Describes one sale shown to the player: an optional id, a required nested SaleTypeData, a start
 * time and duration, and an optional bought flag, slot and group. The constructor always builds
 * the type object and reads both times without presence checks. The other fields are copied only
 * when present. Dispatch replaces a named field and raises its Changed event. It forwards deeper
 * paths under type to the nested SaleTypeData, the only field with children.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A sale running for the player: its type, start, duration and whether it was bought.
	/// </summary>
	public class SaleData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public SaleData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "id"))
			{
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
			
			// type is always built from the source's type field, and the nested object reads its
			// own fields from that value.
			this._type = new global::lanvetor.rambo.gameData.SaleTypeData(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			// startTime and duration are read without presence checks, as plain numbers.
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			this._duration = global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
			if (global::haxe.root.Reflect.hasField(value, "bought"))
			{
				// bought is null for a present null value, and an absent field also leaves it
				// null, so null alone does not say whether the field was sent.
				this._bought = ( (global::haxe.lang.Runtime.getField(value, "bought", 1712863787, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "bought", 1712863787, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "slot"))
			{
				this._slot = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "slot", 1280695806, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "group"))
			{
				this._group = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "group", 435467071, true));
			}
			
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<global::lanvetor.rambo.gameData.SaleTypeData> typeChanged;
		public global::lanvetor.rambo.gameData.SaleTypeData type { get { return this._get_type(); } }
		protected global::lanvetor.rambo.gameData.SaleTypeData _get_type() { return this._type; }
		
		public event global::System.Action<double> startTimeChanged;
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public event global::System.Action<double> durationChanged;
		public double duration { get { return this._get_duration(); } }
		protected double _get_duration() { return this._duration; }
		
		public event global::System.Action<bool?> boughtChanged;
		public bool? bought { get { return this._get_bought(); } }
		protected bool? _get_bought() { return this._bought; }
		
		public event global::System.Action<string> slotChanged;
		public string slot { get { return this._get_slot(); } }
		protected string _get_slot() { return this._slot; }
		
		public event global::System.Action<string> groupChanged;
		public string group { get { return this._get_group(); } }
		protected string _get_group() { return this._group; }
		
		/// <summary>
		/// Pops the field name and checks for further segments. Leaf fields throw on a deeper path
		/// and type forwards it. An unknown name is pushed back and false is returned, so the
		/// caller sees the stack as it was on entry.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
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
				case "type":
				{
					if (!tmp)
					{
						// A null value sets type to null; otherwise a new SaleTypeData replaces
						// the old one, and only typeChanged reports it.
						this._type = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.SaleTypeData(value) );
						if (this.typeChanged != null)
						{
							this.typeChanged(this._type);
						}
					}
					else
					{
						// Forwards the remaining path to the current type object without raising
						// typeChanged; this method then returns true whatever the nested call
						// returns. For example, with type on top and one more name beneath, Count
						// is 1 after the pop, so the stack holding only that name goes to
						// type.Dispatch.
						this.type.Dispatch(path, value);
					}
				}
				break;
				case "startTime":
				{
					if (!tmp)
					{
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.startTimeChanged != null)
						{
							this.startTimeChanged(this._startTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
				}
				break;
				case "duration":
				{
					if (!tmp)
					{
						this._duration = global::haxe.lang.Runtime.toDouble(value);
						if (this.durationChanged != null)
						{
							this.durationChanged(this._duration);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: duration");
					}
				}
				break;
				case "bought":
				{
					if (!tmp)
					{
						// For example, a value of true stores true and raises boughtChanged(true);
						// a null value stores null and raises the event with null.
						this._bought = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.boughtChanged != null)
						{
							this.boughtChanged(this._bought);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: bought");
					}
				}
				break;
				case "slot":
				{
					if (!tmp)
					{
						this._slot = global::haxe.lang.Runtime.toString(value);
						if (this.slotChanged != null)
						{
							this.slotChanged(this._slot);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: slot");
					}
				}
				break;
				case "group":
				{
					if (!tmp)
					{
						this._group = global::haxe.lang.Runtime.toString(value);
						if (this.groupChanged != null)
						{
							this.groupChanged(this._group);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: group");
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
		
		protected string _id;
		protected global::lanvetor.rambo.gameData.SaleTypeData _type;
		protected double _startTime;
		protected double _duration;
		protected bool? _bought;
		protected string _slot;
		protected string _group;
	}
}
