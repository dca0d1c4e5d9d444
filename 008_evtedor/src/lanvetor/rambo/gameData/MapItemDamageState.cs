/*
 * Holds the damage percent an item started from and a start and end time, all optional and all
 * plain values. The constructor copies whichever keys are present. Dispatch later replaces one of
 * them per change message and raises its event; no field has inner parts, so any longer path
 * throws.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Damage a map item took in a battle, and when its repair ends.
	/// </summary>
	public class MapItemDamageState : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Missing keys leave the defaults, 0 for the percent and 0.0 for both times, so an absent
		/// value cannot be told apart from a real zero.
		/// </summary>
		public MapItemDamageState(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "startPercent"))
			{
				this._startPercent = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "startPercent", 1787203203, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "startTime"))
			{
				this._startTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "endTime"))
			{
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
			
		}
		
		public event global::System.Action<int> startPercentChanged;
		public int startPercent { get { return this._get_startPercent(); } }
		protected int _get_startPercent() { return this._startPercent; }
		
		public event global::System.Action<double> startTimeChanged;
		public double startTime { get { return this._get_startTime(); } }
		protected double _get_startTime() { return this._startTime; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "startPercent":
				{
					if (!tmp)
					{
						// The event is raised after the field is written, so a handler reading
						// startPercent sees the new number.
						this._startPercent = global::haxe.lang.Runtime.toInt(value);
						if (this.startPercentChanged != null)
						{
							this.startPercentChanged(this._startPercent);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: startPercent");
					}
				}
				break;
				case "startTime":
				{
					if (!tmp)
					{
						// Nothing here orders startTime and endTime; each is replaced on its own
						// by its own message.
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
				case "endTime":
				{
					if (!tmp)
					{
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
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
					// Unknown names are pushed back and reported with false, so the caller can
					// decide what to do with them.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected int _startPercent;
		protected double _startTime;
		protected double _endTime;
	}
}
