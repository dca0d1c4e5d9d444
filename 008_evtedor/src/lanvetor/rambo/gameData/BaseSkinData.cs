/*
 * Tracks the player's base skins: the skins dictionary, the active skin and its bonus, newly
 * available skins and per-skin progress. The constructor fills only the keys present in the source
 * object. Dispatch applies one change given as a stack of names. It replaces a top-level field and
 * raises that field's event, or forwards the rest of the path into skins or skinsProgress. The
 * newAvailableSkins array accepts no deeper path, so it is only ever replaced whole.
 */
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// The base skins the player owns and the one in use.
	/// </summary>
	public class BaseSkinData : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// All keys are optional, and a missing one leaves its field null.
		/// </summary>
		public BaseSkinData(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "activeSkin"))
			{
				this._activeSkin = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "activeSkin", 1971314531, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skins"))
			{
				// Skin names are kept as keys unchanged, and each value is converted to bool.
				this._skins = new global::lanvetor.DispatchingDictionary<string, bool, bool?>((k) => k, (v) => global::haxe.lang.Runtime.toBool(v), global::haxe.lang.Runtime.getField(value, "skins", 2115934038, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "activeSkinBonus"))
			{
				this._activeSkinBonus = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "activeSkinBonus", 856772668, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "newAvailableSkins"))
			{
				// DataConvert.array converts each element of the source array to a string.
				this._newAvailableSkins = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "newAvailableSkins", 1708319053, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "skinsProgress"))
			{
				// Uses the same string keys as skins, but with int values.
				this._skinsProgress = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "skinsProgress", 1845727523, true));
			}
			
		}
		
		public event global::System.Action<string> activeSkinChanged;
		public string activeSkin { get { return this._get_activeSkin(); } }
		protected string _get_activeSkin() { return this._activeSkin; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, bool, bool?>> skinsChanged;
		public global::lanvetor.DispatchingDictionary<string, bool, bool?> skins { get { return this._get_skins(); } }
		protected global::lanvetor.DispatchingDictionary<string, bool, bool?> _get_skins() { return this._skins; }
		
		public event global::System.Action<string> activeSkinBonusChanged;
		public string activeSkinBonus { get { return this._get_activeSkinBonus(); } }
		protected string _get_activeSkinBonus() { return this._activeSkinBonus; }
		
		public event global::System.Action<string[]> newAvailableSkinsChanged;
		public string[] newAvailableSkins { get { return this._get_newAvailableSkins(); } }
		protected string[] _get_newAvailableSkins() { return this._newAvailableSkins; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> skinsProgressChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> skinsProgress { get { return this._get_skinsProgress(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_skinsProgress() { return this._skinsProgress; }
		
		/// <summary>
		/// tmp is true when names remain under the popped one, so the change lies inside that field
		/// rather than replacing it. Example: "skinsProgress" on top of a skin name forwards that
		/// name and value to skinsProgress.Dispatch.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "activeSkin":
				{
					if (!tmp)
					{
						this._activeSkin = global::haxe.lang.Runtime.toString(value);
						if (this.activeSkinChanged != null)
						{
							this.activeSkinChanged(this._activeSkin);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: activeSkin");
					}
				}
				break;
				case "skins":
				{
					if (!tmp)
					{
						// A null value sets skins to null and the event still fires, with null.
						// Otherwise a new dictionary is built from value, and later nested changes
						// go to it, not to a dictionary a handler kept earlier.
						this._skins = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, bool, bool?>((k) => k, (v) => global::haxe.lang.Runtime.toBool(v), value) );
						if (this.skinsChanged != null)
						{
							this.skinsChanged(this._skins);
						}
					}
					else
					{
						// skins must be non-null here because the property is dereferenced
						// directly. skinsChanged is not raised for changes inside the dictionary,
						// and the nested return value is not used.
						this.skins.Dispatch(path, value);
					}
				}
				break;
				case "activeSkinBonus":
				{
					if (!tmp)
					{
						this._activeSkinBonus = global::haxe.lang.Runtime.toString(value);
						if (this.activeSkinBonusChanged != null)
						{
							this.activeSkinBonusChanged(this._activeSkinBonus);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: activeSkinBonus");
					}
				}
				break;
				case "newAvailableSkins":
				{
					if (!tmp)
					{
						// A deeper path throws below, so an update to this array always carries
						// the whole array.
						this._newAvailableSkins = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<string>(value, (v) => global::haxe.lang.Runtime.toString(v)) );
						if (this.newAvailableSkinsChanged != null)
						{
							this.newAvailableSkinsChanged(this._newAvailableSkins);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: newAvailableSkins");
					}
				}
				break;
				case "skinsProgress":
				{
					if (!tmp)
					{
						this._skinsProgress = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.skinsProgressChanged != null)
						{
							this.skinsProgressChanged(this._skinsProgress);
						}
					}
					else
					{
						// Same precondition as skins: skinsProgress must already exist.
						this.skinsProgress.Dispatch(path, value);
					}
				}
				break;
				default:
				{
					// An unknown name is pushed back and false is returned, leaving the stack as
					// it came.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected string _activeSkin;
		protected global::lanvetor.DispatchingDictionary<string, bool, bool?> _skins;
		protected string _activeSkinBonus;
		protected string[] _newAvailableSkins;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _skinsProgress;
	}
}
