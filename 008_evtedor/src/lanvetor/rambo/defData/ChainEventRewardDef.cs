using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A reward of an npc-chain event or a daily reward chain.
	/// </summary>
	public class ChainEventRewardDef : global::lanvetor.rambo.gameData.IDispatcher
	{
		public ChainEventRewardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "resources"))
			{
				this._resources = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "resources", 967890917, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "consumables"))
			{
				this._consumables = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "chests"))
			{
				this._chests = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "chests", 974865042, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroes"))
			{
				this._heroes = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroBoostRewardDef>(global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true), (v) => new global::lanvetor.rambo.defData.HeroBoostRewardDef(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroParts"))
			{
				this._heroParts = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "heroParts", 2041093830, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroAbilities"))
			{
				this._heroAbilities = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroAbilityReward>(global::haxe.lang.Runtime.getField(value, "heroAbilities", 2106764590, true), (v) => new global::lanvetor.rambo.defData.HeroAbilityReward(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "refill"))
			{
				this._refill = ( (global::haxe.lang.Runtime.getField(value, "refill", 2145617846, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "refill", 2145617846, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "points"))
			{
				this._points = ( (global::haxe.lang.Runtime.getField(value, "points", 1999508003, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "additionalRewards"))
			{
				this._additionalRewards = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.AdditionalRewardDef>(global::haxe.lang.Runtime.getField(value, "additionalRewards", 328273917, true), (v) => new global::lanvetor.rambo.defData.AdditionalRewardDef(v));
			}
			
		}
		
		public event global::System.Action<global::System.Collections.Generic.Dictionary<string, int>> resourcesChanged;
		public global::System.Collections.Generic.Dictionary<string, int> resources { get { return this._get_resources(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_resources() { return this._resources; }
		
		public event global::System.Action<global::System.Collections.Generic.Dictionary<string, int>> consumablesChanged;
		public global::System.Collections.Generic.Dictionary<string, int> consumables { get { return this._get_consumables(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_consumables() { return this._consumables; }
		
		public event global::System.Action<global::System.Collections.Generic.Dictionary<string, int>> chestsChanged;
		public global::System.Collections.Generic.Dictionary<string, int> chests { get { return this._get_chests(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_chests() { return this._chests; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.HeroBoostRewardDef[]> heroesChanged;
		public global::lanvetor.rambo.defData.HeroBoostRewardDef[] heroes { get { return this._get_heroes(); } }
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef[] _get_heroes() { return this._heroes; }
		
		public event global::System.Action<global::System.Collections.Generic.Dictionary<string, int>> heroPartsChanged;
		public global::System.Collections.Generic.Dictionary<string, int> heroParts { get { return this._get_heroParts(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_heroParts() { return this._heroParts; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.HeroAbilityReward[]> heroAbilitiesChanged;
		public global::lanvetor.rambo.defData.HeroAbilityReward[] heroAbilities { get { return this._get_heroAbilities(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityReward[] _get_heroAbilities() { return this._heroAbilities; }
		
		public event global::System.Action<int?> refillChanged;
		public int? refill { get { return this._get_refill(); } }
		protected int? _get_refill() { return this._refill; }
		
		public event global::System.Action<int?> pointsChanged;
		public int? points { get { return this._get_points(); } }
		protected int? _get_points() { return this._points; }
		
		public event global::System.Action<global::lanvetor.rambo.defData.AdditionalRewardDef[]> additionalRewardsChanged;
		public global::lanvetor.rambo.defData.AdditionalRewardDef[] additionalRewards { get { return this._get_additionalRewards(); } }
		protected global::lanvetor.rambo.defData.AdditionalRewardDef[] _get_additionalRewards() { return this._additionalRewards; }
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			string field = path.Pop();
			bool tmp = path.Count > 0;
			switch (field)
			{
				case "resources":
				{
					if (!tmp)
					{
						this._resources = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, int>(value, (k) => k, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.resourcesChanged != null)
						{
							this.resourcesChanged(this._resources);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: resources");
					}
				}
				break;
				case "consumables":
				{
					if (!tmp)
					{
						this._consumables = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, int>(value, (k) => k, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.consumablesChanged != null)
						{
							this.consumablesChanged(this._consumables);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: consumables");
					}
				}
				break;
				case "chests":
				{
					if (!tmp)
					{
						this._chests = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, int>(value, (k) => k, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.chestsChanged != null)
						{
							this.chestsChanged(this._chests);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: chests");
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
						throw new global::System.Exception("Invalid change dispatch: heroes");
					}
				}
				break;
				case "heroParts":
				{
					if (!tmp)
					{
						this._heroParts = ( (value == default(object)) ? null : global::lanvetor.DataConvert.dictionary<string, int>(value, (k) => k, (v) => global::haxe.lang.Runtime.toInt(v)) );
						if (this.heroPartsChanged != null)
						{
							this.heroPartsChanged(this._heroParts);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: heroParts");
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
						throw new global::System.Exception("Invalid change dispatch: heroAbilities");
					}
				}
				break;
				case "refill":
				{
					if (!tmp)
					{
						this._refill = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.refillChanged != null)
						{
							this.refillChanged(this._refill);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: refill");
					}
				}
				break;
				case "points":
				{
					if (!tmp)
					{
						this._points = ( (value == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(value)) );
						if (this.pointsChanged != null)
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
					}
				}
				break;
				case "additionalRewards":
				{
					if (!tmp)
					{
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
					path.Push(field);
					return false;
				}
			}
			
			return true;
		}
		
		protected global::System.Collections.Generic.Dictionary<string, int> _resources;
		protected global::System.Collections.Generic.Dictionary<string, int> _consumables;
		protected global::System.Collections.Generic.Dictionary<string, int> _chests;
		protected global::lanvetor.rambo.defData.HeroBoostRewardDef[] _heroes;
		protected global::System.Collections.Generic.Dictionary<string, int> _heroParts;
		protected global::lanvetor.rambo.defData.HeroAbilityReward[] _heroAbilities;
		protected int? _refill;
		protected int? _points;
		protected global::lanvetor.rambo.defData.AdditionalRewardDef[] _additionalRewards;
	}
}
