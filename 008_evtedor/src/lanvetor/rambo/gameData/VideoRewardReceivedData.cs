/*
 * Stores which ad content a video reward was for and an optional nullable time span. Both are read
 * from a dynamic object with optional fields and kept current by Dispatch. Each Dispatch case
 * replaces one field and raises its Changed event. Both fields are leaves, so a longer path
 * throws, and an unknown name is pushed back with false.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A watched video's reward: the ad content it was for and, for a speed-up, the time it saved.
	/// </summary>
	public class VideoRewardReceivedData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public VideoRewardReceivedData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "adContentId"))
			{
				// A missing adContentId leaves the field null.
				this._adContentId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "adContentId", 596681745, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "speedupTimeSpan"))
			{
				// speedupTimeSpan stays null both when the key is missing and when it holds null,
				// so null means no span at all rather than a zero span.
				this._speedupTimeSpan = ( (global::haxe.lang.Runtime.getField(value, "speedupTimeSpan", 1464449337, true) == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "speedupTimeSpan", 1464449337, true))) );
			}
			
		}
		
		public event global::System.Action<string> adContentIdChanged;
		public string adContentId { get { return this._get_adContentId(); } }
		protected string _get_adContentId() { return this._adContentId; }
		
		public event global::System.Action<double?> speedupTimeSpanChanged;
		public double? speedupTimeSpan { get { return this._get_speedupTimeSpan(); } }
		protected double? _get_speedupTimeSpan() { return this._speedupTimeSpan; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "adContentId":
				{
					if (!tmp)
					{
						// The string goes through Runtime.toString with no separate null branch,
						// unlike speedupTimeSpan below.
						this._adContentId = global::haxe.lang.Runtime.toString(value);
						if (this.adContentIdChanged != null)
						{
							this.adContentIdChanged(this._adContentId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: adContentId");
					}
				}
				break;
				case "speedupTimeSpan":
				{
					if (!tmp)
					{
						// The constructor's null rule applies here too: a null value clears the
						// span before speedupTimeSpanChanged fires.
						this._speedupTimeSpan = ( (value == default(object)) ? default(double?) : ((double?) global::haxe.lang.Runtime.toDouble(value)) );
						if (this.speedupTimeSpanChanged != null)
						{
							this.speedupTimeSpanChanged(this._speedupTimeSpan);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: speedupTimeSpan");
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
		
		protected string _adContentId;
		protected double? _speedupTimeSpan;
	}
}
