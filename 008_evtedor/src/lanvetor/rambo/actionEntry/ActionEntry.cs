/*
 * Holds one action record parsed from an untyped object and keeps it current through path-based
 * change dispatch. The constructor copies each field that is present in the input. Later, Dispatch
 * takes a stack of field names with the next name on top. When the popped name is the last one,
 * Dispatch replaces that field and raises the field's Changed event with the converted value. An
 * unknown name is pushed back and reported as false, so the caller gets the path back untouched
 * and can try another dispatcher.
 */
using haxe.lang;

namespace lanvetor.rambo.actionEntry
{
	/// <summary>
	/// One action of a battle: its name and argument, where and when it was taken.
	/// </summary>
	public class ActionEntry : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// A field missing from value keeps its default: null for name, 0 for arg and time, and 0.0
		/// for posX and posY.
		/// </summary>
		public ActionEntry(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "arg"))
			{
				this._arg = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "arg", 4849238, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "posX"))
			{
				this._posX = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "posX", 1247577156, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "posY"))
			{
				this._posY = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "posY", 1247577157, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "time"))
			{
				this._time = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "time", 1291635725, true));
			}
			
		}
		
		/// <summary>
		/// Each Changed event here is raised from Dispatch, right after its field is replaced.
		/// Construction raises none of them, so subscribers see only later changes.
		/// </summary>
		public event global::System.Action<string> nameChanged;
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public event global::System.Action<int> argChanged;
		public int arg { get { return this._get_arg(); } }
		protected int _get_arg() { return this._arg; }
		
		public event global::System.Action<double> posXChanged;
		public double posX { get { return this._get_posX(); } }
		protected double _get_posX() { return this._posX; }
		
		public event global::System.Action<double> posYChanged;
		public double posY { get { return this._get_posY(); } }
		protected double _get_posY() { return this._posY; }
		
		public event global::System.Action<int> timeChanged;
		public int time { get { return this._get_time(); } }
		protected int _get_time() { return this._time; }
		
		/// <summary>
		/// path holds the remaining field names, with the next one on top. value is the raw new
		/// value for the field at the end of the path. Returns true when this entry recognised the
		/// field name.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// tmp is true when names remain below the popped one, which means the change targets
			// something inside that field. Every field here is a scalar, so that case throws for
			// every known name.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "name":
				{
					if (!tmp)
					{
						this._name = global::haxe.lang.Runtime.toString(value);
						// The event receives the converted value stored in the field, not the raw
						// input. Subscribers therefore always see a string.
						if (this.nameChanged != null)
						{
							this.nameChanged(this._name);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: name");
					}
				}
				break;
				case "arg":
				{
					if (!tmp)
					{
						// Conversion happens before the event fires, so a handler that reads arg
						// during the event already sees the new number.
						this._arg = global::haxe.lang.Runtime.toInt(value);
						if (this.argChanged != null)
						{
							this.argChanged(this._arg);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: arg");
					}
				}
				break;
				case "posX":
				{
					if (!tmp)
					{
						this._posX = global::haxe.lang.Runtime.toDouble(value);
						if (this.posXChanged != null)
						{
							this.posXChanged(this._posX);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: posX");
					}
				}
				break;
				case "posY":
				{
					if (!tmp)
					{
						this._posY = global::haxe.lang.Runtime.toDouble(value);
						if (this.posYChanged != null)
						{
							this.posYChanged(this._posY);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: posY");
					}
				}
				break;
				case "time":
				{
					if (!tmp)
					{
						this._time = global::haxe.lang.Runtime.toInt(value);
						if (this.timeChanged != null)
						{
							this.timeChanged(this._time);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: time");
					}
				}
				break;
				default:
				{
					// Pushing the name back leaves the stack exactly as it arrived. For example,
					// path ["foo"] is popped and then restored to ["foo"], so a caller can hand
					// the same path to another dispatcher.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _name;
		protected int _arg;
		protected double _posX;
		protected double _posY;
		protected int _time;
	}
}
