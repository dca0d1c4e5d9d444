/*
 * Holds one clan war stage, an id and an end time, and keeps both current as changes arrive. The
 * constructor reads both fields from a raw object without checking that they exist. Dispatch then
 * applies a single change addressed by a stack of field names. On a field this class owns,
 * Dispatch stores the converted value and raises that field's Changed event. On any other field it
 * puts the name back and returns false, so the caller can try another handler.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A stage of a clan war and when it ends.
	/// </summary>
	public class ClanWarStage : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Both fields are read unconditionally, and no Changed event is raised here; events fire
		/// only from Dispatch.
		/// </summary>
		public ClanWarStage(object value)
		{
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
		}
		
		public event global::System.Action<string> idChanged;
		public string id { get { return this._get_id(); } }
		protected string _get_id() { return this._id; }
		
		public event global::System.Action<double> endTimeChanged;
		public double endTime { get { return this._get_endTime(); } }
		protected double _get_endTime() { return this._endTime; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// Any name left below this one means the path points inside a scalar field, which is
			// rejected with an exception.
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
					// Pushing the name back leaves the stack as it was received, so an override or
					// caller can pop the same name again.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _id;
		protected double _endTime;
	}
}
