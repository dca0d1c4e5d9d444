/*
 * Builds a reward definition from a dynamic object and keeps it current through change dispatches.
 * The constructor reads up to six optional fields. Four of them are string-to-int dictionaries and
 * two are arrays of hero reward objects. Dispatch takes a stack of field names and either replaces
 * a whole field, raising its Changed event, or forwards the rest of the path into one of the
 * dictionaries. Fields absent from the input stay null until a dispatch sets them.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The base of a reward: resources and chests.
	/// </summary>
	public class RewardDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		/// <summary>
		/// Each field is filled only when its name is present on the input object. For the
		/// dictionaries, keys are kept unchanged and values go through Runtime.toInt. The arrays
		/// are built with DataConvert.array, which wraps each element in a new reward object.
		/// </summary>
		public RewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resources"))
			{
				this._resources = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				this._chests = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "consumables"))
			{
				this._consumables = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroParts"))
			{
				this._heroParts = new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), global::haxe.lang.Runtime.getField(value, "heroParts", 2041093830, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroes"))
			{
				// Each element of the heroes list becomes a HeroBoostRewardDef built from that
				// element; heroAbilities below does the same with HeroAbilityReward.
				this._heroes = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroBoostRewardDef>(global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true), (v) => new global::lanvetor.rambo.defData.HeroBoostRewardDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilities"))
			{
				this._heroAbilities = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroAbilityReward>(global::haxe.lang.Runtime.getField(value, "heroAbilities", 2106764590, true), (v) => new global::lanvetor.rambo.defData.HeroAbilityReward(v));
			}
			
		}
		
		/// <summary>
		/// Raised only when Dispatch replaces the whole resources dictionary, including replacement
		/// with null. A change forwarded into the existing dictionary does not raise it.
		/// </summary>
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> resourcesChanged;
		/// <summary>
		/// Returns the stored dictionary as it is, so callers get null when the constructor input
		/// lacked resources or a dispatch cleared it.
		/// </summary>
		public global::lanvetor.DispatchingDictionary<string, int, int?> resources { get { return this._get_resources(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_resources() { return this._resources; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> chestsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> chests { get { return this._get_chests(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_chests() { return this._chests; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> consumablesChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> consumables { get { return this._get_consumables(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_consumables() { return this._consumables; }
		
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> heroPartsChanged;
		public global::lanvetor.DispatchingDictionary<string, int, int?> heroParts { get { return this._get_heroParts(); } }
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _get_heroParts() { return this._heroParts; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.HeroBoostRewardDef[]> heroesChanged;
		public global::lanvetor.rambo.defData.HeroBoostRewardDef[] heroes { get { return this._get_heroes(); } }
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef[] _get_heroes() { return this._heroes; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.HeroAbilityReward[]> heroAbilitiesChanged;
		public global::lanvetor.rambo.defData.HeroAbilityReward[] heroAbilities { get { return this._get_heroAbilities(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityReward[] _get_heroAbilities() { return this._heroAbilities; }
		
		/// <summary>
		/// Pops the top path segment as the field name of this object. The call returns true when
		/// the change was applied here or forwarded, and false for an unknown name. For example,
		/// with "resources" on top and "gold" below, "resources" is popped and one segment remains,
		/// so the call goes to resources.Dispatch with the stack now holding only "gold".
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			// True when deeper segments remain, meaning the change targets something inside the
			// field rather than the field itself.
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "resources":
				{
					if (!tmp)
					{
						// A null value clears the field, and the event below still fires, passing
						// null to listeners.
						this._resources = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						// The remaining path is handed to the dictionary, which interprets the
						// deeper segments itself; no event is raised at this level.
						this.resources.Dispatch(path, value);
					}
				}
				break;
				case "chests":
				{
					if (!tmp)
					{
						this._chests = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.chestsChanged != null)
						{
							this.chestsChanged(this._chests);
						}
					}
					else
					{
						this.chests.Dispatch(path, value);
					}
				}
				break;
				case "consumables":
				{
					if (!tmp)
					{
						this._consumables = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.consumablesChanged != null)
						{
							this.consumablesChanged(this._consumables);
						}
					}
					else
					{
						this.consumables.Dispatch(path, value);
					}
				}
				break;
				case "heroParts":
				{
					if (!tmp)
					{
						this._heroParts = ( (value == default(object)) ? null : new global::lanvetor.DispatchingDictionary<string, int, int?>((k) => k, (v) => global::haxe.lang.Runtime.toInt(v), value) );
						if (this.heroPartsChanged != null)
						{
							this.heroPartsChanged(this._heroParts);
						}
					}
					else
					{
						this.heroParts.Dispatch(path, value);
					}
				}
				break;
				case "heroes":
				{
					if (!tmp)
					{
						this._heroes = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroBoostRewardDef>(value, (v) => new global::lanvetor.rambo.defData.HeroBoostRewardDef(v)) );
						if (this.heroesChanged != null)
						{
							this.heroesChanged(this._heroes);
						}
					}
					else
					{
						// The arrays support only whole replacement, so any path that goes deeper
						// than heroes is rejected with an exception.
						throw new global::System.Exception("Invalid change dispatch: heroes");
					}
				}
				break;
				case "heroAbilities":
				{
					if (!tmp)
					{
						this._heroAbilities = ( (value == default(object)) ? null : global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroAbilityReward>(value, (v) => new global::lanvetor.rambo.defData.HeroAbilityReward(v)) );
						if (this.heroAbilitiesChanged != null)
						{
							this.heroAbilitiesChanged(this._heroAbilities);
						}
					}
					else
					{
						// As with heroes, a path reaching inside heroAbilities throws instead of
						// being applied.
						throw new global::System.Exception("Invalid change dispatch: heroAbilities");
					}
				}
				break;
				default:
				{
					// Pushes the name back so the stack is unchanged when false is returned,
					// leaving the caller free to try another handler with the same path.
					path.Push(field);
					return false;
				}
			}
			
			// Every case that did not throw ends here, reporting that this object handled the
			// path.
			return true;
		}
		
		/// <summary>
		/// Backing fields are null whenever the matching input field was missing or a dispatch
		/// cleared it with a null value.
		/// </summary>
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _resources;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _chests;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _consumables;
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _heroParts;
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef[] _heroes;
		protected global::lanvetor.rambo.defData.HeroAbilityReward[] _heroAbilities;
	}
}
