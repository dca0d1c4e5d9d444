/*
 * Describes one district in the clan war's first period, with a nested pending object and an
 * optional done flag. The constructor builds pending through its own constructor when the key is
 * present. Dispatch either replaces pending whole, or forwards deeper paths into the existing
 * pending object, which handles its own fields and events. The done flag takes only direct writes.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Where a district of the clan war's first period stands: pending, or done once its bases are won.
	/// </summary>
	public class ClanWarFirstPeriodDistrictState : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ClanWarFirstPeriodDistrictState(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "pending"))
			{
				// The nested object reads its own fields from the sub-object, so absent keys
				// inside it keep their defaults there too.
				this._pending = new global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending(global::haxe.lang.Runtime.getField(value, "pending", 736925783, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "done"))
			{
				// A present null keeps done null. Otherwise it is converted to bool.
				this._done = ( (global::haxe.lang.Runtime.getField(value, "done", 1114501250, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "done", 1114501250, true))) );
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending> pendingChanged;
		public global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending pending { get { return this._get_pending(); } }
		protected global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending _get_pending() { return this._pending; }
		
		public event global::System.Action<bool?> doneChanged;
		public bool? done { get { return this._get_done(); } }
		protected bool? _get_done() { return this._done; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "pending":
				{
					if (!tmp)
					{
						// Null clears pending, for example once done is set. A non-null value
						// builds a new pending object, so subscribers on the old one must
						// re-attach through pendingChanged.
						this._pending = ( (value == default(object)) ? null : new global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending(value) );
						if (this.pendingChanged != null)
						{
							this.pendingChanged(this._pending);
						}
					}
					else
					{
						// A path of pending then winCount ends up in the pending object's own
						// Dispatch. That object must exist at this point.
						this.pending.Dispatch(path, value);
					}
				}
				break;
				case "done":
				{
					if (!tmp)
					{
						this._done = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.doneChanged != null)
						{
							this.doneChanged(this._done);
						}
					}
					else
					{
						// done is a plain flag, so a longer path throws.
						throw new global::System.Exception("Invalid change dispatch: done");
					}
				}
				break;
				default:
				{
					// The popped name is restored so the caller sees the same stack when false
					// comes back.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::lanvetor.rambo.gameData.ClanWarFirstPeriodDistrictState_pending _pending;
		protected bool? _done;
	}
}
