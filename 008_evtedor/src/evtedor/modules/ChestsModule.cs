/*
 * Handles a player's chests: buying them singly or in packs (with sale prices), adding them to the
 * stored inventory, opening them to roll rewards, and running the regular and unique free-chest
 * schedules. All state lives in context.storage under "self" paths and all definitions are read
 * from context.defs; the instance itself holds only the context reference. Opening runs openChest
 * → receiveChestReward → getChestRewards. That picks categories either by league or from a
 * stateful urn, filters them with isRewardCategoryValid, and grants each reward through
 * getRewardFromCategory. Free chests are claimed with claimFreeChest once the stored time is
 * reached, and updateFreeChests moves daily entries forward when a new day begins. The __hx_
 * overrides let the haxe.lang runtime read, set and call members by name hash.
 */
using System;
using haxe.lang;
using haxe.root;
using evtedor.core;
namespace evtedor.modules{
	/// <summary>
	/// Extends HxObject so the haxe.lang runtime can reach members dynamically through the
	/// overrides at the end of the class.
	/// </summary>
	public class ChestsModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// The shared context that every method goes through for definitions (defs), persistent
		/// player state (storage), the other modules and the event queues. It must be set before
		/// any method is called.
		/// </summary>
		public global::evtedor.Context context;
		
		
		/// <summary>
		/// Runtime-only constructor that leaves context unset. An instance built this way needs
		/// context assigned, for example through __hx_setField, before use.
		/// </summary>
		public ChestsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Normal constructor. It passes the EMPTY marker to the base and then runs the static
		/// initializer, which stores the context.
		/// </summary>
		public ChestsModule(global::evtedor.Context context) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.ChestsModule.__hx_ctor_rambo_modules_ChestsModule(this, context);
		}
		
		
		/// <summary>
		/// Static initializer shared by the constructor path; its only work is to assign the
		/// context field on the given instance.
		/// </summary>
		public static   void __hx_ctor_rambo_modules_ChestsModule(global::evtedor.modules.ChestsModule __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		/// <summary>
		/// Buys one chest at the definition's buyCost, or at the active sale's buyCost when a sale
		/// applies at the given time, and then hands off to buyChests with an amount of 1. Throws
		/// when the chest id has no definition.
		/// </summary>
		public virtual  void buyChest(string defId, double time)
		{
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", defId}));
			if (chestDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:22: characters 18-56)");
			}
			
			// Base price taken from the definition. It is kept as an untyped object because
			// spendResources receives it unchanged.
			object cost = global::haxe.lang.Runtime.getField(chestDef, "buyCost", 185780403, true);
			string saleGroup = null;
			// Asks the sales module whether a chest sale is running at this time. A non-null
			// result replaces the price and enables the sale group.
			object currentSale = this.context.modules.sales.getCurrentChestSale(defId, time);
			if (currentSale != null)
			{
				cost = global::haxe.lang.Runtime.getField(currentSale, "buyCost", 185780403, true);
				// The sale group comes from player storage, not from the sale object. When no
				// group is stored, saleGroup stays null even though the sale price is used.
				object saleGroup1 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sale", "group"}));
				if (saleGroup1 != null)
				{
					// The stored group is converted to an int and then to a string, so a stored
					// value of 3 becomes "3" in the purchase reason.
					saleGroup = global::haxe.root.Std.@string(global::haxe.lang.Runtime.toInt(saleGroup1));
				}
			}
			
			this.buyChests(defId, time, cost, 1, saleGroup);
		}
		
		
		/// <summary>
		/// Same flow as buyChest, but uses the pack price and pack size. A running sale overrides
		/// both values, so the number of chests granted can differ from the definition's
		/// packAmount.
		/// </summary>
		public virtual  void buyChestPack(string defId, double time)
		{
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", defId}));
			if (chestDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:34: characters 18-56)");
			}
			
			// packCost is taken from the definition as the base price for the whole pack, not a
			// per-chest price.
			object cost = global::haxe.lang.Runtime.getField(chestDef, "packCost", 629580230, true);
			// packAmount is read as a double and truncated to int. A value of 5.0 gives 5 chests.
			int packSize = ((int) (global::haxe.lang.Runtime.getField_f(chestDef, "packAmount", 396330385, true)) );
			string saleGroup = null;
			// Sale lookup as in buyChest. When a sale exists, its packCost and packAmount replace
			// the definition's values.
			object currentSale1 = this.context.modules.sales.getCurrentChestSale(defId, time);
			if (currentSale1 != null)
			{
				cost = global::haxe.lang.Runtime.getField(currentSale1, "packCost", 629580230, true);
				// The sale's packAmount fully replaces the definition's pack size, so a sale can
				// grant more or fewer chests than the definition.
				packSize = ((int) (global::haxe.lang.Runtime.getField_f(currentSale1, "packAmount", 396330385, true)) );
				object saleGroup1 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sale", "group"}));
				if (saleGroup1 != null)
				{
					saleGroup = global::haxe.root.Std.@string(global::haxe.lang.Runtime.toInt(saleGroup1));
				}
			}
			
			this.buyChests(defId, time, cost, packSize, saleGroup);
		}
		
		
		/// <summary>
		/// Shared purchase step for single and pack buys. It checks that the chest is active,
		/// charges cost through the player module, and then adds the given amount of chests with
		/// the Buy reason.
		/// </summary>
		public virtual  void buyChests(string defId, double time, object cost, int amount, string saleGroup)
		{
			// Runs before any spending, so an expired limited chest or an unknown chest id throws
			// without touching resources.
			if (! (this.isChestActive(defId, time)))
			{
				throw global::haxe.lang.HaxeException.wrap("Невозможно купить сундук. Он уже не активен");
			}
			
			// The reason records the chest id and the sale group, which is null when no sale group
			// applies, for the resource-change record.
			object reason = ResourceChangeReason.ChestBuy(((string) (defId) ), ((string) (saleGroup) ));
			
			// Chests are added only after spendResources returns. If spending throws, the
			// inventory is left unchanged.
			this.context.modules.player.spendResources(cost, reason, null, null);
			
			// The full amount is added in one call, so a pack produces a single ChestAdded event
			// carrying its count.
			this.addChests(defId, amount, ChestAddReason.Buy);
		}
		
		
		/// <summary>
		/// Tells whether the chest can be bought at the given time. An unknown id gives false, a
		/// definition without "limited" gives true, and a limited chest is active only inside its
		/// half-open window [startTime, startTime + duration).
		/// </summary>
		public virtual  bool isChestActive(string defId, double time)
		{
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", defId}));
			object withLimited = ( ( chestDef != null ) ? (chestDef) : (null) );
			// A missing definition returns false here instead of throwing; buyChests relies on
			// this to reject unknown ids with its own message.
			if (withLimited == null)
			{
				return false;
			}
			else
			{
				// A chest with no "limited" block has no time window, so it is active at any time.
				if (! (global::haxe.root.Reflect.hasField(withLimited, "limited")))
				{
					return true;
				}
				else
				{
					object limitedReward = null;
					if (global::haxe.root.Reflect.hasField(withLimited, "limited"))
					{
						limitedReward = global::haxe.lang.Runtime.getField(withLimited, "limited", 250870874, true);
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"limited\" is missing");
					}
					
					// Before startTime the chest is not active yet. The else branch returns false.
					double startTime = global::haxe.lang.Runtime.getField_f(limitedReward, "startTime", 99632527, true);
					if (time >= startTime)
					{
						object limitedReward1 = null;
						if (global::haxe.root.Reflect.hasField(withLimited, "limited"))
						{
							limitedReward1 = global::haxe.lang.Runtime.getField(withLimited, "limited", 250870874, true);
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Field \"limited\" is missing");
						}
						
						// The end bound is exclusive. With startTime 1000 and duration 500, time
						// 1499 is active and time 1500 is not.
						return time < startTime + global::haxe.lang.Runtime.getField_f(limitedReward1, "duration", 344854356, true);
					}
					else
					{
						return false;
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds count chests of chestId to the stored inventory at self.chests.&lt;id&gt; and
		/// queues a ChestAdded client event. The id must exist in defs; otherwise it throws with
		/// the id and reason in the message.
		/// </summary>
		public virtual  void addChests(string chestId, int count, ChestAddReason reason)
		{
			// The existence check runs before storage is read, so an unknown id never creates an
			// inventory entry.
			if (this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId})) == null)
			{
				throw global::haxe.lang.HaxeException.wrap((((("Попытка добавить несуществующий сундук " + chestId) + " (reason=") + global::haxe.root.Std.@string(reason)) + ")"));
			}
			
			object currentCount = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "chests", chestId}));
			// A missing entry counts as 0. With 2 stored and count 3, the stored value becomes 5.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "chests", chestId}), ((int) (( ( ( currentCount != null ) ? (global::haxe.lang.Runtime.toInt(currentCount)) : (0) ) + count )) ));
			// The change is pushed to storage.changes together with the count and reason, so the
			// client learns both the chest and why it was added.
			this.context.storage.changes.push(global::evtedor.core.Change.ClientEvent(ClientEvent.ChestAdded(chestId, count, reason)));
		}
		
		
		/// <summary>
		/// Opens one chest from the inventory. It removes the chest from storage, rolls its
		/// rewards, may trigger a new-hero offer, records an OpenChest command event and returns
		/// the reward array. The reason argument is not read in the shown body.
		/// </summary>
		public virtual  global::haxe.root.Array openChest(string chestId, ChestOpenReason reason, double time)
		{
			global::evtedor.modules.ChestsModule _gthis = this;
			object byHand = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "chests", chestId}));
			int byHandInt = ( ( byHand != null ) ? (global::haxe.lang.Runtime.toInt(byHand)) : (0) );
			// A missing or zero inventory entry throws before any storage change.
			if (byHandInt < 1)
			{
				throw global::haxe.lang.HaxeException.wrap((("Нет сундука " + chestId) + " в инвентаре"));
			}
			
			// With 1 in hand the key is deleted instead of being set to 0, so an empty inventory
			// slot has no stored key. With 3 in hand the stored count becomes 2.
			int RestByHand = ( byHandInt - 1 );
			if (RestByHand > 0)
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "chests", chestId}), ((int) (RestByHand) ));
			}
			else
			{
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "chests", chestId}));
			}
			
			// Rewards are rolled after the inventory has already been decremented. Any storage
			// writes made during rolling, such as urn progress, follow that decrement.
			global::haxe.root.Array rewards = this.receiveChestReward(chestId, time);
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (chestDef != null)
			{
				// Tutorial chests, where "tutorial" is present and true, never trigger the
				// new-hero offer. A missing flag counts as non-tutorial.
				if (! (global::haxe.root.Reflect.hasField(chestDef, "tutorial")) || ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(chestDef, "tutorial", 45453214, true))))
				{
					bool needChestNewHeroOffer = false;
					{
						int _g = 0;
						int _g1 = rewards.length;
						// The loop stops at the first reward that qualifies, so the offer is
						// requested at most once for each opening.
						while (! (needChestNewHeroOffer) && _g < _g1)
						{
							object reward = rewards.__get(_g);
							++ _g;
							// Each reward is an object with one key naming its kind, and the first
							// field name selects the case. A hero reward always qualifies.
							switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
							{
								case "hero":
								{
									needChestNewHeroOffer = true;
									break;
								}
								
								
								case "heroPart":
								{
									// A heroPart reward qualifies only when the first key of its
									// result is "addedHero", meaning the parts produced a new hero
									// instead of only adding to an existing one.
									if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "heroPart", 1472908557, true), "result", 142895325, true)).__get(0)), "addedHero"))
									{
										needChestNewHeroOffer = true;
									}
									
									break;
								}
								
								
								default:
								{
									break;
								}
								
							}
							
						}
						
					}
					
					// The offer is requested through the offers module with the same time value
					// used for the rewards.
					if (needChestNewHeroOffer)
					{
						_gthis.context.modules.offers.tryGenerateNewHeroOffer(time);
					}
					
				}
				
			}
			
			// The OpenChest event is pushed after rewards are computed, on context.commandEvents,
			// which is separate from the storage changes list.
			this.context.commandEvents.events.push(Event.OpenChest(chestId));
			return rewards;
		}
		
		
		/// <summary>
		/// Works out how many rewards one opening gives and delegates the rolling to
		/// getChestRewards. A missing rewardCount means 1, and a value below 1 throws.
		/// </summary>
		public virtual  global::haxe.root.Array receiveChestReward(string chestId, double time)
		{
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (chestDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:115: characters 23-63)");
			}
			
			// The field is converted with toInt. A definition with rewardCount 3 produces 3
			// rewards per opening.
			int rewardCount = ( ( global::haxe.root.Reflect.hasField(chestDef, "rewardCount") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(chestDef, "rewardCount", 1485948640, true))) : (1) );
			if (rewardCount < 1)
			{
				throw global::haxe.lang.HaxeException.wrap((("Кол-во наград в сундуке " + chestId) + " < 1"));
			}
			
			return this.getChestRewards(chestId, rewardCount, time);
		}
		
		
		/// <summary>
		/// Returns true when time lies in [startTime, startTime + duration). The start is compared
		/// through Runtime.compare, so a time equal to startTime counts as active.
		/// </summary>
		public virtual  bool isLimitedRewardActive(object limited, double time)
		{
			// Example: startTime 200 and duration 100 give true for times 200 to 299.x and false
			// at 300.
			bool result = ( ( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(limited, "startTime", 99632527, true)) ), ((object) (time) )) <= 0 ) && ( time < ( global::haxe.lang.Runtime.getField_f(limited, "startTime", 99632527, true) + global::haxe.lang.Runtime.getField_f(limited, "duration", 344854356, true) ) ) );
			// Writes every result to the runtime trace log, together with the method name, class
			// name, file and line as position info.
			global::haxe.Log.trace.__hx_invoke2_o(0.0, ("isLimitedRewardActive: " + global::haxe.root.Std.@string(result)), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"isLimitedRewardActive", "rambo.modules.ChestsModule", "ChestsModule.hx"}, new int[]{1981972957}, new double[]{126}));
			return result;
		}
		
		
		/// <summary>
		/// Picks the reward payload for a category entry. The entry's own "reward" is used unless
		/// it has a "limited" block whose window is active at the given time; in that case the
		/// limited "reward" replaces it.
		/// </summary>
		public virtual  object getRewardDataFromCategory(object rewardCategory, double time)
		{
			object rewardData = global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true);
			if (global::haxe.root.Reflect.hasField(rewardCategory, "limited"))
			{
				object limited = global::haxe.lang.Runtime.getField(rewardCategory, "limited", 250870874, true);
				// An inactive limited block, either before its start or after its end, falls back
				// to the base reward.
				if (this.isLimitedRewardActive(limited, time))
				{
					rewardData = global::haxe.lang.Runtime.getField(limited, "reward", 186260335, true);
				}
				
			}
			
			return rewardData;
		}
		
		
		/// <summary>
		/// Grants the reward described by a category entry (limited override included) and returns
		/// a one-key object describing what was given: hero with the new hero id,
		/// heroBoostConsumable with the boost id, or heroPart with the converted parts result. Any
		/// other kind throws "invalid choice".
		/// </summary>
		public virtual  object getRewardFromCategory(object rewardCategory, object stat, double time)
		{
			object result = null;
			object rewardData = this.getRewardDataFromCategory(rewardCategory, time);
			// The reward kind is the first field name of the reward data, the same one-key-object
			// convention used in openChest.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(rewardData).__get(0)))
			{
				case "hero":
				{
					object heroData = global::haxe.lang.Runtime.getField(rewardData, "hero", 1158363130, true);
					string heroDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroData, "defId", 1461859584, true));
					// boost is optional and null is passed when it is absent. The hero module
					// returns the numeric id that goes into the result.
					object boost = ( ( global::haxe.root.Reflect.hasField(heroData, "boost") ) ? (global::haxe.lang.Runtime.getField(heroData, "boost", 922232611, true)) : (null) );
					int heroId = this.context.modules.heroes.addHero(heroDefId, boost);
					result = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{1158363130}, new double[]{heroId});
					break;
				}
				
				
				case "heroBoostConsumable":
				{
					string boostId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rewardData, "heroBoostConsumable", 1380487884, true));
					// Always grants exactly one consumable. The stat object is passed along so the
					// hero boost module can record the receipt in the same statistics object that
					// getChestRewards later publishes.
					this.context.modules.heroBoost.addHeroBoostConsumablesForStat(boostId, 1, stat);
					result = new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{boostId}, new int[0], new double[0]);
					break;
				}
				
				
				case "heroPart":
				{
					object heroPartData = global::haxe.lang.Runtime.getField(rewardData, "heroPart", 1472908557, true);
					global::evtedor.modules.heroes.HeroesModule heroesModule = this.context.modules.heroes;
					int min = ((int) (global::haxe.lang.Runtime.getField_f(heroPartData, "min", 5443986, true)) );
					int max = ((int) (global::haxe.lang.Runtime.getField_f(heroPartData, "max", 5442212, true)) );
					// Part amount is min + trunc(r × (max − min + 1)) with r from the random
					// module. For min 2 and max 5, r = 0.99 gives 2 + 3 = 5 and r = 0 gives 2.
					object addHeroPartsResult = heroesModule.addHeroParts(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPartData, "defId", 1461859584, true)), ( min + ((int) (( heroesModule.context.modules.random.random() * ( ( max - min ) + 1 ) )) ) ));
					// The raw add-parts result is converted using its heroId and the part's defId.
					// openChest inspects the "result" field of this converted value to detect a
					// newly added hero.
					object diff = this.context.modules.heroes.convertAddHeroPartsResult(((object) (((int) (global::haxe.lang.Runtime.getField_f(addHeroPartsResult, "heroId", 138734197, true)) )) ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPartData, "defId", 1461859584, true)), false, addHeroPartsResult);
					result = new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{diff}, new int[0], new double[0]);
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Tells whether the reward of a category entry, limited override included, can currently
		/// be granted. The referenced hero or consumable definition must exist, or the method
		/// throws. If that definition has a "restriction", the restrictions module decides;
		/// otherwise the entry is valid.
		/// </summary>
		public virtual  bool isRewardCategoryValid(object rewardCategory, double time)
		{
			object rewardData = this.getRewardDataFromCategory(rewardCategory, time);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(rewardData).__get(0)))
			{
				case "hero":
				{
					string heroDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rewardData, "hero", 1158363130, true), "defId", 1461859584, true));
					object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId}));
					if (heroDef == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:164: characters 19-58)");
					}
					
					// Heroes without a "restriction" are valid at any time. hero and heroPart
					// rewards both check the hero definition, while consumables check
					// heroBoostConsumables.
					if (global::haxe.root.Reflect.hasField(heroDef, "restriction"))
					{
						if (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId})) == null)
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:164: characters 19-58)");
						}
						
						return this.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(heroDef, "restriction", 996864012, true));
					}
					else
					{
						return true;
					}
					
				}
				
				
				case "heroBoostConsumable":
				{
					string consumableId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rewardData, "heroBoostConsumable", 1380487884, true));
					object consDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", consumableId}));
					if (consDef == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:168: characters 19-78)");
					}
					
					if (global::haxe.root.Reflect.hasField(consDef, "restriction"))
					{
						if (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", consumableId})) == null)
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:168: characters 19-78)");
						}
						
						return this.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(consDef, "restriction", 996864012, true));
					}
					else
					{
						return true;
					}
					
				}
				
				
				case "heroPart":
				{
					string heroDefId1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rewardData, "heroPart", 1472908557, true), "defId", 1461859584, true));
					object heroDef1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId1}));
					if (heroDef1 == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:164: characters 19-58)");
					}
					
					if (global::haxe.root.Reflect.hasField(heroDef1, "restriction"))
					{
						if (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId1})) == null)
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:164: characters 19-58)");
						}
						
						return this.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(heroDef1, "restriction", 996864012, true));
					}
					else
					{
						return true;
					}
					
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns, in the key order given by orderedKeys, the category ids from contents that have
		/// a positive count and at least one entry that passes isRewardCategoryValid at the given
		/// time.
		/// </summary>
		public virtual  global::haxe.root.Array getUnrestrictedRewards(object chestDef, object contents, double time)
		{
			global::haxe.root.Array categories = new global::haxe.root.Array(new object[]{});
			global::haxe.root.Array _g = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contents);
			{
				int _g1 = 0;
				while (_g1 < _g.length)
				{
					string categoryId = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					++ _g1;
					// Categories whose count is zero or negative are skipped, which is how
					// exhausted urn slots drop out.
					if (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(contents, categoryId)) <= 0)
					{
						continue;
					}
					
					global::haxe.root.Array categoryRewards = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), categoryId)) );
					{
						int _g11 = 0;
						while (_g11 < categoryRewards.length)
						{
							object reward = categoryRewards.__get(_g11);
							++ _g11;
							// A single valid entry is enough to keep the category; the break stops
							// further validity checks for that category.
							if (this.isRewardCategoryValid(reward, time))
							{
								categories.push(categoryId);
								break;
							}
							
						}
						
					}
					
				}
				
			}
			
			return categories;
		}
		
		
		/// <summary>
		/// Rolls count rewards for a chest according to its rewardLogic ("league" or "urns") and
		/// grants each one. The shared receive-stat object is published as a storage change only
		/// when something was recorded in it. An unknown chest id or logic kind throws.
		/// </summary>
		public virtual  global::haxe.root.Array getChestRewards(string chestId, int count, double time)
		{
			global::evtedor.modules.ChestsModule _gthis = this;
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (chestDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:202: characters 23-63)");
			}
			
			global::haxe.root.Array rewards = new global::haxe.root.Array(new object[]{});
			// One stat object, tagged Receive with a ChestOpen reason, is shared by every reward
			// granted in this call.
			object stat = this.context.createResourceChangeStat(ResourceChangeType.Receive, ResourceChangeReason.ChestOpen(chestId));
			// rewardLogic is a one-key object, and its key chooses the strategy.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true)).__get(0)))
			{
				case "league":
				{
					global::haxe.root.Array leagues = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true), "league", 376426415, true)) );
					object leagueIndex = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tournament", "league"}));
					int totalLeagues = ( ( leagueIndex != null ) ? (global::haxe.lang.Runtime.toInt(leagueIndex)) : (0) );
					// The stored tournament league index selects the league table and is clamped
					// to the last one. With 4 tables and a stored index of 6, table 3 is used. A
					// missing index means table 0.
					object accordingLeague = leagues.__get(( ( totalLeagues < leagues.length ) ? (totalLeagues) : (( leagues.length - 1 )) ));
					// The category name is chosen by weighted random over the league table's keys
					// in orderedKeys order, using a weight callback built from that table.
					string categoryName = global::haxe.lang.Runtime.toString(this.context.modules.random.weightedRandom(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(accordingLeague), new global::evtedor.modules.ChestsModule_getChestRewards_251__Fun(accordingLeague)));
					// One entry of that category is picked once. Every reward in the loop below is
					// granted from this same entry, although heroPart amounts are still rolled for
					// each reward.
					object category = this.context.modules.random.weightedRandom(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), categoryName), new global::evtedor.modules.ChestsModule_getChestRewards_252__Fun(time, _gthis));
					{
						// Runs count times; with count 0 or less nothing is granted.
						int _g1 = 0;
						while (_g1 < count)
						{
							_g1++;
							rewards.push(this.getRewardFromCategory(category, stat, time));
						}
						
					}
					
					break;
				}
				
				
				case "urns":
				{
					global::haxe.root.Array urns = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true), "urns", 1303173090, true)) );
					int urnIndex = 0;
					object urn = null;
					// Urn progress is kept per chest at self.chestUrns.<id>, with a "used" map of
					// category counts and an "urnIndex" into the urns list.
					object chestUrnData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId}));
					if (chestUrnData == null)
					{
						// First opening of this chest: the progress record starts with an empty
						// used map and urnIndex 0, and the first urn is used with its full
						// contents.
						object used = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
						chestUrnData = new global::haxe.lang.DynamicObject(new int[]{1303220797}, new object[]{used}, new int[]{1965082081}, new double[1]);
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId}), chestUrnData);
						urnIndex = 0;
						urn = urns.__get(0);
					}
					else
					{
						// For later openings the current urn is reduced by what has already been
						// drawn. For example, urn {a:2,b:1} with used {a:1} leaves {a:1,b:1}.
						urnIndex = ((int) (global::haxe.lang.Runtime.getField_f(chestUrnData, "urnIndex", 1965082081, true)) );
						urn = this.getRemainingUrnContents(urns.__get(urnIndex), global::haxe.lang.Runtime.getField(chestUrnData, "used", 1303220797, true));
					}
					
					// Only categories with a remaining count and at least one grantable entry can
					// be drawn.
					global::haxe.root.Array validCategories = this.getUnrestrictedRewards(chestDef, urn, time);
					if (global::haxe.root.Reflect.fields(urn).length == 0 || validCategories.length == 0)
					{
						// When the current urn is empty and is not the last one, the chest moves
						// to the next urn, but only if that urn has something valid. Otherwise it
						// stays at the current index.
						if (global::haxe.root.Reflect.fields(urn).length == 0 && urnIndex < ( urns.length - 1 ))
						{
							global::haxe.root.Array nextUrnValidCategories = this.getUnrestrictedRewards(chestDef, urns.__get(( urnIndex + 1 )), time);
							if (nextUrnValidCategories.length > 0)
							{
								urnIndex++;
								this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "urnIndex"}), ((int) (urnIndex) ));
								validCategories = nextUrnValidCategories;
							}
							
						}
						
						// The urn at the (possibly new) index is refilled to its full contents and
						// its used map is cleared. The last urn, or an urn whose successor has
						// nothing valid, therefore starts over.
						urn = urns.__get(urnIndex);
						validCategories = this.getUnrestrictedRewards(chestDef, urn, time);
						// Clearing the used map is what makes the refill permanent for later
						// openings.
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "used"}), new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]));
					}
					
					{
						int _g11 = 0;
						while (_g11 < count)
						{
							_g11++;
							// Every draw increments the stored used count. The urn weights here
							// come from the contents computed before the loop, so within one call
							// the draws see the same remaining counts.
							rewards.push(this.getRewardFromCategory(this.chooseUrnRewardCategory(validCategories, urn, chestId, chestDef, time), stat, time));
						}
						
					}
					
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			global::evtedor.core.DataStorage _g4 = this.context.storage;
			// The stat is published only when at least one of the listed amount fields exists or
			// its items map is non-empty, so openings that recorded nothing add no Stat change.
			if (global::haxe.root.Reflect.hasField(stat, "real_amt") || global::haxe.root.Reflect.hasField(stat, "product_amt") || global::haxe.root.Reflect.hasField(stat, "bucks_amt") || global::haxe.root.Reflect.hasField(stat, "wood_amt") || global::haxe.root.Reflect.hasField(stat, "stone_amt") || global::haxe.root.Reflect.hasField(stat, "iron_amt") || global::haxe.root.Reflect.hasField(stat, "exp_amt") || global::haxe.root.Reflect.hasField(stat, "force_amt") || global::haxe.root.Reflect.hasField(stat, "loyality_amt") || global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(stat, "items", 1108126720, true)).length > 0)
			{
				_g4.changes.push(global::evtedor.core.Change.Stat(stat));
			}
			
			return rewards;
		}
		
		
		/// <summary>
		/// Returns a new object that maps each category in urn to its count minus the used count.
		/// Only categories left with a positive remainder are kept, and neither input is modified.
		/// </summary>
		public virtual  object getRemainingUrnContents(object urn, object used)
		{
			object remainingContents = new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			{
				global::haxe.root.Array _g = global::haxe.root.Reflect.fields(urn);
				{
					int _g1 = 0;
					while (_g1 < _g.length)
					{
						string categoryId = global::haxe.lang.Runtime.toString(_g.__get(_g1));
						++ _g1;
						int count = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(urn, categoryId));
						if (global::haxe.root.Reflect.hasField(used, categoryId))
						{
							// Categories missing from used keep their full count.
							count = ( count - global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(used, categoryId)) );
						}
						
						// Fully used or over-used categories are left out. With urn {a:2} and used
						// {a:3}, the result is {}.
						if (count > 0)
						{
							global::haxe.root.Reflect.setField(remainingContents, categoryId, ((int) (count) ));
						}
						
					}
					
				}
				
			}

			
			return remainingContents;
		}
		
		
		/// <summary>
		/// Draws one category id by weighted random using the remaining urn contents, records the
		/// draw in the stored used map, and then picks and returns one entry of that category by
		/// weighted random.
		/// </summary>
		public virtual  object chooseUrnRewardCategory(global::haxe.root.Array categoryIds, object remainingContents, string chestId, object chestDef, double time)
		{
			global::evtedor.modules.ChestsModule _gthis = this;
			// The weight callback is built from remainingContents, which ties the category weights
			// to the urn counts left.
			string category = global::haxe.lang.Runtime.toString(this.context.modules.random.weightedRandom(categoryIds, new global::evtedor.modules.ChestsModule_chooseUrnRewardCategory_276__Fun(remainingContents)));
			object usedCategories = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "used", category}));
			// The used count for the drawn category goes up by 1, and a missing entry counts as 0.
			// This is what getRemainingUrnContents subtracts on later openings.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "used", category}), ((int) (( ( ( usedCategories != null ) ? (global::haxe.lang.Runtime.toInt(usedCategories)) : (0) ) + 1 )) ));
			global::haxe.root.Array rewardCategories = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), category)) );
			// Non-tutorial chests draw only from entries that pass isRewardCategoryValid. Tutorial
			// chests can draw any entry in the category.
			if (! (global::haxe.root.Reflect.hasField(chestDef, "tutorial")) || ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(chestDef, "tutorial", 45453214, true))))
			{
				global::haxe.root.Array validCategories = new global::haxe.root.Array(new object[]{});
				{
					int _g = 0;
					while (_g < rewardCategories.length)
					{
						object rewardCategory = rewardCategories.__get(_g);
						++ _g;
						if (this.isRewardCategoryValid(rewardCategory, time))
						{
							validCategories.push(rewardCategory);
						}
						
					}
					
				}

				
				rewardCategories = validCategories;
			}
			
			// The entry is picked with a callback that captures time and this instance, so limited
			// overrides active at that time can affect the weight.
			object resultCategory = this.context.modules.random.weightedRandom(rewardCategories, new global::evtedor.modules.ChestsModule_chooseUrnRewardCategory_297__Fun(time, _gthis));
			return resultCategory;
		}
		
		
		/// <summary>
		/// Returns the weight of a category entry. When the entry has a limited block that is
		/// active at the given time, the limited block's weight is used. The value is truncated to
		/// int.
		/// </summary>
		public virtual  int getCategoryWeight(object c, double time)
		{
			object realc = c;
			if (global::haxe.root.Reflect.hasField(c, "limited"))
			{
				object limited = global::haxe.lang.Runtime.getField(c, "limited", 250870874, true);
				if (this.isLimitedRewardActive(limited, time))
				{
					realc = limited;
				}
				
			}
			
			// Example: base weight 10 and limited weight 30 with an active window give 30; after
			// the window ends the result is 10 again.
			return ((int) (global::haxe.lang.Runtime.getField_f(realc, "weight", 27685240, true)) );
		}
		
		
		/// <summary>
		/// Lists the reward payloads a chest can give in its current state, without granting
		/// anything or changing storage. League chests use the player's league table. Urn chests
		/// use the urn at the stored index, and their consumable entries whose restrictions fail
		/// are left out.
		/// </summary>
		public virtual  global::haxe.root.Array getAllChestRewards(string chestId)
		{
			global::evtedor.modules.ChestsModule _gthis = this;
			global::haxe.root.Array allRewards = new global::haxe.root.Array();
			object chestDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", chestId}));
			if (chestDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:311: characters 23-63)");
			}
			
			global::haxe.root.Array categoryNames = new global::haxe.root.Array(new object[]{});
			bool hasUrns = false;
			// Uses the same rewardLogic key dispatch as getChestRewards. League tables are clamped
			// to the last table in the same way.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true)).__get(0)))
			{
				case "league":
				{
					global::haxe.root.Array leagues = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true), "league", 376426415, true)) );
					object tournLeague = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tournament", "league"}));
					int totalLeagues = ( ( tournLeague != null ) ? (global::haxe.lang.Runtime.toInt(tournLeague)) : (0) );
					object accordingLeague = leagues.__get(( ( totalLeagues < leagues.length ) ? (totalLeagues) : (( leagues.length - 1 )) ));
					categoryNames = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(accordingLeague);
					break;
				}
				
				
				case "urns":
				{
					global::haxe.root.Array urns = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(chestDef, "rewardLogic", 119692143, true), "urns", 1303173090, true)) );
					hasUrns = true;
					object urnIndexData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "chestUrns", chestId, "urnIndex"}));
					// Lists the full category set of the current urn as defined, ignoring used
					// counts. A missing index means urn 0.
					categoryNames = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(urns.__get(( ( urnIndexData != null ) ? (global::haxe.lang.Runtime.toInt(urnIndexData)) : (0) )));
					break;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
			{
				int _g1 = 0;
				while (_g1 < categoryNames.length)
				{
					string categoryName = global::haxe.lang.Runtime.toString(categoryNames.__get(_g1));
					++ _g1;
					global::haxe.root.Array itemList = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(chestDef, "rewardCategories", 2097871659, true), categoryName)) );
					{
						int _g11 = 0;
						while (_g11 < itemList.length)
						{
							object itemInCategory = itemList.__get(_g11);
							++ _g11;
							// Only urn chests are filtered, and only consumable entries are
							// checked against restrictions. hero and heroPart entries pass without
							// any restriction check.
							if (hasUrns)
							{
								switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(itemInCategory, "reward", 186260335, true)).__get(0)))
								{
									case "hero":
									{
										break;
									}
									
									
									case "heroBoostConsumable":
									{
										string boostId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(itemInCategory, "reward", 186260335, true), "heroBoostConsumable", 1380487884, true));
										bool isAvailable = true;
										object boostDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", boostId}));
										if (boostDef == null)
										{
											throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:335: characters 28-80)");
										}
										
										if (global::haxe.root.Reflect.hasField(boostDef, "restriction"))
										{
											if (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", boostId})) == null)
											{
												throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:335: characters 28-80)");
											}
											
											isAvailable = _gthis.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(boostDef, "restriction", 996864012, true));
										}
										
										// Inside this switch, continue moves to the next entry of
										// the outer while loop, so an unavailable consumable is
										// not added.
										if (! (isAvailable))
										{
											continue;
										}
										
										break;
									}
									
									
									case "heroPart":
									{
										break;
									}
									
									
									default:
									{
										throw global::haxe.lang.HaxeException.wrap("invalid choice");
									}
									
								}
								
							}
							
							// The base "reward" field is listed, not a limited override, so the
							// list does not depend on the time.
							allRewards.push(global::haxe.lang.Runtime.getField(itemInCategory, "reward", 186260335, true));
						}
						
					}
					
				}
				
			}

			
			return allRewards;
		}
		
		
		/// <summary>
		/// Claims the regular free chest. It throws if the stored free-chest time has not been
		/// reached. It then works out the next index, claim count and time, overwrites
		/// self.freeChest.regular with them plus an incremented total, and adds the current entry's
		/// chest with the FreeChest reason.
		/// </summary>
		public virtual  void claimFreeChest(double time)
		{
			double freeChestTime = this.getFreeChestTime();
			// The message includes how long remains (freeChestTime − time).
			if (time < freeChestTime)
			{
				throw global::haxe.lang.HaxeException.wrap(("Время бесплатного сундука не настало! Будет доступно через " + global::haxe.lang.Runtime.toString(( freeChestTime - time ))));
			}
			
			object frchest = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "idx"}));
			int frchest1 = ( ( frchest != null ) ? (global::haxe.lang.Runtime.toInt(frchest)) : (0) );
			object currentReward = this.getRewardDef(frchest1);
			// The next entry is the current entry's "next" field when present, otherwise the index
			// plus one. getRewardDef maps an index with no entry of its own to the closest defined
			// lower index.
			int nextIdx = ( ( global::haxe.root.Reflect.hasField(currentReward, "next") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currentReward, "next", 1224901875, true))) : (( frchest1 + 1 )) );
			object nextReward = this.getRewardDef(nextIdx);
			int nextClaimCount = 0;
			double nextTime = ((double) (0) );
			{
				// The default next time depends on the next entry's timeoutType: "daily" waits for
				// the next day start, "timeout" adds its timeout to now, and anything else throws.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true)).__get(0)))
				{
					case "daily":
					{
						object offsetValue = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
						int offset = ( ( offsetValue != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue)) : (0) );
						// Day start is time rounded down to a multiple of 86400000 after shifting
						// by the stored tzOffset, then shifted back. With offset 0, time
						// 90,000,000 gives a day start of 86,400,000 and nextTime 172,800,000.
						// With offset 3,600,000 the day start is 82,800,000.
						nextTime = ( System.Math.Floor(( ( ( time + offset ) - ( ( time + offset ) % ( (double)(86400000) ) ) ) - offset + 0.5 )) + ( (double)(86400000) ) );
						break;
					}
					
					
					case "timeout":
					{
						// Runtime.plus adds the configured timeout to the current time. For
						// example, time 1000 and timeout 600 give nextTime 1600.
						nextTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.plus(((object) (time) ), global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true), "timeout", 1492589217, true)));
						break;
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
			}

			// A "daily" current entry can be claimed several times on the same day, up to its
			// count, before the index moves on.
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(currentReward, "timeoutType", 1995546107, true)).__get(0)), "daily"))
			{
				object data1 = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentReward, "timeoutType", 1995546107, true), "daily", 1417658329, true);
				object frchest2 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "claimCount"}));
				int currentClaimCount = ( ( frchest2 != null ) ? (global::haxe.lang.Runtime.toInt(frchest2)) : (0) );
				object offsetValue = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int timeOffsetAccuracy = ( ( offsetValue != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue)) : (0) );
				double prevDayStart = System.Math.Floor(( ( ( freeChestTime + timeOffsetAccuracy ) - ( ( freeChestTime + timeOffsetAccuracy ) % ( (double)(86400000) ) ) ) - timeOffsetAccuracy + 0.5 ));
				object offsetValue1 = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int timeOffsetAccuracy1 = ( ( offsetValue1 != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue1)) : (0) );
				double currentDayStart = System.Math.Floor(( ( ( time + timeOffsetAccuracy1 ) - ( ( time + timeOffsetAccuracy1 ) % ( (double)(86400000) ) ) ) - timeOffsetAccuracy1 + 0.5 ));
				// The repeat applies only while claimCount + 1 < count and the stored free-chest
				// time falls on the same day as now. With count 3, the claims at claimCount 0 and
				// 1 repeat, and the one at claimCount 2 moves on.
				if (( ( global::haxe.lang.Runtime.compare(((object) (( currentClaimCount + 1 )) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(data1, "count", 1248019663, true)) )) )) < 0 ) && ( prevDayStart == currentDayStart ) ))
				{
					double dailyTimeout = ( time + global::haxe.lang.Runtime.getField_f(data1, "timeout", 1492589217, true) );
					object offsetValue2 = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
					int timeOffsetAccuracy2 = ( ( offsetValue2 != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue2)) : (0) );
					double timeoutDayStart = System.Math.Floor(( ( ( dailyTimeout + timeOffsetAccuracy2 ) - ( ( dailyTimeout + timeOffsetAccuracy2 ) % ( (double)(86400000) ) ) ) - timeOffsetAccuracy2 + 0.5 ));
					// If waiting the daily timeout would cross into the next day, the chest
					// unlocks at that day's start with the index already advanced and the claim
					// count reset to 0.
					if (timeoutDayStart > currentDayStart)
					{
						nextTime = timeoutDayStart;
						nextClaimCount = 0;
					}
					else
					{
						// Otherwise the same entry repeats after the timeout, with the index left
						// unchanged and the claim count increased by 1.
						nextTime = dailyTimeout;
						nextIdx = frchest1;
						nextClaimCount = ( currentClaimCount + 1 );
					}
					
				}
				
			}
			
			object totalClaimCountField = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "totalCount"}));
			int totalClaimCount = ( ( totalClaimCountField != null ) ? (global::haxe.lang.Runtime.toInt(totalClaimCountField)) : (0) );
			// The regular record is replaced as a whole with nextIdx, nextClaimCount, nextTime and
			// the previous totalCount plus 1. Any other fields under it are dropped.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"}), new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{5243965, 126264243, 1291635725, 1359231595}, new double[]{nextIdx, nextClaimCount, nextTime, ( totalClaimCount + 1 )}));
			// The chest is added through context.modules.chests and not through this instance. It
			// is the chest of the entry being claimed, not of the next one.
			this.context.modules.chests.addChests(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currentReward, "chest", 1169598145, true)), 1, ChestAddReason.FreeChest);
		}
		
		
		/// <summary>
		/// Keeps the regular free-chest record current. On the first call it creates the record
		/// with zeros and the given time and returns. Afterwards, when the current entry is "daily"
		/// and a new day has started since the stored time, it skips to the next entry without
		/// granting a chest.
		/// </summary>
		public virtual  void updateFreeChests(double time)
		{
			// A missing record means the first free chest becomes available immediately at the
			// given time.
			if (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"})) == null)
			{
				// The new record has three numeric fields. Because totalCount is missing, later
				// reads treat it as 0.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"}), new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{5243965, 126264243, 1291635725}, new double[]{( (double)(0) ), ( (double)(0) ), time}));
				return;
			}
			
			double freeChestTime = this.getFreeChestTime();
			object currentChest = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "idx"}));
			int currentChest1 = ( ( currentChest != null ) ? (global::haxe.lang.Runtime.toInt(currentChest)) : (0) );
			object currentReward = this.getRewardDef(currentChest1);
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(currentReward, "timeoutType", 1995546107, true)).__get(0)), "daily"))
			{
				object offsetValue = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int timeOffsetAccuracy = ( ( offsetValue != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue)) : (0) );
				double frChestTimeDayStart = System.Math.Floor(( ( ( freeChestTime + timeOffsetAccuracy ) - ( ( freeChestTime + timeOffsetAccuracy ) % ( (double)(86400000) ) ) ) - timeOffsetAccuracy + 0.5 ));
				object offsetValue1 = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int timeOffsetAccuracy1 = ( ( offsetValue1 != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue1)) : (0) );
				double currentDayStart = System.Math.Floor(( ( ( time + timeOffsetAccuracy1 ) - ( ( time + timeOffsetAccuracy1 ) % ( (double)(86400000) ) ) ) - timeOffsetAccuracy1 + 0.5 ));
				// Only a later day counts. Within the same day, or for non-daily entries, nothing
				// changes.
				if (currentDayStart > frChestTimeDayStart)
				{
					int nextIdx1 = ( ( global::haxe.root.Reflect.hasField(currentReward, "next") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currentReward, "next", 1224901875, true))) : (( currentChest1 + 1 )) );
					object nextReward = this.getRewardDef(nextIdx1);
					double nextTime = currentDayStart;
					// A following "timeout" entry becomes available at the start of the day after
					// the stored time plus its timeout. A following daily entry becomes available
					// at the start of the current day.
					if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true)).__get(0)), "timeout"))
					{
						object data1 = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(nextReward, "timeoutType", 1995546107, true), "timeout", 1492589217, true);
						object offsetValue2 = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
						int timeOffsetAccuracy2 = ( ( offsetValue2 != null ) ? (global::haxe.lang.Runtime.toInt(offsetValue2)) : (0) );
						double timeoutDayStart = System.Math.Floor(( ( ( freeChestTime + timeOffsetAccuracy2 ) - ( ( freeChestTime + timeOffsetAccuracy2 ) % ( (double)(86400000) ) ) ) - timeOffsetAccuracy2 + 0.5 ));
						// Example with offset 0: stored time 90,000,000 and timeout 600 give
						// 86,400,000 + 86,400,000 + 600 = 172,800,600.
						nextTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.plus(((object) (( timeoutDayStart + ((double) (86400000) ) )) ), data1));
					}
					
					object totalClaimCountField = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "totalCount"}));
					int totalClaimCount = ( ( totalClaimCountField != null ) ? (global::haxe.lang.Runtime.toInt(totalClaimCountField)) : (0) );
					// The record is replaced with the claim count reset to 0 and the total
					// increased, just as a claim would do, even though no chest is added here.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular"}), new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{5243965, 126264243, 1291635725, 1359231595}, new double[]{nextIdx1, ( (double)(0) ), nextTime, ( totalClaimCount + 1 )}));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Claims a one-off free chest by numeric id. The id must exist under
		/// freeChestSettings.unique, the stored dailySession must be at least the definition's
		/// dailySession, and the id must not be in the claimed list. On success the chest is added
		/// and the id is recorded.
		/// </summary>
		public virtual  void claimUniqueFreeChest(int id)
		{
			object uniqueDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"freeChestSettings", "unique"}));
			// Definition keys are looked up as strings, so id 4 matches the key "4".
			if (! (global::haxe.root.Reflect.hasField(uniqueDef, global::haxe.root.Std.@string(id))))
			{
				throw global::haxe.lang.HaxeException.wrap(("Нельзя забрать уникальный ежедневный сундук. Нет дефа для id = " + global::haxe.lang.Runtime.toString(id)));
			}
			
			// A missing dailySession value throws instead of defaulting to 0.
			object currentDailySession = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "dailySession"}));
			int currentDailySession1 = 0;
			if (currentDailySession != null)
			{
				currentDailySession1 = global::haxe.lang.Runtime.toInt(currentDailySession);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:426: characters 34-79)");
			}
			
			// Example: a stored session of 2 and a required session of 3 throw "too early". A
			// stored session of 3 or more passes.
			if (global::haxe.lang.Runtime.compare(((object) (currentDailySession1) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(uniqueDef, global::haxe.root.Std.@string(id)), "dailySession", 1228020861, true)) )) )) < 0)
			{
				throw global::haxe.lang.HaxeException.wrap((((("Нельзя забрать уникальный ежедневный сундук. Слишком рано (" + global::haxe.lang.Runtime.toString(currentDailySession1)) + " < ") + global::haxe.lang.Runtime.toString(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(uniqueDef, global::haxe.root.Std.@string(id)), "dailySession", 1228020861, true)) ))) + ")"));
			}
			
			global::haxe.root.Array claimedUniques = new global::haxe.root.Array(new object[]{});
			if (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "unique"})) != null)
			{
				// Once a unique record exists, its claimed list must exist too; a missing list
				// throws.
				global::haxe.root.Array claimedUniques1 = ((global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "unique", "claimed"}))) );
				if (claimedUniques1 != null)
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ChestsModule.hx:431: characters 33-90)");
				}
				
				// The claimed list is copied before the new id is appended, so the stored array is
				// not changed until the final write.
				claimedUniques = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(claimedUniques1)) );
				// A duplicate id throws before any chest is added.
				if (claimedUniques.indexOf(((object) (id) ), null) != -1)
				{
					throw global::haxe.lang.HaxeException.wrap((("Нельзя забрать уникальный ежедневный сундук. Сундук с id = " + global::haxe.lang.Runtime.toString(id)) + " уже забран"));
				}
				
			}
			
			string chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(uniqueDef, global::haxe.root.Std.@string(id)), "chest", 1169598145, true));
			claimedUniques.push(((object) (id) ));
			this.context.modules.chests.addChests(chest, 1, ChestAddReason.FreeChest);
			// The unique record is replaced by an object holding only the updated claimed list.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "freeChest", "unique"}), new global::haxe.lang.DynamicObject(new int[]{1659936475}, new object[]{claimedUniques}, new int[0], new double[0]));
		}
		
		
		/// <summary>
		/// Stored time at which the regular free chest can next be claimed, or 0 when none is
		/// stored. With 0, claimFreeChest accepts any non-negative time.
		/// </summary>
		public virtual  double getFreeChestTime()
		{
			object v = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "time"}));
			if (v != null)
			{
				return global::haxe.lang.Runtime.toDouble(v);
			}
			
			return ((double) (0) );
		}
		
		
		/// <summary>
		/// Looks up a regular free-chest entry by index. If that exact key is missing, it returns
		/// the closest lower index that exists. With defined keys "0", "1" and "5", index 3 returns
		/// entry "1".
		/// </summary>
		public virtual  object getRewardDef(int rewardIdx)
		{
			object regularData = this.context.defs._get(new global::haxe.root.Array(new object[]{"freeChestSettings"}));
			// Keys are the index converted to a string.
			if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(regularData, "regular", 42488412, true), global::haxe.root.Std.@string(rewardIdx)))
			{
				return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(regularData, "regular", 42488412, true), global::haxe.root.Std.@string(rewardIdx));
			}
			
			// The search stops at 0. A negative index skips the loop and throws.
			for (int i = rewardIdx; i >= 0; -- i)
			{
				if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(regularData, "regular", 42488412, true), global::haxe.root.Std.@string(i)))
				{
					return global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(regularData, "regular", 42488412, true), global::haxe.root.Std.@string(i));
				}
				
			}
			
			// Reaching this point means no key from rewardIdx down to 0 exists, which the message
			// blames on missing entry 0 in the settings.
			throw global::haxe.lang.HaxeException.wrap("Неверные настройки ежедневных сундуков, нет 0-го элемента");
		}
		
		
		/// <summary>
		/// Chest id of the regular free-chest entry at the stored index (0 when missing), resolved
		/// through getRewardDef's fallback to a lower index.
		/// </summary>
		public virtual  string getFreeChestId()
		{
			object frChestProtoIdx1 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "freeChest", "regular", "idx"}));
			int frChestProtoIdx = ( ( frChestProtoIdx1 != null ) ? (global::haxe.lang.Runtime.toInt(frChestProtoIdx1)) : (0) );
			object currentReward = this.getRewardDef(frChestProtoIdx);
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currentReward, "chest", 1169598145, true));
		}
		
		
		/// <summary>
		/// Lets the runtime assign fields by name hash. Only context is handled here; every other
		/// hash goes to the base implementation.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			   {
				
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Runtime field read by name hash. context returns the field, and each method hash returns
		/// a Closure bound to this instance that can be invoked later through __hx_invokeField.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			   {
				
				case 427267567:
				{
					return this.context;
				}
				
				
				case 548517275:
				{
					return new global::haxe.lang.Closure(this, "buyChest", 548517275);
				}
				
				
				case 1215767060:
				{
					return new global::haxe.lang.Closure(this, "buyChestPack", 1215767060);
				}
				
				
				case 2060268152:
				{
					return new global::haxe.lang.Closure(this, "buyChests", 2060268152);
				}
				
				
				case 182760349:
				{
					return new global::haxe.lang.Closure(this, "isChestActive", 182760349);
				}
				
				
				case 1916762003:
				{
					return new global::haxe.lang.Closure(this, "addChests", 1916762003);
				}
				
				
				case 953947799:
				{
					return new global::haxe.lang.Closure(this, "openChest", 953947799);
				}
				
				
				case 1958103021:
				{
					return new global::haxe.lang.Closure(this, "receiveChestReward", 1958103021);
				}
				
				
				case 644246597:
				{
					return new global::haxe.lang.Closure(this, "isLimitedRewardActive", 644246597);
				}
				
				
				case 391125655:
				{
					return new global::haxe.lang.Closure(this, "getRewardDataFromCategory", 391125655);
				}
				
				
				case 1249696461:
				{
					return new global::haxe.lang.Closure(this, "getRewardFromCategory", 1249696461);
				}
				
				
				case 1043337829:
				{
					return new global::haxe.lang.Closure(this, "isRewardCategoryValid", 1043337829);
				}
				
				
				case 556289882:
				{
					return new global::haxe.lang.Closure(this, "getUnrestrictedRewards", 556289882);
				}
				
				
				case 1846249241:
				{
					return new global::haxe.lang.Closure(this, "getChestRewards", 1846249241);
				}
				
				
				case 1519856139:
				{
					return new global::haxe.lang.Closure(this, "getRemainingUrnContents", 1519856139);
				}
				
				
				case 1317457927:
				{
					return new global::haxe.lang.Closure(this, "chooseUrnRewardCategory", 1317457927);
				}
				
				
				case 1994527308:
				{
					return new global::haxe.lang.Closure(this, "getCategoryWeight", 1994527308);
				}
				
				
				case 1201980462:
				{
					return new global::haxe.lang.Closure(this, "getAllChestRewards", 1201980462);
				}
				
				
				case 605334361:
				{
					return new global::haxe.lang.Closure(this, "claimFreeChest", 605334361);
				}
				
				
				case 1051126727:
				{
					return new global::haxe.lang.Closure(this, "updateFreeChests", 1051126727);
				}
				
				
				case 62017800:
				{
					return new global::haxe.lang.Closure(this, "claimUniqueFreeChest", 62017800);
				}
				
				
				case 137595564:
				{
					return new global::haxe.lang.Closure(this, "getFreeChestTime", 137595564);
				}
				
				
				case 315752992:
				{
					return new global::haxe.lang.Closure(this, "getRewardDef", 315752992);
				}
				
				
				case 916186298:
				{
					return new global::haxe.lang.Closure(this, "getFreeChestId", 916186298);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Runtime dynamic call by name hash. Arguments come in as a Haxe array and are converted
		/// to the declared parameter types before the typed method is called.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			   {
				
				case 548517275:
				{
					this.buyChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 1215767060:
				{
					this.buyChestPack(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 2060268152:
				{
					this.buyChests(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), dynargs.__get(2), global::haxe.lang.Runtime.toInt(dynargs.__get(3)), global::haxe.lang.Runtime.toString(dynargs.__get(4)));
					break;
				}
				
				
				case 182760349:
				{
					return this.isChestActive(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 1916762003:
				{
					// Enum arguments arrive as integers and are cast back to ChestAddReason;
					// openChest does the same with ChestOpenReason.
					this.addChests(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), ((ChestAddReason) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
					break;
				}
				
				
				case 953947799:
				{
					return this.openChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((ChestOpenReason) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
				}
				
				
				case 1958103021:
				{
					return this.receiveChestReward(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 644246597:
				{
					return this.isLimitedRewardActive(dynargs.__get(0), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 391125655:
				{
					return this.getRewardDataFromCategory(dynargs.__get(0), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 1249696461:
				{
					return this.getRewardFromCategory(dynargs.__get(0), dynargs.__get(1), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
				}
				
				
				case 1043337829:
				{
					return this.isRewardCategoryValid(dynargs.__get(0), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 556289882:
				{
					return this.getUnrestrictedRewards(dynargs.__get(0), dynargs.__get(1), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
				}
				
				
				case 1846249241:
				{
					return this.getChestRewards(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
				}
				
				
				case 1519856139:
				{
					return this.getRemainingUrnContents(dynargs.__get(0), dynargs.__get(1));
				}
				
				
				case 1317457927:
				{
					return this.chooseUrnRewardCategory(((global::haxe.root.Array) (dynargs.__get(0)) ), dynargs.__get(1), global::haxe.lang.Runtime.toString(dynargs.__get(2)), dynargs.__get(3), global::haxe.lang.Runtime.toDouble(dynargs.__get(4)));
				}
				
				
				case 1994527308:
				{
					return this.getCategoryWeight(dynargs.__get(0), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				case 1201980462:
				{
					return this.getAllChestRewards(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 605334361:
				{
					this.claimFreeChest(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 1051126727:
				{
					this.updateFreeChests(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 62017800:
				{
					this.claimUniqueFreeChest(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				
				case 137595564:
				{
					return this.getFreeChestTime();
				}
				
				
				case 315752992:
				{
					return this.getRewardDef(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				
				
				case 916186298:
				{
					return this.getFreeChestId();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Void methods reach this point after their break, so a dynamic call to them returns
			// null.
			return null;
		}
		
		
		/// <summary>
		/// Reports this class's own stored field, context, before the base class adds its own field
		/// names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}

		}
		
		
	}
}
