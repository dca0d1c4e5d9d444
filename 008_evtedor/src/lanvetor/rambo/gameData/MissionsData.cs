using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The missions running now.
	/// </summary>
	public class MissionsData : global::lanvetor.rambo.gameData.IDispatcher
	{
		public MissionsData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "currentMissions"))
			{
				this._currentMissions = new global::lanvetor.DispatchingDictionary<string, object, object>((k) => k, (v) => v, global::haxe.lang.Runtime.getField(value, "currentMissions", 888486912, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, object, object>> currentMissionsChanged;
		public global::lanvetor.DispatchingDictionary<string, object, object> currentMissions { get { return this._get_currentMissions(); } }
		protected global::lanvetor.DispatchingDictionary<string, object, object> _get_currentMissions() { return this._currentMissions; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "currentMissions":
				{
					if (!tmp)
					{
						this._currentMissions = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, object, object>((k) => k, (v) => v, value) );
						if (this.currentMissionsChanged != null)
						{
							this.currentMissionsChanged(this._currentMissions);
						}
					}
					else
					{
						this.currentMissions.Dispatch(path, value);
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
		
		protected global::lanvetor.DispatchingDictionary<string, object, object> _currentMissions;
	}
}
