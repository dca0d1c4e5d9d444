/*
 * Keeps a player's chest inventory and free-chest schedule in DataStorage under "self", and turns
 * chests into granted rewards. Purchases go from buyChest or buyChestPack to buyChests, which
 * checks isChestActive, spends resources through PlayerModule and calls addChests. Opening goes
 * from openChest to receiveChestReward, then ChestRewardProvider.getChestRewards, then
 * useOpenChestResults, which grants each reward through the heroes, ability, consumable and player
 * modules and returns a summary array. The free-chest cycle lives in self.freeChest.regular:
 * updateFreeChests creates and advances it, claimFreeChest consumes it, and getRewardDef resolves
 * it against freeChestSettings. Variant values from defs and rewards are told apart by the name of
 * their first reflected field, and the __hx_ members expose fields and methods to lookup by hash.
 */
using System;
using haxe.root;

namespace evtedor.modules.chests
{
	/// <summary>
	/// Holds references to its collaborating modules. Every piece of state it changes lives in the
	/// shared DataStorage rather than in this object, so two instances over the same storage see
	/// the same chests.
	/// </summary>
	public class ChestsModule : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Creates an instance with every module field left null; only the other constructor wires
		/// the dependencies and the reward provider.
		/// </summary>
		public ChestsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ChestsModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, RandomModule random, SalesModule sales, PlayerModule player, global::evtedor.modules.heroes.HeroesModule heroes, global::evtedor.modules.heroes.HeroAbilitiesModule heroAbilities, ConsumablesModule consumables, RestrictionsModule restrictions, CommandEvents commandEvents, global::evtedor.core.TransactionManager clientEvents, TimeZoneModule timeZone, global::evtedor.core.TransactionManager statReporter, ActivitiesModule activities)
		{
			// All wiring happens in the static helper below.
			global::evtedor.modules.chests.ChestsModule.__hx_ctor_rambo_modules_chests_ChestsModule(this, storage, defs, random, sales, player, heroes, heroAbilities, consumables, restrictions, commandEvents, clientEvents, timeZone, statReporter, activities);
		}
		
		
		/// <summary>
		/// Copies each collaborator into its field and builds the ChestRewardProvider over the same
		/// storage, defs and restrictions. offers is not among the parameters, so it stays null
		/// until it is assigned directly or through __hx_setField; openChest needs it only when a
		/// non-tutorial chest yields a hero.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_chests_ChestsModule(global::evtedor.modules.chests.ChestsModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, RandomModule random, SalesModule sales, PlayerModule player, global::evtedor.modules.heroes.HeroesModule heroes, global::evtedor.modules.heroes.HeroAbilitiesModule heroAbilities, ConsumablesModule consumables, RestrictionsModule restrictions, CommandEvents commandEvents, global::evtedor.core.TransactionManager clientEvents, TimeZoneModule timeZone, global::evtedor.core.TransactionManager statReporter, ActivitiesModule activities)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.random = random;
			__hx_this.sales = sales;
			__hx_this.player = player;
			__hx_this.heroes = heroes;
			__hx_this.heroAbilities = heroAbilities;
			__hx_this.consumables = consumables;
			__hx_this.restrictions = restrictions;
			__hx_this.commandEvents = commandEvents;
			__hx_this.clientEvents = clientEvents;
			__hx_this.timeZone = timeZone;
			__hx_this.statReporter = statReporter;
			__hx_this.activities = activities;
			// The provider shares this module's storage and restriction checker, so the rewards it
			// rolls see the same player data that addChests and openChest modify.
			__hx_this.chestRewardProvider = new global::evtedor.modules.chests.ChestRewardProvider(storage, defs, restrictions);
		}
		
		
		/// <summary>
		/// Buys a single chest at its buyCost, or at the sale price when an active chest sale lists
		/// this chest.
		/// </summary>
		public   virtual   void buyChest(string defId, double time)
		{
			// Defs are addressed by a key path; a missing chest definition throws here, before any
			// sale lookup or spending.
			object _g = this.defs._get(new global::haxe.root.Array(new object[]{"chests", defId}));
			if (((bool) ((_g != default(object)))) )
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:44: characters 19-49)");
			}
			
			object chestDef = _g;
			object cost = global::haxe.lang.Runtime.getField(chestDef, "buyCost", 185780403, true);
			string saleGroup = default(string);
			// A null result means no sale applies, which leaves the regular price and a null sale
			// group.
			object activeSaleOrNull = this.sales.getActiveChestSale(defId, time);
			if (activeSaleOrNull != null)
			{
				object saleDef = global::haxe.lang.Runtime.getField(activeSaleOrNull, "type", 1292432058, true);
				
				// The sale type is a variant object whose first reflected field names its case. An
				// active sale of any other case aborts the purchase with an exception rather than
				// falling back to the regular price.
				if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(saleDef).__get(0)) == "chests"))
				{
					object saleChestDef = global::haxe.lang.Runtime.getField(saleDef, "chests", 974865042, true);
					
					// A chest sale that does not list this defId leaves cost at the regular price
					// and saleGroup null, so the purchase is recorded without a group.
					if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(saleChestDef, "values", 1337394146, true), defId))
					{
						cost = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(saleChestDef, "values", 1337394146, true), defId), "buyCost", 185780403, true);
						
						// The numeric group is cast to int and stored as text, so group 7 becomes
						// "7", and it travels into the ChestBuy spend reason.
						saleGroup = global::System.Convert.ToString(( (int) (global::haxe.lang.Runtime.getField_f(activeSaleOrNull, "group", 435467071, true)) ));
					}
					
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Is not a chest sale");
				}
				
			}
			
			// A single purchase always adds exactly one chest.
			this.buyChests(defId, time, cost, 1, saleGroup);
		}
		
		
		/// <summary>
		/// Buys packAmount chests for packCost. An active chest sale that lists this chest replaces
		/// both the cost and the amount.
		/// </summary>
		public   virtual   void buyChestPack(string defId, double time)
		{
			object _g = this.defs._get(new global::haxe.root.Array(new object[]{"chests", defId}));
			if (((bool) ((_g != default(object)))) )
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:63: characters 19-49)");
			}
			
			object chestDef = _g;
			object cost = global::haxe.lang.Runtime.getField(chestDef, "packCost", 629580230, true);
			// The cast truncates the field value to int, so a pack amount of 5.0 becomes 5.
			int amount = ( (int) (global::haxe.lang.Runtime.getField_f(chestDef, "packAmount", 396330385, true)) );
			string saleGroup = default(string);
			object activeSaleOrNull = this.sales.getActiveChestSale(defId, time);
			if (activeSaleOrNull != null)
			{
				object saleDef = global::haxe.lang.Runtime.getField(activeSaleOrNull, "type", 1292432058, true);
				
				if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(saleDef).__get(0)) == "chests"))
				{
					object saleChestDef = global::haxe.lang.Runtime.getField(saleDef, "chests", 974865042, true);
					
					if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(saleChestDef, "values", 1337394146, true), defId))
					{
						cost = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(saleChestDef, "values", 1337394146, true), defId), "packCost", 629580230, true);
						
						// Both values come from the same sale entry, so a sale can change the pack
						// size as well as its price, for example a 10-chest pack sold as 12.
						amount = ( (int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(saleChestDef, "values", 1337394146, true), defId), "packAmount", 396330385, true)) );
						
						saleGroup = global::System.Convert.ToString(( (int) (global::haxe.lang.Runtime.getField_f(activeSaleOrNull, "group", 435467071, true)) ));
					}
					
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Is not a chest sale");
				}
				
			}
			
			this.buyChests(defId, time, cost, amount, saleGroup);
		}
		
		
		/// <summary>
		/// Shared purchase path: the chest must still be active at time, then cost is spent, then
		/// amount chests are added. Because spending comes first, an exception from spendResources
		/// stops the method before any chest is added.
		/// </summary>
		public   virtual   void buyChests(string defId, double time, object cost, int amount, string saleGroup)
		{
			// Unknown chest ids also fail here, because isChestActive returns false when the
			// definition is missing.
			if ((!(this.isChestActive(defId, time))))
			{
				throw global::haxe.lang.HaxeException.wrap("Невозможно купить сундук. Он уже не активен");
			}
			
			this.player.spendResources(cost, ResourceChangeReason.ChestBuy(defId, saleGroup), default(object), default(string));
			// The purchase reason passed to addChests is a one-field dynamic object. addChests
			// uses it in its error text and forwards it to the gain statistic.
			this.addChests(defId, time, amount, new global::haxe.lang.DynamicObject(new int[]{4899654}, new object[]{true}, new int[]{}, new double[]{}));
		}
		
		
		/// <summary>
		/// Reports whether a chest can be bought at time. Unknown chests are inactive, chests
		/// without a limited block are always active, and limited chests follow the activity named
		/// by limited.activityId.
		/// </summary>
		public   virtual   bool isChestActive(string defId, double time)
		{
			object _g1 = this.defs._get(new global::haxe.root.Array(new object[]{"chests", defId}));
			
			object chest = ( (_g1 != default(object)) ? (_g1) : (default(object)) );
			if (((object) (chest) == default(object)))
			{
				return false;
			}
			
			if (((object) (global::haxe.lang.Runtime.getField(chest, "limited", 250870874, true)) == default(object)))
			{
				return true;
			}
			
			object limited = global::haxe.lang.Runtime.getField(chest, "limited", 250870874, true);
			if ((limited == default(object)))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:96: characters 26-44)");
			}
			
			string activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(limited, "activityId", 1492434826, true));
			ActivitiesModule activitiesModule = this.activities;
			// This map belongs to ActivitiesModule, so an Activity created below is cached there
			// and reused by later lookups from either module.
			global::haxe.ds.StringMap activityMap = ( (global::haxe.ds.StringMap) (activitiesModule.activities) );
			Activity activity = default(Activity);
			if (activityMap.exists(activityId))
			{
				activity = ( (Activity) (activityMap.@get(activityId)) );
			}
			else
			{
				// An activity id absent from both the cache and the activity defs throws, instead
				// of making the chest inactive.
				if ((!(global::haxe.root.Reflect.hasField(activitiesModule.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId))))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
				}
				
				activity = new Activity(activitiesModule, activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
				activityMap.@set(activityId, activity);
			}
			
			// Saved activity state under self.activities takes priority. Otherwise a fresh state
			// is built from the definition, as if the activity had never been stored.
			object selfData = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
			
			object activitiesData = ( (selfData != default(object)) ? (global::haxe.lang.Runtime.getField(selfData, "activities", 1491645421, true)) : (default(object)) );
			
			object savedState = ( (activitiesData != default(object)) ? (global::haxe.root.Reflect.field(activitiesData, activity.activityId)) : (default(object)) );
			
			object activityState = default(object);
			if ((savedState != default(object)))
			{
				activityState = savedState;
			}
			else
			{
				object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
				if ((activityDef == default(object)))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				
				object startType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
				double startTime = 0;
				// The start type is a variant. scheduled asks the scheduler for the start time,
				// single uses a fixed startTime from the def, and any other case throws.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(startType).__get(0)))
				{
					case "scheduled":
					{
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					}
					
					
					case "single":
					{
						startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				global::haxe.root.Array stageDurations = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
				// When nothing is saved, the built state carries only stageDurations and
				// startTime, and that is all ActivityTools.isActive receives.
				activityState = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
			}
			
			return global::evtedor.ActivityTools.isActive(activityState, time);
		}
		
		
		/// <summary>
		/// Adds count chests of chestId to self.chests, starting the entry from 0 when it is
		/// absent; a stored 2 plus count 3 writes 5. The chest must exist in defs; otherwise the
		/// method throws, with the name of the reason's first field in the message.
		/// </summary>
		public   virtual   void addChests(string chestId, double time, int count, object reason)
		{
			if (((object) (this.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}))) == default(object)))
			{
				throw global::haxe.lang.HaxeException.wrap((((("Попытка добавить несуществующий сундук " + global::haxe.lang.Runtime.toString(chestId)) + " (reason=") + ((("" + global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reason).__get(0))))) + ")")));
			}
			
			object _g = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g1 = ( (_g != default(object)) ? (global::haxe.lang.Runtime.getField(_g, "chests", 974865042, true)) : (default(object)) );
			
			object _g2 = ( (_g1 != default(object)) ? (global::haxe.root.Reflect.field(_g1, chestId)) : (default(object)) );
			
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "chests", chestId}), (( (( (_g2 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g2)) : (0) )) + count )));
			// Ensures the chest has a random seed from the first time any copy of it is gained; an
			// existing seed is left untouched.
			this.sureChestRandomSeed(chestId, time);
			// Records the gain with the original reason and count after storage has already been
			// updated.
			global::evtedor.modules.stats._ChestGainedStat.ChestGainedStat_Impl_._new(this.defs, this.storage, this.player, reason, this.player, chestId, count);
		}
		
		
		/// <summary>
		/// Writes time as the seed for chestId only when no seed is stored. A missing entry reads
		/// as -1, so a stored value of exactly -1 is also overwritten. For example, a first call at
		/// time 5000 stores 5000, and a later call at 9000 leaves 5000.
		/// </summary>
		public   virtual   void sureChestRandomSeed(string chestId, double time)
		{
			object _g = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g1 = ( (_g != default(object)) ? (global::haxe.lang.Runtime.getField(_g, "chestRandomSeeds", 1163704222, true)) : (default(object)) );
			
			object _g2 = ( (_g1 != default(object)) ? (global::haxe.root.Reflect.field(_g1, chestId)) : (default(object)) );
			
			if ((( (_g2 != default(object)) ? (global::haxe.lang.Runtime.toDouble(_g2)) : (-1) ) == -1))
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "chestRandomSeeds", chestId}), (time));
			}
			
		}
		
		
		/// <summary>
		/// Consumes one chest, grants its rolled rewards and returns the summary array from
		/// useOpenChestResults. Throws when the player holds none.
		/// </summary>
		public   virtual   global::haxe.root.Array openChest(string chestId, double time)
		{
			global::evtedor.modules.chests.ChestsModule _gthis = this;
			object _g = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g1 = ( (_g != default(object)) ? (global::haxe.lang.Runtime.getField(_g, "chests", 974865042, true)) : (default(object)) );
			
			object _g2 = ( (_g1 != default(object)) ? (global::haxe.root.Reflect.field(_g1, chestId)) : (default(object)) );
			
			int chestsCount = ( (_g2 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g2)) : (0) );
			if ((chestsCount < 1))
			{
				throw global::haxe.lang.HaxeException.wrap((((("Нет сундука " + global::haxe.lang.Runtime.toString(chestId)) + " в инвентаре"))));
			}
			
			// When the count reaches 0 the key is deleted instead of storing 0, so an emptied
			// chest leaves no entry under self.chests; a count of 1 is deleted, a count of 4
			// becomes 3.
			int newCount = ( chestsCount - 1 );
			if ((newCount > 0))
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "chests", chestId}), (newCount));
			}
			else
			{
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "chests", chestId}));
			}
			
			// The seed is ensured again here, so a chest held without a seed gets one before
			// rewards are rolled.
			this.sureChestRandomSeed(chestId, time);
			// Rewards are rolled and granted only after the decrement has been written.
			global::haxe.root.Array rewards = this.receiveChestReward(chestId, time);
			{
				object _g3 = this.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
				
				object _g4 = ( (_g3 != default(object)) ? (_g3) : (default(object)) );
				if (((object) (_g4) != default(object)))
				{
					{
						// Tutorial chests skip the hero-offer check; a missing tutorial flag
						// counts as false.
						object _g11 = global::haxe.lang.Runtime.getField(_g4, "tutorial", 45453214, true);
						
						if (((_g11 == default(object)) || !(global::haxe.lang.Runtime.toBool(_g11))))
						{
							bool heroDropped = false;
							int _g2_current = 0;
							int _g21 = rewards.length;
							
							while ((_g2_current < _g21))
							{
								object reward = rewards.__get(_g2_current++);
								// Scans the summary items. A hero item, or a heroPart item whose
								// result case is addedHero, marks a hero as obtained and ends the
								// scan early.
								switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
								{
									case "hero":
									{
										heroDropped = true;
										break;
									}
									
									
									case "heroPart":
									{
										if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "heroPart", 1472908557, true), "result", 142895325, true)).__get(0)) == "addedHero"))
										{
											heroDropped = true;
										}
										
										break;
									}
									
									
									default:
									{
										break;
									}
									
								}
								
								
								if (heroDropped)
								{
									break;
								}
								
							}
							
							
							if (heroDropped)
							{
								// This runs once per opening, however many heroes dropped, and it
								// reads offers, which must have been assigned beforehand.
								_gthis.offers.tryGenerateNewHeroOffer(time);
							}
							
						}
						
					}
					
				}
				
			}
			
			// The OpenChest event is queued only after every reward was granted, so an exception
			// while granting leaves no event.
			this.commandEvents.events.push(global::evtedor.Event.OpenChest(chestId));
			return rewards;
		}
		
		
		/// <summary>
		/// Rolls rewardCount rewards for the chest through ChestRewardProvider and applies them;
		/// the count is 1 when the def omits it. A count below 1 throws before anything is rolled.
		/// </summary>
		public   virtual   global::haxe.root.Array receiveChestReward(string chestId, double time)
		{
			object _g = this.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (((bool) ((_g != default(object)))) )
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:162: characters 24-56)");
			}
			
			object chestDef = _g;
			object _g1 = global::haxe.lang.Runtime.getField(chestDef, "rewardCount", 1485948640, true);
			
			int rewardCount = ( (_g1 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g1)) : (1) );
			if ((rewardCount < 1))
			{
				throw global::haxe.lang.HaxeException.wrap((((("Кол-во наград в сундуке " + global::haxe.lang.Runtime.toString(chestId)) + " < 1"))));
			}
			
			return this.useOpenChestResults(chestId, this.chestRewardProvider.getChestRewards(chestId, rewardCount, time), time);
		}
		
		
		/// <summary>
		/// Applies each rolled reward and builds one matching summary item per reward, in the same
		/// order. Ability cards and boost consumables are added against one shared resource-change
		/// stat created for ChestOpen. Heroes and hero parts carry a reason object holding chestId,
		/// and resources are added with the ChestOpen reason. An unknown reward case throws after
		/// the earlier rewards in the array have already been applied.
		/// </summary>
		public   virtual   global::haxe.root.Array useOpenChestResults(string chestId, global::haxe.root.Array rewards, double time)
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			object stat = this.player.createResourceChangeStat(ResourceChangeReason.ChestOpen(chestId), default(global::evtedor.modules.player.CurrentLevelProvider));
			
			{
				int _g = 0;
				
				while ((_g < rewards.length))
				{
					object reward = rewards.__get(_g);
					
					_g = ( _g + 1 );
					// Each reward is a variant keyed by the name of its first reflected field.
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
					{
						case "hero":
						{
							object _hero = global::haxe.lang.Runtime.getField(reward, "hero", 1158363130, true);
							object _heroBoost = global::haxe.lang.Runtime.getField(_hero, "boost", 922232611, true);
							object item = null;
							// addHero returns an int, which the summary stores as a number. The
							// hero's boost is passed when present and null otherwise.
							int _g1 = this.heroes.addHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_hero, "defId", 1461859584, true)), new global::haxe.lang.DynamicObject(new int[]{1169598145}, new object[]{chestId}, new int[]{}, new double[]{}), time, ( (_heroBoost != default(object)) ? (_heroBoost) : (default(object)) ));
							
							item = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1158363130}, new double[]{((double) (_g1) )});
							result.push(item);
							break;
						}
						
						
						case "heroAbilityCard":
						{
							object _heroAbilityCard = global::haxe.lang.Runtime.getField(reward, "heroAbilityCard", 693999296, true);
							// Exactly one card is added per reward, at the level given in the
							// reward.
							this.heroAbilities.addHeroAbilityCardItems(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_heroAbilityCard, "defId", 1461859584, true)), ( (int) (global::haxe.lang.Runtime.getField_f(_heroAbilityCard, "level", 1919096196, true)) ), 1, stat);
							object item1 = null;
							object _g11 = null;
							
							string _g12 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_heroAbilityCard, "defId", 1461859584, true));
							int _g2 = ( (int) (global::haxe.lang.Runtime.getField_f(_heroAbilityCard, "level", 1919096196, true)) );
							// The summary for a card carries its defId and level, each under its
							// own field key.
							_g11 = new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{_g12}, new int[]{1919096196}, new double[]{((double) (_g2) )});
							item1 = new global::haxe.lang.DynamicObject(new int[]{693999296}, new object[]{_g11}, new int[]{}, new double[]{});
							result.push(item1);
							break;
						}
						
						
						case "heroBoostConsumable":
						{
							object _heroBoostConsumable = global::haxe.lang.Runtime.getField(reward, "heroBoostConsumable", 1380487884, true);
							// The consumable's count from the reward is added in a single call
							// against the shared stat.
							this.consumables.addOneConsumablesWithStat(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_heroBoostConsumable, "defId", 1461859584, true)), ( (int) (global::haxe.lang.Runtime.getField_f(_heroBoostConsumable, "count", 1248019663, true)) ), stat);
							object item2 = null;
							object _g3 = null;
							
							string _g4 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_heroBoostConsumable, "defId", 1461859584, true));
							int _g5 = ( (int) (global::haxe.lang.Runtime.getField_f(_heroBoostConsumable, "count", 1248019663, true)) );
							_g3 = new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{_g4}, new int[]{1248019663}, new double[]{((double) (_g5) )});
							item2 = new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{_g3}, new int[]{}, new double[]{});
							result.push(item2);
							break;
						}
						
						
						case "heroPart":
						{
							object _heroPart = global::haxe.lang.Runtime.getField(reward, "heroPart", 1472908557, true);
							global::evtedor.modules.heroes.HeroesModule _g6 = this.heroes;
							
							int _g7 = ( (int) (global::haxe.lang.Runtime.getField_f(_heroPart, "min", 5443986, true)) );
							int maxParts = ( (int) (global::haxe.lang.Runtime.getField_f(_heroPart, "max", 5442212, true)) );
							
							// The part count is spread over min..max inclusive: min + int(random()
							// * (max - min + 1)). For example, min 3, max 5 and a random value of
							// 0.7 give 3 + int(2.1) = 5. The random source is the one reached
							// through the heroes module's context.
							object _heroPart_result = _g6.addHeroParts(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_heroPart, "defId", 1461859584, true)), ( _g7 + ( (int) (( _g6.context.modules.random.random() * ( ( maxParts - _g7 ) + 1 ) )) ) ), new global::haxe.lang.DynamicObject(new int[]{1169598145}, new object[]{chestId}, new int[]{}, new double[]{}), time);
							// The raw addHeroParts result is converted, together with the hero id
							// it returned, before it goes into the summary.
							object result2 = this.heroes.convertAddHeroPartsResult(( (int) (global::haxe.lang.Runtime.getField_f(_heroPart_result, "heroId", 138734197, true)) ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_heroPart, "defId", 1461859584, true)), _heroPart_result);
							object item3 = null;
							
							item3 = new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{result2}, new int[]{}, new double[]{});
							result.push(item3);
							break;
						}
						
						
						// Lottery rewards are not granted by this method; only their amount is
						// copied into the summary.
						case "lotteryReward":
						{
							object _lotteryReward = global::haxe.lang.Runtime.getField(reward, "lotteryReward", 247813336, true);
							object item4 = null;
							object _g8 = null;
							
							int _g9 = ( (int) (global::haxe.lang.Runtime.getField_f(_lotteryReward, "amount", 1426264536, true)) );
							_g8 = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1426264536}, new double[]{((double) (_g9) )});
							item4 = new global::haxe.lang.DynamicObject(new int[]{247813336}, new object[]{_g8}, new int[]{}, new double[]{});
							result.push(item4);
							break;
						}
						
						
						case "resource":
						{
							object _resource = global::haxe.lang.Runtime.getField(reward, "resource", 312499406, true);
							object resources = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							// The resource type string becomes the only key of a resources object,
							// so type T with amount 50 becomes an object whose field T is 50.
							global::haxe.root.Reflect.setField(resources, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_resource, "type", 1292432058, true)), ( (int) (global::haxe.lang.Runtime.getField_f(_resource, "amount", 1426264536, true)) ));
							this.player.addResourcesAddOverheadToDock(resources, ResourceChangeReason.ChestOpen(chestId));
							object item5 = null;
							object _g10 = null;
							
							string _g41 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_resource, "type", 1292432058, true));
							int _g51 = ( (int) (global::haxe.lang.Runtime.getField_f(_resource, "amount", 1426264536, true)) );
							_g10 = new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{_g41}, new int[]{1426264536}, new double[]{((double) (_g51) )});
							// The summary item wraps the type and amount in a one-field object.
							item5 = new global::haxe.lang.DynamicObject(new int[]{110295551}, new object[]{_g10}, new int[]{}, new double[]{});
							result.push(item5);
							break;
						}
						
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
						
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Deletes the stored urn state for chestId under self.chestUrns. A chest with no stored
		/// entry is left alone, with no write.
		/// </summary>
		public   virtual   void resetUrns(string chestId)
		{
			object _g = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g1 = ( (_g != default(object)) ? (global::haxe.lang.Runtime.getField(_g, "chestUrns", 903716675, true)) : (default(object)) );
			
			if ((( (( (_g1 != default(object)) ? (global::haxe.root.Reflect.field(_g1, chestId)) : (default(object)) )) == default(object)) ))
			{
				return ;
			}
			
			this.storage._delete(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId}));
		}
		
		
		/// <summary>
		/// Lists every reward the chest can give, choosing which reward categories apply from the
		/// chest's rewardLogic variant. Only the urns case filters out ability cards and boost
		/// consumables whose restrictions are not met; the other cases list every reward in their
		/// categories.
		/// </summary>
		public   virtual   global::haxe.root.Array getAllChestRewards(string chestId)
		{
			global::evtedor.modules.chests.ChestsModule _gthis = this;
			
			global::haxe.root.Array rewards = new global::haxe.root.Array();
			object _g = this.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (((bool) ((_g != default(object)))) )
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:220: characters 24-56)");
			}
			
			object chestDef = _g;
			global::haxe.root.Array categoryKeys = new global::haxe.root.Array(new object[]{});
			bool allCategories = false;
			object _g1 = global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true);
			
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(_g1).__get(0)))
			{
				case "league":
				{
					global::haxe.root.Array _g3 = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(_g1, "league", 376426415, true)) );
					object _g2 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					
					object _g4 = ( (_g2 != default(object)) ? (global::haxe.lang.Runtime.getField(_g2, "tournament", 1585520105, true)) : (default(object)) );
					
					object _g5 = ( (_g4 != default(object)) ? ((object) (global::haxe.lang.Runtime.getField_f(_g4, "league", 376426415, true))) : (default(object)) );
					
					int _g6 = ( (_g5 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g5)) : (0) );
					
					// The league index comes from self.tournament.league (0 when absent) and is
					// clamped to the last entry: with 3 league entries and league 5, entry 2 is
					// used. Category keys come from that entry in their stored order.
					categoryKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(_g3.__get(( (_g6 < _g3.length) ? (_g6) : (( _g3.length - 1 )) )));
					break;
				}
				
				
				case "perUrn":
				{
					// perUrn always uses the categories of the first urn entry.
					categoryKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(_g1, "perUrn", 990656148, true)) ).__get(0));
					break;
				}
				
				
				case "urns":
				{
					global::haxe.root.Array regularUrns = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(_g1, "urns", 1303173090, true)) );
					allCategories = true;
					int urnIdx = 0;
					object _g7 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					
					object _g8 = ( (_g7 != default(object)) ? (global::haxe.lang.Runtime.getField(_g7, "chestUrns", 903716675, true)) : (default(object)) );
					
					object _g9 = ( (_g8 != default(object)) ? (global::haxe.root.Reflect.field(_g8, chestId)) : (default(object)) );
					
					// Without stored urn state, the first regular urn (index 0) is used.
					if (((_g9 != default(object))))
					{
						global::haxe.root.Array _g10 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(_g9);
						
						global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun sortKeys = default(global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun);
						// The comparator instance is created once, cached in a static, and reused
						// by every later call.
						if ((global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun.__hx_current != null))
						{
							sortKeys = global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun.__hx_current;
						}
						else
						{
							sortKeys = new global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun();
							global::evtedor.modules.chests.ChestsModule_getAllChestRewards_229__Fun.__hx_current = sortKeys;
						}
						
						_g10.sort(sortKeys);
						// After sorting, the last key is parsed as an int and used as the urn
						// index; keys whose sorted order ends with "2" give index 2.
						urnIdx = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(_g10.__get(( _g10.length - 1 )))));
					}
					
					categoryKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(regularUrns.__get(urnIdx));
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			{
				int _g11 = 0;
				
				while ((_g11 < categoryKeys.length))
				{
					string categoryKey = global::haxe.lang.Runtime.toString(categoryKeys.__get(_g11++));
					int _g21 = 0;
					global::haxe.root.Array _g31 = default(global::haxe.root.Array);
					object _g22 = global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true);
					
					// Each category key indexes rewardCategories, and every entry's reward is
					// collected, so a reward listed twice appears twice.
					_g31 = ( (global::haxe.root.Array) (global::haxe.root.Reflect.field(_g22, categoryKey)) );
					global::haxe.root.Array rewardsInCategory = _g31;
					while ((_g21 < rewardsInCategory.length))
					{
						object categoryReward = rewardsInCategory.__get(_g21);
						
						_g21 = ( _g21 + 1 );
						// Filtering runs only in the urns case. A skipped ability card or
						// consumable leaves through continue, which restarts the inner while loop
						// and skips the push.
						if (allCategories)
						{
							object reward = global::haxe.lang.Runtime.getField(categoryReward, "reward", 186260335, true);
							
							switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
							{
								case "hero":
								{
									break;
								}
								
								
								case "heroAbilityCard":
								{
									bool abilityUnlocked = true;
									// A missing ability card definition throws instead of being
									// skipped.
									object heroAbilityCardDef = _gthis.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "heroAbilityCard", 693999296, true), "defId", 1461859584, true))}));

									if (((bool) ((heroAbilityCardDef != default(object)))) )
									{
									}
									else
									{
										throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:259: characters 29-75)");
									}
									
									// A def with no restriction counts as unlocked.
									object required = global::haxe.lang.Runtime.getField(heroAbilityCardDef, "restriction", 996864012, true);
									
									if (((object) (required) != default(object)))
									{
										abilityUnlocked = _gthis.restrictions.areRestrictionsMet(required);
									}
									
									if ((!(abilityUnlocked)))
									{
										continue;
									}
									
									break;
								}
								
								
								case "heroBoostConsumable":
								{
									bool boostUnlocked = true;
									// A missing boost consumable definition throws instead of
									// being skipped.
									object heroBoostConsumableDef = _gthis.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "heroBoostConsumable", 1380487884, true), "defId", 1461859584, true))}));

									if (((bool) ((heroBoostConsumableDef != default(object)))) )
									{
									}
									else
									{
										throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/chests/ChestsModule.hx:252: characters 29-79)");
									}
									
									object required1 = global::haxe.lang.Runtime.getField(heroBoostConsumableDef, "restriction", 996864012, true);
									
									if (((object) (required1) != default(object)))
									{
										boostUnlocked = _gthis.restrictions.areRestrictionsMet(required1);
									}
									
									if ((!(boostUnlocked)))
									{
										continue;
									}
									
									break;
								}
								
								
								case "heroPart":
								{
									break;
								}
								
								
								case "lotteryReward":
								{
									break;
								}
								
								
								case "resource":
								{
									break;
								}
								
								
								default:
								{
									throw global::haxe.lang.HaxeException.wrap("invalid choice");
								}
								
							}
							
						}
						
						rewards.push(global::haxe.lang.Runtime.getField(categoryReward, "reward", 186260335, true));
					}
					
				}
				
			}
			
			return rewards;
		}
		
		
		/// <summary>
		/// Grants the current free chest once its stored time has been reached, and schedules the
		/// next one. The index normally advances to next (or idx + 1), but a daily reward with
		/// claims left today repeats at the same index. For a daily reward with count 3, claimCount
		/// 0 or 1 repeats and claimCount 2 advances.
		/// </summary>
		public   virtual   void claimFreeChest(double time)
		{
			double timeout = this.getFreeChestTime();
			if ((time < timeout))
			{
				// The message includes the remaining wait, timeout minus time.
				throw global::haxe.lang.HaxeException.wrap((("Время бесплатного сундука не настало! Будет доступно через " + global::haxe.lang.Runtime.toString((timeout - time)))));
			}
			
			object _g1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g11 = ( (_g1 != default(object)) ? (global::haxe.lang.Runtime.getField(_g1, "freeChest", 663620213, true)) : (default(object)) );
			
			object _g2 = ( (_g11 != default(object)) ? (global::haxe.lang.Runtime.getField(_g11, "regular", 42488412, true)) : (default(object)) );
			
			object _g3 = ( (_g2 != default(object)) ? (global::haxe.lang.Runtime.getField_f(_g2, "idx", 5243965, true)) : (default(object)) );
			
			int currentIdx = ( (_g3 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g3)) : (0) );
			object rewardDef = this.getRewardDef(currentIdx);
			object next = global::haxe.lang.Runtime.getField(rewardDef, "next", 1224901875, true);
			// An explicit next index in the reward def overrides the default successor.
			int nextIdx = ( (next != default(object)) ? (global::haxe.lang.Runtime.toInt(next)) : (( currentIdx + 1 )) );
			object nextRewardDef = this.getRewardDef(nextIdx);
			int claimCount = 0;
			double nextTimeout = 0;
			object _g5 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g4 = ( (_g5 != default(object)) ? (global::haxe.lang.Runtime.getField(_g5, "tzOffset", 1357535673, true)) : (default(object)) );
			
			// tzOffset shifts the 86400000 day boundaries used below; a missing value means 0.
			double offset = ( (_g4 != default(object)) ? (global::haxe.lang.Runtime.toDouble(_g4)) : (0) );
			object _g6 = global::haxe.lang.Runtime.getField(nextRewardDef, "timeoutType", 1995546107, true);
			
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(_g6).__get(0)))
			{
				case "daily":
				{
					// Computes the start of the following day after shifting by offset. With time
					// 100000000 and offset 3600000: time+offset is 103600000, removing its
					// remainder 17200000 gives 86400000, subtracting offset gives 82800000, and
					// adding 86400000 gives 169200000. The +0.5 before Math.Floor rounds to the
					// nearest whole value.
					nextTimeout = global::System.Math.Floor((( (time + offset) - ((time + offset) % 86400000.0) ) - offset + 0.5)) + 86400000;
					break;
				}
				
				
				case "timeout":
				{
					// A timeout reward becomes available a fixed span after this claim.
					nextTimeout = time + global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(_g6, "timeout", 1492589217, true));
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			// Whether a claim repeats depends on the reward being claimed now, not on the next
			// one.
			object _g7 = global::haxe.lang.Runtime.getField(rewardDef, "timeoutType", 1995546107, true);
			if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(_g7).__get(0)) == "daily"))
			{
				object curDaily = global::haxe.lang.Runtime.getField(_g7, "daily", 1417658329, true);
				
				object _g9 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				
				object _g8 = ( (_g9 != default(object)) ? (global::haxe.lang.Runtime.getField(_g9, "freeChest", 663620213, true)) : (default(object)) );
				
				object _g10 = ( (_g8 != default(object)) ? (global::haxe.lang.Runtime.getField(_g8, "regular", 42488412, true)) : (default(object)) );
				
				object _g12 = ( (_g10 != default(object)) ? (global::haxe.lang.Runtime.getField(_g10, "claimCount", 126264243, true)) : (default(object)) );
				
				int claimCountBefore = ( (_g12 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g12)) : (0) );
				double oldDayBegin = global::System.Math.Floor((( (timeout + offset) - ((timeout + offset) % 86400000.0) ) - offset + 0.5));
				double curDayBegin = global::System.Math.Floor((( (time + offset) - ((time + offset) % 86400000.0) ) - offset + 0.5));
				// A repeat needs claims left and needs the stored available time to fall on the
				// same shifted day as this claim. A claim made on a later day advances instead.
				if ((((claimCountBefore + 1) < ( (int) (global::haxe.lang.Runtime.getField_f(curDaily, "count", 1248019663, true)) )) && (oldDayBegin == curDayBegin)))
				{
					double newTimeout = time + global::haxe.lang.Runtime.getField_f(curDaily, "timeout", 1492589217, true);
					double newTimeoutDayBegin = global::System.Math.Floor((( (newTimeout + offset) - ((newTimeout + offset) % 86400000.0) ) - offset + 0.5));
					// If the repeat wait would cross into the next day, the next slot opens at
					// that day's start and the counter resets, while nextIdx keeps the advanced
					// index. With offset 0, time 80000000 and timeout 10000000, newTimeout
					// 90000000 has day start 86400000, so nextTimeout is 86400000 and claimCount
					// is 0.
					if ((newTimeoutDayBegin > curDayBegin))
					{
						nextTimeout = newTimeoutDayBegin;
						claimCount = 0;
					}
					else
					{
						nextTimeout = newTimeout;
						nextIdx = currentIdx;
						claimCount = ( claimCountBefore + 1 );
					}
					
				}
				
			}
			
			object _g91 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g20 = ( (_g91 != default(object)) ? (global::haxe.lang.Runtime.getField(_g91, "freeChest", 663620213, true)) : (default(object)) );
			
			object _g21 = ( (_g20 != default(object)) ? (global::haxe.lang.Runtime.getField(_g20, "regular", 42488412, true)) : (default(object)) );
			
			object _g30 = ( (_g21 != default(object)) ? (global::haxe.lang.Runtime.getField(_g21, "totalCount", 1359231595, true)) : (default(object)) );
			// The whole regular object is replaced with idx, claimCount, time and totalCount.
			// totalCount grows by one per claim, starting from 0 when absent.
			this.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"}), (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{5243965, 126264243, 1291635725, 1359231595}, new double[]{nextIdx, claimCount, nextTimeout, (( (_g30 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g30)) : (0) ) + 1)})));
			// The chest granted is the one of the reward just claimed, not the one at the next
			// index.
			this.addChests(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rewardDef, "chest", 1169598145, true)), time, 1, new global::haxe.lang.DynamicObject(new int[]{1136827564}, new object[]{true}, new int[]{}, new double[]{}));
		}
		
		
		/// <summary>
		/// On the first call, creates the free-chest state with idx 0 and time equal to now, so the
		/// first chest is claimable at once, and returns. Later calls act only when the current
		/// reward is daily: once a new shifted day has begun after the stored time, they move to
		/// the next reward without granting a chest.
		/// </summary>
		public   virtual   void updateFreeChests(double time)
		{
			object _g1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g11 = ( (_g1 != default(object)) ? (global::haxe.lang.Runtime.getField(_g1, "freeChest", 663620213, true)) : (default(object)) );
			
			if ((( (_g11 != default(object)) ? (global::haxe.lang.Runtime.getField(_g11, "regular", 42488412, true)) : (default(object)) ) == default(object)))
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"}), (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{5243965, 126264243, 1291635725}, new double[]{0, 0, time})));
				return ;
			}
			
			double timeout = this.getFreeChestTime();
			object _g3 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g12 = ( (_g3 != default(object)) ? (global::haxe.lang.Runtime.getField(_g3, "freeChest", 663620213, true)) : (default(object)) );
			
			object _g31 = ( (_g12 != default(object)) ? (global::haxe.lang.Runtime.getField(_g12, "regular", 42488412, true)) : (default(object)) );
			
			object _g4 = ( (_g31 != default(object)) ? (global::haxe.lang.Runtime.getField_f(_g31, "idx", 5243965, true)) : (default(object)) );
			
			int currentIdx = ( (_g4 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g4)) : (0) );
			object rewardDef = this.getRewardDef(currentIdx);
			if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(rewardDef, "timeoutType", 1995546107, true)).__get(0)) == "daily"))
			{
				object _g6 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				
				object _g5 = ( (_g6 != default(object)) ? (global::haxe.lang.Runtime.getField(_g6, "tzOffset", 1357535673, true)) : (default(object)) );
				
				double offset = ( (_g5 != default(object)) ? (global::haxe.lang.Runtime.toDouble(_g5)) : (0) );
				double oldDayBegin = global::System.Math.Floor((( (timeout + offset) - ((timeout + offset) % 86400000.0) ) - offset + 0.5));
				double curDayBegin = global::System.Math.Floor((( (time + offset) - ((time + offset) % 86400000.0) ) - offset + 0.5));
				// With offset 0, a stored time of 50000000 (day start 0) and now at 100000000 (day
				// start 86400000), a day has passed and the index advances.
				if ((curDayBegin > oldDayBegin))
				{
					object next = global::haxe.lang.Runtime.getField(rewardDef, "next", 1224901875, true);
					int nextIdx = ( (next != default(object)) ? (global::haxe.lang.Runtime.toInt(next)) : (( currentIdx + 1 )) );
					// A daily next reward becomes available at today's start. A timeout next
					// reward opens that long after the start of the day following the stored time:
					// a stored time of 50000000 and a timeout of 3600000 give 0 + 86400000 +
					// 3600000 = 90000000.
					double nextTimeout = curDayBegin;
					object _g7 = global::haxe.lang.Runtime.getField(this.getRewardDef(nextIdx), "timeoutType", 1995546107, true);
					if ((global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(_g7).__get(0)) == "timeout"))
					{
						double timeoutValue = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(_g7, "timeout", 1492589217, true));
						nextTimeout = ( global::System.Math.Floor((( (timeout + offset) - ((timeout + offset) % 86400000.0) ) - offset + 0.5)) + 86400000 + timeoutValue );
					}
					
					object _g8 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					
					object _g71 = ( (_g8 != default(object)) ? (global::haxe.lang.Runtime.getField(_g8, "freeChest", 663620213, true)) : (default(object)) );
					
					object _g81 = ( (_g71 != default(object)) ? (global::haxe.lang.Runtime.getField(_g71, "regular", 42488412, true)) : (default(object)) );
					
					object _g9 = ( (_g81 != default(object)) ? (global::haxe.lang.Runtime.getField(_g81, "totalCount", 1359231595, true)) : (default(object)) );
					
					// This is the same replacing write as in claimFreeChest, with claimCount reset
					// to 0 and totalCount incremented even though no chest was granted.
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"}), (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{5243965, 126264243, 1291635725, 1359231595}, new double[]{nextIdx, 0, nextTimeout, (( (_g9 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g9)) : (0) ) + 1)})));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the stored time at which the current free chest becomes claimable, or 0 when no
		/// state exists, which lets claimFreeChest proceed at any non-negative time.
		/// </summary>
		public   virtual   double getFreeChestTime()
		{
			object _g1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g11 = ( (_g1 != default(object)) ? (global::haxe.lang.Runtime.getField(_g1, "freeChest", 663620213, true)) : (default(object)) );
			
			object _g2 = ( (_g11 != default(object)) ? (global::haxe.lang.Runtime.getField(_g11, "regular", 42488412, true)) : (default(object)) );
			
			object _g3 = ( (_g2 != default(object)) ? (global::haxe.lang.Runtime.getField_f(_g2, "time", 1291635725, true)) : (default(object)) );
			if (((object) (_g3) != default(object)))
			{
				double t = global::haxe.lang.Runtime.toDouble(_g3);
				
				return t;
			}
			
			return 0;
		}
		
		
		/// <summary>
		/// Looks up freeChestSettings.regular by the index as a string and falls back to the
		/// nearest lower index that exists. With keys "0" and "3", index 5 resolves to "3" and
		/// index 2 to "0". Throws when no key exists from the index down to 0, and also for a
		/// negative index that has no key of its own.
		/// </summary>
		public   virtual   object getRewardDef(int rewardIdx)
		{
			object _g = this.defs._get(new global::haxe.root.Array(new object[]{"freeChestSettings"}));
			if ((global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(_g, "regular", 42488412, true), global::System.Convert.ToString(( (int) (rewardIdx) ))) != default(bool)))
			{
				return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(_g, "regular", 42488412, true), global::System.Convert.ToString(( (int) (rewardIdx) )));
			}
			{
				int _g1 = rewardIdx;
				
				// The walk checks the starting index again first, then counts down to 0.
				while ((_g1 >= 0))
				{
					int i = _g1--;
					if ((global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(_g, "regular", 42488412, true), global::System.Convert.ToString(( (int) (i) ))) != default(bool)))
					{
						return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(_g, "regular", 42488412, true), global::System.Convert.ToString(( (int) (i) )));
					}
					
				}
				
			}
			
			throw global::haxe.lang.HaxeException.wrap("Неверные настройки ежедневных сундуков, нет 0-го элемента");
		}
		
		
		/// <summary>
		/// Returns the chest id of the current free reward, using index 0 when no state exists.
		/// </summary>
		public   virtual   string getFreeChestId()
		{
			object _g1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g11 = ( (_g1 != default(object)) ? (global::haxe.lang.Runtime.getField(_g1, "freeChest", 663620213, true)) : (default(object)) );
			
			object _g2 = ( (_g11 != default(object)) ? (global::haxe.lang.Runtime.getField(_g11, "regular", 42488412, true)) : (default(object)) );
			
			object _g3 = ( (_g2 != default(object)) ? (global::haxe.lang.Runtime.getField_f(_g2, "idx", 5243965, true)) : (default(object)) );
			
			int _g = ( (_g3 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g3)) : (0) );
			
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getRewardDef(_g), "chest", 1169598145, true));
		}
		
		
		/// <summary>
		/// True only when the stored count for chestId is positive; a missing entry counts as 0.
		/// </summary>
		public   virtual   bool canOpenChest(string chestId)
		{
			object _g = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object _g1 = ( (_g != default(object)) ? (global::haxe.lang.Runtime.getField(_g, "chests", 974865042, true)) : (default(object)) );
			
			object _g2 = ( (_g1 != default(object)) ? (global::haxe.root.Reflect.field(_g1, chestId)) : (default(object)) );
			
			return ( (_g2 != default(object)) ? (global::haxe.lang.Runtime.toInt(_g2)) : (0) ) > 0;
		}
		
		
		/// <summary>
		/// Setter for lookup by hash through the Haxe runtime. The hash selects the field and the
		/// value is cast to that field's type, so a value of the wrong type throws. An unknown hash
		/// goes to the base implementation.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1491645421:
				{
					this.activities = ( (ActivitiesModule) (value) );
					return value;
				}
				
				
				case 380091925:
				{
					this.statReporter = ( (global::evtedor.core.TransactionManager) (value) );
					return value;
				}
				
				
				case 1901733081:
				{
					this.timeZone = ( (TimeZoneModule) (value) );
					return value;
				}
				
				
				case 420206532:
				{
					this.clientEvents = ( (global::evtedor.core.TransactionManager) (value) );
					return value;
				}
				
				
				case 1147190980:
				{
					this.commandEvents = ( (CommandEvents) (value) );
					return value;
				}
				
				
				case 1109859047:
				{
					this.restrictions = ( (RestrictionsModule) (value) );
					return value;
				}
				
				
				case 1021241968:
				{
					this.consumables = ( (ConsumablesModule) (value) );
					return value;
				}
				
				
				case 2106764590:
				{
					this.heroAbilities = ( (global::evtedor.modules.heroes.HeroAbilitiesModule) (value) );
					return value;
				}
				
				
				case 138740456:
				{
					this.heroes = ( (global::evtedor.modules.heroes.HeroesModule) (value) );
					return value;
				}
				
				
				case 934865761:
				{
					this.player = ( (PlayerModule) (value) );
					return value;
				}
				
				
				case 2005185548:
				{
					this.sales = ( (SalesModule) (value) );
					return value;
				}
				
				
				case 932127235:
				{
					this.random = ( (RandomModule) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ( (global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ( (global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 1553693281:
				{
					this.chestRewardProvider = ( (global::evtedor.modules.chests.ChestRewardProvider) (value) );
					return value;
				}
				
				
				case 1614086999:
				{
					this.offers = ( (global::evtedor.modules.OffersModule) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Getter for lookup by hash. Field hashes return the current field value, method hashes
		/// return a Closure bound to this instance, and other hashes fall through to the base
		/// class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1491645421:
				{
					return this.activities;
				}
				
				
				case 380091925:
				{
					return this.statReporter;
				}
				
				
				case 1901733081:
				{
					return this.timeZone;
				}
				
				
				case 420206532:
				{
					return this.clientEvents;
				}
				
				
				case 1147190980:
				{
					return this.commandEvents;
				}
				
				
				case 1109859047:
				{
					return this.restrictions;
				}
				
				
				case 1021241968:
				{
					return this.consumables;
				}
				
				
				case 2106764590:
				{
					return this.heroAbilities;
				}
				
				
				case 138740456:
				{
					return this.heroes;
				}
				
				
				case 934865761:
				{
					return this.player;
				}
				
				
				case 2005185548:
				{
					return this.sales;
				}
				
				
				case 932127235:
				{
					return this.random;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1006403687:
				{
					return new global::haxe.lang.Closure(this, "canOpenChest", 1006403687);
				}
				
				
				case 916186298:
				{
					return new global::haxe.lang.Closure(this, "getFreeChestId", 916186298);
				}
				
				
				case 315752992:
				{
					return new global::haxe.lang.Closure(this, "getRewardDef", 315752992);
				}
				
				
				case 137595564:
				{
					return new global::haxe.lang.Closure(this, "getFreeChestTime", 137595564);
				}
				
				
				case 1051126727:
				{
					return new global::haxe.lang.Closure(this, "updateFreeChests", 1051126727);
				}
				
				
				case 605334361:
				{
					return new global::haxe.lang.Closure(this, "claimFreeChest", 605334361);
				}
				
				
				case 1201980462:
				{
					return new global::haxe.lang.Closure(this, "getAllChestRewards", 1201980462);
				}
				
				
				case 328786257:
				{
					return new global::haxe.lang.Closure(this, "resetUrns", 328786257);
				}
				
				
				case 2078785926:
				{
					return new global::haxe.lang.Closure(this, "useOpenChestResults", 2078785926);
				}
				
				
				case 1958103021:
				{
					return new global::haxe.lang.Closure(this, "receiveChestReward", 1958103021);
				}
				
				
				case 953947799:
				{
					return new global::haxe.lang.Closure(this, "openChest", 953947799);
				}
				
				
				case 1291035104:
				{
					return new global::haxe.lang.Closure(this, "sureChestRandomSeed", 1291035104);
				}
				
				
				case 1916762003:
				{
					return new global::haxe.lang.Closure(this, "addChests", 1916762003);
				}
				
				
				case 182760349:
				{
					return new global::haxe.lang.Closure(this, "isChestActive", 182760349);
				}
				
				
				case 2060268152:
				{
					return new global::haxe.lang.Closure(this, "buyChests", 2060268152);
				}
				
				
				case 1215767060:
				{
					return new global::haxe.lang.Closure(this, "buyChestPack", 1215767060);
				}
				
				
				case 548517275:
				{
					return new global::haxe.lang.Closure(this, "buyChest", 548517275);
				}
				
				
				case 1553693281:
				{
					return this.chestRewardProvider;
				}
				
				
				case 1614086999:
				{
					return this.offers;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Call by hash. Arguments are taken from dynargs by position and converted with the
		/// runtime's converters, and methods without a return value break out and yield null at the
		/// end.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1006403687:
				{
					return this.canOpenChest(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 916186298:
				{
					return this.getFreeChestId();
				}
				
				
				case 315752992:
				{
					return this.getRewardDef(global::haxe.lang.Runtime.toInt(dynargs[0]));
				}
				
				
				case 137595564:
				{
					return this.getFreeChestTime();
				}
				
				
				case 1051126727:
				{
					this.updateFreeChests(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 605334361:
				{
					this.claimFreeChest(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 1201980462:
				{
					return this.getAllChestRewards(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 328786257:
				{
					this.resetUrns(global::haxe.lang.Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 2078785926:
				{
					return this.useOpenChestResults(global::haxe.lang.Runtime.toString(dynargs[0]), ( (global::haxe.root.Array) (dynargs[1]) ), global::haxe.lang.Runtime.toDouble(dynargs[2]));
				}
				
				
				case 1958103021:
				{
					return this.receiveChestReward(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 953947799:
				{
					return this.openChest(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1291035104:
				{
					this.sureChestRandomSeed(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 1916762003:
				{
					this.addChests(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), dynargs[3]);
					break;
				}
				
				
				case 182760349:
				{
					return this.isChestActive(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 2060268152:
				{
					this.buyChests(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), dynargs[2], global::haxe.lang.Runtime.toInt(dynargs[3]), global::haxe.lang.Runtime.toString(dynargs[4]));
					break;
				}
				
				
				case 1215767060:
				{
					this.buyChestPack(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 548517275:
				{
					this.buyChest(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Reached only by the cases for methods without a return value.
			return default(object);
		}
		
		
		/// <summary>
		/// Appends this class's sixteen field names, then lets the base class add its own. Method
		/// names are not listed.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("activities");
			baseArr.push("statReporter");
			baseArr.push("timeZone");
			baseArr.push("clientEvents");
			baseArr.push("commandEvents");
			baseArr.push("restrictions");
			baseArr.push("consumables");
			baseArr.push("heroAbilities");
			baseArr.push("heroes");
			baseArr.push("player");
			baseArr.push("sales");
			baseArr.push("random");
			baseArr.push("defs");
			baseArr.push("storage");
			baseArr.push("chestRewardProvider");
			baseArr.push("offers");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
		/// <summary>
		/// Used only by openChest to request a new hero offer, and set outside the constructor.
		/// </summary>
		public  global::evtedor.modules.OffersModule offers;
		
		/// <summary>
		/// Rolls the rewards for an opened chest; the constructor builds it.
		/// </summary>
		public  global::evtedor.modules.chests.ChestRewardProvider chestRewardProvider;
		
		/// <summary>
		/// Player data: this module reads and writes under self.chests, self.chestRandomSeeds,
		/// self.chestUrns and self.freeChest, and reads self.tournament, self.tzOffset and
		/// self.activities.
		/// </summary>
		public  global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Static definitions: chests, activities, heroAbilityCards, heroBoostConsumables and
		/// freeChestSettings are read from it.
		/// </summary>
		public  global::evtedor.core.DefStorage defs;
		
		public  RandomModule random;
		
		/// <summary>
		/// Supplies active chest sales to buyChest and buyChestPack.
		/// </summary>
		public  SalesModule sales;
		
		/// <summary>
		/// Spends purchase costs, adds resource rewards and creates the shared resource-change
		/// stat.
		/// </summary>
		public  PlayerModule player;
		
		public  global::evtedor.modules.heroes.HeroesModule heroes;
		
		public  global::evtedor.modules.heroes.HeroAbilitiesModule heroAbilities;
		
		public  ConsumablesModule consumables;
		
		public  RestrictionsModule restrictions;
		
		/// <summary>
		/// Receives an OpenChest event on every successful opening.
		/// </summary>
		public  CommandEvents commandEvents;
		
		public  global::evtedor.core.TransactionManager clientEvents;
		
		public  TimeZoneModule timeZone;
		
		public  global::evtedor.core.TransactionManager statReporter;
		
		/// <summary>
		/// Resolves the activities of limited chests in isChestActive.
		/// </summary>
		public  ActivitiesModule activities;
	}
}
