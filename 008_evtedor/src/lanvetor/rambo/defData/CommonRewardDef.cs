/*
 * Builds a reward from a raw dynamic object on top of what RewardDef already reads, then keeps it
 * current through Dispatch. The constructor copies only the keys that are present, so an absent
 * key leaves its field null. Dispatch takes a stack of field names with this object's field on
 * top. RewardDef gets the first try; after that, a one-name path replaces the value and raises the
 * matching Changed event, and a longer path is either passed into heroPart or rejected. Unknown
 * names are pushed back and false is returned, so an outer dispatcher can try them.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A reward: resources, chests, heroes, hero parts and abilities, and any extra rewards.
	/// </summary>
	public class CommonRewardDef : global::lanvetor.rambo.defData.RewardDef
	{
		/// <summary>
		/// The base constructor runs first on the same raw object, so the fields RewardDef owns are
		/// set before these optional ones are read.
		/// </summary>
		public CommonRewardDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "hero"))
			{
				this._hero = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPart"))
			{
				// Keys are kept as given and each value is converted with Runtime.toInt. The
				// result is itself a dispatcher, which is how longer paths in Dispatch reach
				// single entries.
				this._heroPart = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "statue"))
			{
				this._statue = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "statue", 100394788, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "requiredTierLevel"))
			{
				// A key that is present but holds null gives a null level rather than 0; only a
				// non-null value is converted.
				this._requiredTierLevel = ( (global::haxe.lang.Runtime.getField(value, "requiredTierLevel", 704941987, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredTierLevel", 704941987, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "additionalRewards"))
			{
				this._additionalRewards = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.AdditionalRewardDef>(global::haxe.lang.Runtime.getField(value, "additionalRewards", 328273917, true), (v) => new global::lanvetor.rambo.defData.AdditionalRewardDef(v));
			}
			
		}
		
		/// <summary>
		/// These events are raised only from Dispatch, after the field has been replaced; the
		/// constructor never raises them.
		/// </summary>
		public event global::System.Action<string> heroChanged;
		public string hero { get { return this._get_hero(); } }
		protected string _get_hero() { return this._hero; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> heroPartChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> heroPart { get { return this._get_heroPart(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_heroPart() { return this._heroPart; }
		
		public event global::System.Action<string> statueChanged;
		public string statue { get { return this._get_statue(); } }
		protected string _get_statue() { return this._statue; }
		
		public event global::System.Action<int?> requiredTierLevelChanged;
		public int? requiredTierLevel { get { return this._get_requiredTierLevel(); } }
		protected int? _get_requiredTierLevel() { return this._requiredTierLevel; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.AdditionalRewardDef[]> additionalRewardsChanged;
		public global::lanvetor.rambo.defData.AdditionalRewardDef[] additionalRewards { get { return this._get_additionalRewards(); } }
		protected global::lanvetor.rambo.defData.AdditionalRewardDef[] _get_additionalRewards() { return this._additionalRewards; }
		
		/// <summary>
		/// Returns true when this class or RewardDef handled the change. Returns false when the top
		/// name belongs to neither, and then the path is left as it came in.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// Base fields are tried first. This relies on RewardDef.Dispatch leaving the stack
			// untouched when it returns false; otherwise the name popped below would be the wrong
			// one.
			if (base.Dispatch(path, value))
			{
				return true;
			}
			
			string field = path.Pop();
			// True when names remain below this field. For example, the path heroPart then x
			// leaves one name after the pop, so the change targets entry x inside heroPart rather
			// than heroPart itself.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "hero":
				{
					if (!tmp)
					{
						// The event fires on every assignment, even when the new string equals the
						// old one.
						this._hero = global::haxe.lang.Runtime.toString(value);
						if (this.heroChanged != null)
						{
							this.heroChanged(this._hero);
						}
					}
					else
					{
						// hero is a plain string, so a deeper path has nothing to descend into and
						// is treated as an error.
						throw new global::System.Exception("Invalid change dispatch: hero");
					}
				}
				break;
				case "heroPart":
				{
					if (!tmp)
					{
						// A null value clears the dictionary. Any other value builds a fresh
						// DispatchingDictionary, so handlers holding the previous instance stop
						// seeing later entry changes.
						this._heroPart = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.heroPartChanged != null)
						{
							this.heroPartChanged(this._heroPart);
						}
					}
					else
					{
						// Passes the remaining names to the existing dictionary without raising
						// heroPartChanged. heroPart must already be set, since a null one makes
						// this call throw NullReferenceException. The nested result is ignored, so
						// this method still returns true.
						this.heroPart.Dispatch(path, value);
					}
				}
				break;
				case "statue":
				{
					if (!tmp)
					{
						this._statue = global::haxe.lang.Runtime.toString(value);
						if (this.statueChanged != null)
						{
							this.statueChanged(this._statue);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: statue");
					}
				}
				break;
				case "requiredTierLevel":
				{
					if (!tmp)
					{
						// A null change value clears the level to null rather than 0.
						this._requiredTierLevel = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.requiredTierLevelChanged != null)
						{
							this.requiredTierLevelChanged(this._requiredTierLevel);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: requiredTierLevel");
					}
				}
				break;
				case "additionalRewards":
				{
					if (!tmp)
					{
						// A null value sets the array to null, not to an empty array. Only whole
						// replacement is supported: a path naming an element throws below.
						this._additionalRewards = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.AdditionalRewardDef>(value, (v) => new global::lanvetor.rambo.defData.AdditionalRewardDef(v)) );
						if (this.additionalRewardsChanged != null)
						{
							this.additionalRewardsChanged(this._additionalRewards);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: additionalRewards");
					}
				}
				break;
				default:
				{
					// Restores the popped name so the caller sees the stack exactly as passed and
					// can route it elsewhere.
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Each field stays null until the source object or a Dispatch call supplies it.
		/// </summary>
		protected string _hero;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _heroPart;
		protected string _statue;
		protected int? _requiredTierLevel;
		protected global::lanvetor.rambo.defData.AdditionalRewardDef[] _additionalRewards;
	}
}
