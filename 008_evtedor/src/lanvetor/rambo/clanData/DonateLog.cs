/*
 * Holds a clan log entry that adds a per-key resource dictionary to the fields of ClanLogBase.
 * Unlike scalar fields, resources accepts paths that go deeper than its own name. A whole-field
 * change replaces the dictionary, while a deeper change is passed on to the dictionary's own
 * Dispatch.
 */
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// A member donated resources to the clan.
	/// </summary>
	public class DonateLog : global::lanvetor.rambo.clanData.ClanLogBase, global::lanvetor.rambo.gameData.IDispatcher
	{
		public DonateLog(object value) : base(value)
		{
			// The resources field is read without a hasField check; keys are kept as they are and
			// values go through toInt.
			this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
		}
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "resources":
				{
					if (!tmp)
					{
						// A whole-field change builds a new dictionary instead of editing the old
						// one; a null value sets resources to null.
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						// No resourcesChanged event fires on this path, and the dictionary's
						// result is ignored, so this method still returns true.
						this.resources.Dispatch(path, value);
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
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
	}
}
