/*
 * Keeps the state of one upgrades sale as plain fields. They start from an optional dynamic object
 * and are then changed one at a time through Dispatch. Every field is optional at construction: a
 * missing one keeps its C# default, which is null for items and endTime and 0 for discount,
 * maxCount and usedCount. Each Dispatch case replaces a whole field and then raises its Changed
 * event. None of the fields has children, so any longer path throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The upgrades a running sale offers, cached when the sale starts.
	/// </summary>
	public class UpgradesSaleCachedData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public UpgradesSaleCachedData(object value)
		{
			// Each read is guarded by hasField, so an input object with none of these keys still
			// builds, leaving every field at its default.
			if (global::haxe.root.Reflect.hasField(value, "items"))
			{
				// Every element is passed through Runtime.toString, so the array always holds
				// strings whatever the input elements were.
				this._items = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "items", 1108126720, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				// The field is read twice, once to test for null and once to convert. A present
				// but null endTime gives null, the same result as a missing key, never 0.
				this._endTime = ( (global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "discount"))
			{
				// An absent discount and an explicit 0 end up the same, so a zero discount cannot
				// be told apart from a missing one.
				this._discount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "discount", 728763585, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "maxCount"))
			{
				this._maxCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxCount", 1954584459, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "usedCount"))
			{
				this._usedCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "usedCount", 1530324306, true));
			}
			
		}
		
		public event global::System.Action<string[]> itemsChanged;
		public string[] items { get { return this._get_items(); } }
		protected string[] _get_items() { return this._items; }
		
		public event global::System.Action<double?> endTimeChanged;
		public double? endTime { get { return this._get_endTime(); } }
		protected double? _get_endTime() { return this._endTime; }
		
		public event global::System.Action<int> discountChanged;
		public int discount { get { return this._get_discount(); } }
		protected int _get_discount() { return this._discount; }
		
		public event global::System.Action<int> maxCountChanged;
		public int maxCount { get { return this._get_maxCount(); } }
		protected int _get_maxCount() { return this._maxCount; }
		
		public event global::System.Action<int> usedCountChanged;
		public int usedCount { get { return this._get_usedCount(); } }
		protected int _get_usedCount() { return this._usedCount; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp is true when names remain after the popped one, that is, when the change aims
			// below a field.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "items":
				{
					if (!tmp)
					{
						// A null value clears the list to null instead of converting it, so
						// itemsChanged can deliver null to handlers.
						this._items = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.itemsChanged != null)
						{
							this.itemsChanged(this._items);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: items");
					}
				}
				break;
				case "endTime":
				{
					if (!tmp)
					{
						this._endTime = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.endTimeChanged != null)
						{
							this.endTimeChanged(this._endTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
				}
				break;
				case "discount":
				{
					if (!tmp)
					{
						// The int fields take the value through toInt with no null branch, since
						// an int field cannot hold null the way items and endTime can.
						this._discount = global::haxe.lang.Runtime.toInt(value);
						if (this.discountChanged != null)
						{
							this.discountChanged(this._discount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: discount");
					}
				}
				break;
				case "maxCount":
				{
					if (!tmp)
					{
						this._maxCount = global::haxe.lang.Runtime.toInt(value);
						if (this.maxCountChanged != null)
						{
							this.maxCountChanged(this._maxCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: maxCount");
					}
				}
				break;
				case "usedCount":
				{
					if (!tmp)
					{
						this._usedCount = global::haxe.lang.Runtime.toInt(value);
						if (this.usedCountChanged != null)
						{
							this.usedCountChanged(this._usedCount);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: usedCount");
					}
				}
				break;
				default:
				{
					// The popped name is pushed back before returning false, so the caller
					// receives the stack unchanged.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string[] _items;
		protected double? _endTime;
		protected int _discount;
		protected int _maxCount;
		protected int _usedCount;
	}
}
