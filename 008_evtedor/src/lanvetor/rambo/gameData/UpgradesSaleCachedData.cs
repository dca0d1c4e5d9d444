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
			if (global::haxe.root.Reflect.hasField(value, "items"))
			{
				this._items = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "items", 1108126720, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				this._endTime = ( (global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true))) );
			}
			
		}
		
		public event global::System.Action<string[]> itemsChanged;
		public string[] items { get { return this._get_items(); } }
		protected string[] _get_items() { return this._items; }
		
		public event global::System.Action<double?> endTimeChanged;
		public double? endTime { get { return this._get_endTime(); } }
		protected double? _get_endTime() { return this._endTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "items":
				{
					if (!tmp)
					{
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
				default:
				{
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string[] _items;
		protected double? _endTime;
	}
}
