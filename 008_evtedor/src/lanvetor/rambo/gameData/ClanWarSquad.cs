/*
 * Extends Squad with two optional flags, deployed and unused. The base constructor reads the
 * squad's own fields first, and then this one reads the flags when they are present. Dispatch
 * offers each path to the base class first and handles only what the base does not. Both flags
 * take only direct writes and raise their Changed event.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// A squad the player set for a clan war: a squad (hero and units) that is also marked when it is
	/// deployed or left unused.
	/// </summary>
	public class ClanWarSquad : global::lanvetor.rambo.gameData.Squad
	{
		/// <summary>
		/// The base constructor runs before this body, so the squad fields are already set when the
		/// flags are read.
		/// </summary>
		public ClanWarSquad(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "deployed"))
			{
				// A present null keeps deployed null. Otherwise it is converted to bool. unused
				// below follows the same rule.
				this._deployed = ( (global::haxe.lang.Runtime.getField(value, "deployed", 10901062, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "deployed", 10901062, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unused"))
			{
				this._unused = ( (global::haxe.lang.Runtime.getField(value, "unused", 1803720982, true) == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "unused", 1803720982, true))) );
			}
			
		}
		
		public event global::System.Action<bool?> deployedChanged;
		public bool? deployed { get { return this._get_deployed(); } }
		protected bool? _get_deployed() { return this._deployed; }
		
		public event global::System.Action<bool?> unusedChanged;
		public bool? unused { get { return this._get_unused(); } }
		protected bool? _get_unused() { return this._unused; }
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// The base class gets the path first. When it handles the field, this returns true
			// with the flags untouched.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			// This pops again, which relies on the base restoring the segment it popped before
			// returning false, as the Dispatch methods shown here do.
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "deployed":
				{
					if (!tmp)
					{
						this._deployed = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.deployedChanged != null)
						{
							this.deployedChanged(this._deployed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: deployed");
					}
				}
				break;
				case "unused":
				{
					if (!tmp)
					{
						this._unused = ( (value == default(object)) ? default(bool?) : ((bool?) global::haxe.lang.Runtime.toBool(value)) );
						if (this.unusedChanged != null)
						{
							this.unusedChanged(this._unused);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: unused");
					}
				}
				break;
				default:
				{
					// A name that neither the base nor this class knows is pushed back, and false
					// goes up to the caller.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected bool? _deployed;
		protected bool? _unused;
	}
}
