/*
 * Rolls chest rewards from the chest defs and the player's stored state, without granting them.
 * getChestRewards reads the chest def, turns its rewardLogic into one category id per reward, and
 * calls chooseReward for each. chooseReward keeps the category's entries that getRewardData and
 * isRewardValid allow, then draws one by weight. ChestRandom keeps the chest's seed in storage
 * through getSeed and setSeed rather than in a field, so every call for the same chest shares one
 * stored sequence. The "urns" logic also writes its progress to storage, and the two Function
 * classes give weightedRandom its weights.
 */
namespace evtedor.modules.chests
{
	/// <summary>
	/// Rolls what a chest gives, without granting it: count reward entries (hero, heroAbilityCard,
	/// heroBoostConsumable, heroPart, lotteryReward or resource) picked by the chest's rewardLogic
	/// ("league": one category set per tournament league; "perUrn": one urn per reward; "urns": urns
	/// emptied one after the other, tracked in self.chestUrns). The rolls use the chest's own seed
	/// in self.chestRandomSeeds.
	/// </summary>
	public class ChestRewardProvider : global::haxe.lang.HxObject
	{
		public ChestRewardProvider(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Takes the storage that holds player state, the def storage that holds chest definitions,
		/// and the restrictions module that isRewardValid consults.
		/// </summary>
		public ChestRewardProvider(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions)
		{
			global::evtedor.modules.chests.ChestRewardProvider.__hx_ctor_evtedor_modules_chests_ChestRewardProvider(this, storage, defs, restrictions);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_chests_ChestRewardProvider(global::evtedor.modules.chests.ChestRewardProvider __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.restrictions = restrictions;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		/// <summary>
		/// Returns count copies of reward data in draw order. A count of zero or less gives an
		/// empty array, but the "urns" branch still writes its state back. Throws when the chest id
		/// has no def, or when rewardLogic's first field is not one of the three kinds.
		/// </summary>
		public virtual global::haxe.root.Array getChestRewards(string chestId, int count, double time)
		{
			object chestDef = this.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (( chestDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого сундука: ", chestId));
			}
			
			// One ChestRandom serves every draw in this call, so the category draws and the reward
			// draws come from the same seeded sequence for this chest.
			global::evtedor.modules.chests.ChestRandom random = new global::evtedor.modules.chests.ChestRandom(this.storage, chestId);
			global::haxe.root.Array rewards = new global::haxe.root.Array(new object[]{});
			object logic = global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true);
			// Only the first field of rewardLogic is read. Its name picks the branch, and its
			// value holds that branch's data.
			string kind = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(logic).__get(0));
			switch (kind)
			{
				case "league":
				{
					global::haxe.root.Array leagues = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(logic, "league", 376426415, true)) );
					object league = this.storage._get(new global::haxe.root.Array(new object[]{"self", "tournament", "league"}));
					// A missing stored league counts as league 0.
					int index = ( (( league != null )) ? (global::haxe.lang.Runtime.toInt(league)) : (0) );
					// A league past the end of the list uses the last entry: with three entries,
					// league 5 reads index 2. Unlike the urn kinds, these categories are drawn by
					// the entry's own weights, without passing through getUnrestrictedCategories.
					object categories = leagues.__get(( (( index < leagues.length )) ? (index) : (( leagues.length - 1 )) ));
					// One category is drawn per open; every reward then comes from it.
					string categoryId = global::haxe.lang.Runtime.toString(random.weightedRandom(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(categories), new global::evtedor.modules.chests.ChestRewardProvider_getChestRewards_62__Fun(categories)));
					int i = 0;
					// The category is drawn once, before this loop, so all count rewards share it.
					while (( i++ < count ))
					{
						rewards.push(this.chooseReward(random, chestDef, categoryId, time));
					}
					
					break;
				}
				
				
				case "perUrn":
				{
					global::haxe.root.Array perUrn = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(logic, "perUrn", 990656148, true)) );
					int i = 0;
					while (( i < count ))
					{
						// Reward i uses urn i, and rewards past the list's end reuse the last urn:
						// with two urns and count 4, the urns used are 0, 1, 1, 1.
						object urn = perUrn.__get(( (( i < perUrn.length )) ? (i) : (( perUrn.length - 1 )) ));
						i++;
						// Only categories with a positive count and at least one allowed reward
						// take part. Each is weighted by the urn's count for it.
						string categoryId = global::haxe.lang.Runtime.toString(random.weightedRandom(this.getUnrestrictedCategories(chestDef, urn, time), new global::evtedor.modules.chests.ChestRewardProvider_getChestRewards_62__Fun(urn)));
						rewards.push(this.chooseReward(random, chestDef, categoryId, time));
					}
					
					break;
				}
				
				
				case "urns":
				{
					global::haxe.root.Array urns = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(logic, "urns", 1303173090, true)) );
					// The stored state holds the current urn index and the per-category draw
					// counts from earlier opens. Without it, drawing starts at the first urn with
					// nothing used.
					object state = this.storage._get(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId}));
					int urnIndex = ( (( state != null )) ? (((int) (global::haxe.lang.Runtime.getField_f(state, "urnIndex", 1965082081, true)) )) : (0) );
					object used = ( (( state != null )) ? (global::haxe.lang.Runtime.getField(state, "used", 1303220797, true)) : (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
					int i = 0;
					while (( i++ < count ))
					{
						// Each draw recomputes what is left of the current urn: the def counts
						// minus used.
						object remaining = this.getRemainingUrnContents(urns.__get(urnIndex), used);
						global::haxe.root.Array valid = this.getUnrestrictedCategories(chestDef, remaining, time);
						// An emptied urn gives way to the next one (the last urn refills itself).
						if (( valid.length == 0 ))
						{
							// The index stops at the last urn. From then on, clearing used refills
							// that last urn instead of moving on.
							if (( urnIndex < ( urns.length - 1 ) ))
							{
								urnIndex++;
							}
							
							used = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							remaining = this.getRemainingUrnContents(urns.__get(urnIndex), used);
							valid = this.getUnrestrictedCategories(chestDef, remaining, time);
						}
						
						string categoryId = global::haxe.lang.Runtime.toString(random.weightedRandom(valid, new global::evtedor.modules.chests.ChestRewardProvider_getChestRewards_62__Fun(remaining)));
						// Counting the draw in used lowers the category's weight for the next
						// draw: an urn {a: 2, b: 1} with a drawn once leaves {a: 1, b: 1}.
						object usedCount = global::haxe.root.Reflect.field(used, categoryId);
						global::haxe.root.Reflect.setField(used, categoryId, ((object) (( ( (( usedCount != null )) ? (global::haxe.lang.Runtime.toInt(usedCount)) : (0) ) + 1 )) ));
						rewards.push(this.chooseReward(random, chestDef, categoryId, time));
					}
					
					// The state is written once, after all draws, so the urn progress carries over
					// to the next open of the same chest.
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId}), new global::haxe.lang.DynamicObject(new int[]{1303220797}, new object[]{used}, new int[]{1965082081}, new double[]{urnIndex}));
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			return rewards;
		}
		
		
		/// <summary>
		/// One reward of the category, by weight among those allowed now (tutorial chests allow
		/// all); a limited variant replaces the reward and its weight while it runs.
		/// </summary>
		public virtual object chooseReward(global::evtedor.modules.chests.ChestRandom random, object chestDef, string categoryId, double time)
		{
			// The category's entries come from the chest def's rewardCategories. Each entry has a
			// weight and a reward, and may carry a limited variant.
			global::haxe.root.Array entries = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), categoryId)) );
			global::haxe.root.Array valid = new global::haxe.root.Array(new object[]{});
			bool tutorial = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(chestDef, "tutorial", 45453214, false));
			int i = 0;
			while (( i < entries.length ))
			{
				object entry = entries.__get(i++);
				// Tutorial chests skip the restriction check, so every entry of the category stays
				// in the list.
				if (( tutorial || this.isRewardValid(this.getRewardData(entry, time)) ))
				{
					valid.push(entry);
				}
				
			}
			
			// Weights come from the active entry, so a running limited variant's weight counts. A
			// null draw throws with the category id.
			object chosen = random.weightedRandom(valid, new global::evtedor.modules.chests.ChestRewardProvider_chooseReward_140__Fun(time, this));
			if (( chosen == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет доступных наград в категории ", categoryId));
			}
			
			// The reward is read again at the same time as the weight, so the returned data
			// matches the variant that was weighed.
			return global::evtedor.core.CopyObject.copyObjectDynamic(this.getRewardData(chosen, time));
		}
		
		
		/// <summary>
		/// The limited variant is active over the half-open range startTime &lt;= time &lt;
		/// startTime + duration. With startTime 100 and duration 50, time 100 up to just under 150
		/// uses it, and 150 falls back to the entry itself.
		/// </summary>
		public virtual object getActiveEntry(object entry, double time)
		{
			object limited = global::haxe.lang.Runtime.getField(entry, "limited", 250870874, false);
			if (( ( limited != null ) && ( global::haxe.lang.Runtime.getField_f(limited, "startTime", 99632527, true) <= time ) && ( time < ( global::haxe.lang.Runtime.getField_f(limited, "startTime", 99632527, true) + global::haxe.lang.Runtime.getField_f(limited, "duration", 344854356, true) ) ) ))
			{
				return limited;
			}
			
			return entry;
		}
		
		
		public virtual object getRewardData(object entry, double time)
		{
			// Because the reward is taken from the active entry, a running limited variant's
			// reward replaces the base one.
			return global::haxe.lang.Runtime.getField(this.getActiveEntry(entry, time), "reward", 186260335, true);
		}
		
		
		/// <summary>
		/// Heroes, hero parts and consumables whose def has a restriction are given only while it is
		/// met.
		/// </summary>
		public virtual bool isRewardValid(object rewardData)
		{
			// Reward data holds a single field named by its kind. The value of that field carries
			// the defId for heroes, hero parts and consumables.
			string kind = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(rewardData).__get(0));
			object value = global::haxe.root.Reflect.field(rewardData, kind);
			object def = null;
			if (( ( kind == "hero" ) || ( kind == "heroPart" ) ))
			{
				def = this.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))}));
			}
			else if (( kind == "heroBoostConsumable" ))
			{
				def = this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true))}));
			}
			
			// Other kinds (ability cards, lottery rewards, resources), defs that cannot be found,
			// and defs without a restriction are all valid.
			object restriction = ( (( def != null )) ? (global::haxe.lang.Runtime.getField(def, "restriction", 996864012, false)) : (null) );
			return ( ( restriction == null ) || this.restrictions.areRestrictionsMet(restriction) );
		}
		
		
		/// <summary>
		/// The categories of the contents with draws left and at least one allowed reward.
		/// </summary>
		public virtual global::haxe.root.Array getUnrestrictedCategories(object chestDef, object contents, double time)
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			// Categories keep the order given by orderedKeys of the contents, and the weighted
			// draw receives them in that order.
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contents);
			int i = 0;
			while (( i < ids.length ))
			{
				string categoryId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				// A zero or negative count skips the category before any of its entries are
				// checked.
				if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(contents, categoryId)) <= 0 ))
				{
					continue;
				}
				
				global::haxe.root.Array entries = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), categoryId)) );
				int j = 0;
				while (( j < entries.length ))
				{
					// The first allowed entry is enough to keep the category. Unlike in
					// chooseReward, the tutorial flag is not consulted here.
					if (this.isRewardValid(this.getRewardData(entries.__get(j++), time)))
					{
						result.push(categoryId);
						break;
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Builds the urn's counts minus used and drops categories that are used up: urn {a: 3, b:
		/// 1} with used {a: 1, b: 1} gives {a: 2}. Categories that appear in used but not in the
		/// urn are ignored.
		/// </summary>
		public virtual object getRemainingUrnContents(object urn, object used)
		{
			object remaining = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Array ids = global::haxe.root.Reflect.fields(urn);
			int i = 0;
			while (( i < ids.length ))
			{
				string categoryId = global::haxe.lang.Runtime.toString(ids.__get(i++));
				int left = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(urn, categoryId));
				if (global::haxe.root.Reflect.hasField(used, categoryId))
				{
					left -= global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(used, categoryId));
				}
				
				if (( left > 0 ))
				{
					global::haxe.root.Reflect.setField(remaining, categoryId, ((object) (left) ));
				}
				
			}
			
			return remaining;
		}
		
	}
	
	
	/// <summary>
	/// The random source of one chest: its seed is self.chestRandomSeeds[chestId], started from
	/// the player's random seed.
	/// </summary>
	public class ChestRandom : global::evtedor.core.Random
	{
		/// <summary>
		/// Holds no seed of its own. Every getSeed reads storage, so any number of ChestRandom
		/// objects for one chest see the same seed.
		/// </summary>
		public ChestRandom(global::evtedor.core.DataStorage storage, string chestId)
		{
			this.storage = storage;
			this.chestId = chestId;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public string chestId;
		
		public override double getSeed()
		{
			// A stored chest seed takes priority.
			object seed = this.storage._get(new global::haxe.root.Array(new object[]{"self", "chestRandomSeeds", this.chestId}));
			if (( seed != null ))
			{
				return global::haxe.lang.Runtime.toDouble(seed);
			}
			
			// A chest with no seed yet starts from the player's randomSeed, or from 1.0 when that
			// is missing too. The chest's key only appears once setSeed writes it.
			object playerSeed = this.storage._get(new global::haxe.root.Array(new object[]{"self", "randomSeed"}));
			return ( (( playerSeed != null )) ? (global::haxe.lang.Runtime.toDouble(playerSeed)) : (1.0) );
		}
		
		
		public override void setSeed(double seed)
		{
			// The seed is written under the chest id, so each chest advances its own sequence and
			// the player's randomSeed is left unchanged.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "chestRandomSeeds", this.chestId}), ((object) (seed) ));
		}
		
	}
	
	
	/// <summary>
	/// Weight of a category id: the number its contents hold for it.
	/// </summary>
	public class ChestRewardProvider_getChestRewards_62__Fun : global::haxe.lang.Function
	{
		public ChestRewardProvider_getChestRewards_62__Fun(object contents) : base(1, 1)
		{
			this.contents = contents;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// When the dynamic argument is undefined, the item arrived in the double argument.
			// Either form is turned into the category id string.
			string categoryId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			// The weight is the count that the constructor's contents hold for the category: a
			// league entry, an urn, or the remaining urn counts.
			return global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.contents, categoryId));
		}
		
		
		public object contents;
		
	}
	
	
	/// <summary>
	/// Weight of a reward entry, of its limited variant while that runs.
	/// </summary>
	public class ChestRewardProvider_chooseReward_140__Fun : global::haxe.lang.Function
	{
		public ChestRewardProvider_chooseReward_140__Fun(double time, global::evtedor.modules.chests.ChestRewardProvider _gthis) : base(1, 1)
		{
			this.time = time;
			this._gthis = _gthis;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object entry = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			// The weight is cut to an int before it is returned as a double, so a weight of 2.7
			// counts as 2.
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(this._gthis.getActiveEntry(entry, this.time), "weight", 27685240, true)) )) );
		}
		
		
		public double time;
		
		public global::evtedor.modules.chests.ChestRewardProvider _gthis;
		
	}
}
