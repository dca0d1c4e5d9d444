/*
 * Keeps a player's shop offers in dynamic storage under self.offers: "current" holds offers keyed
 * by tier and then by offer slot, and "cooldowns" holds, per offer type, the time before which
 * that type may not appear again. The constructor builds a map from offer type name to a
 * generator, and each generator is handed this module. Generating an offer first checks
 * isOfferTypeSlotAvailable and then picks a tier through getUserPaymentStatus, getMedianPayment,
 * getUserTier, getSortedTiers and getAvailableTier. setCurrentOffer writes an offer, renews its
 * type's cooldown and queues a client event. The three small function classes at the end supply a
 * weight and two sort orders to that tier logic.
 */
namespace evtedor.modules
{
	public class OffersModule : haxe.lang.HxObject
	{
		/// <summary>
		/// The body is empty, so every field, including generators, stays null until set by other
		/// means.
		/// </summary>
		public OffersModule(haxe.lang.EmptyObject empty) {}

		public OffersModule(
			evtedor.core.DataStorage storage,
			evtedor.core.DefStorage defs,
			RandomModule random,
			TimeZoneModule timeZone,
			PlayerModule player,
			RestrictionsModule restrictions,
			StateMapStorage mapStorage,
			evtedor.core.TransactionManager serverCommands,
			evtedor.modules.heroes.HeroesModule heroes,
			evtedor.modules.chests.ChestsModule chests,
			ConsumablesModule consumables,
			evtedor.modules.heroes.HeroAbilitiesModule heroAbilities,
			ActivitiesModule activties,
			evtedor.core.TransactionManager clientEvents,
			evtedor.core.TransactionManager statReporter,
			OptionSelectorModule optionSelector
		)
		{
			this.storage = storage;
			this.defs = defs;
			this.random = random;
			this.timeZone = timeZone;
			this.player = player;
			this.restrictions = restrictions;
			this.mapStorage = mapStorage;
			this.serverCommands = serverCommands;
			this.heroes = heroes;
			this.chests = chests;
			this.consumables = consumables;
			this.heroAbilities = heroAbilities;
			this.activties = activties;
			this.clientEvents = clientEvents;
			this.statReporter = statReporter;
			this.optionSelector = optionSelector;

			// The global and clan generators are also kept in their own fields, so they can be
			// reached without a map lookup and cast.
			globalGenerator = new evtedor.modules.offerGenerators.GlobalOfferGenerator(storage, defs, this, restrictions, activties, optionSelector);
			clanBoostGenerator = new evtedor.modules.offerGenerators.ClanBoostOfferGenerator(storage, defs, random, this, serverCommands);
			// Keys are the offer type strings that the other methods look up, such as "newHero"
			// and "deepLink". A type missing here returns null from the map, and calling a method
			// on that null would throw.
			haxe.ds.StringMap map = new haxe.ds.StringMap();
			map.@set("global", (object)globalGenerator);
			map.@set("starter", (object)new evtedor.modules.offerGenerators.StarterOfferGenerator(storage, defs, random, this, player));
			map.@set("existingHero", (object)new evtedor.modules.offerGenerators.ExistingHeroFuseOfferGenerator(storage, defs, random, this));
			map.@set("newHero", (object)new evtedor.modules.offerGenerators.NewHeroFuseOfferGenerator(storage, defs, random, this));
			map.@set("army", (object)new evtedor.modules.offerGenerators.ArmyBoostOfferGenerator(storage, defs, random, this));
			map.@set("defense", (object)new evtedor.modules.offerGenerators.DefenseBoostOfferGenerator(storage, defs, random, this, mapStorage, player));
			map.@set("ability", (object)new evtedor.modules.offerGenerators.AbilityBoostOfferGenerator(storage, defs, random, this));
			map.@set("clan", (object)clanBoostGenerator);
			map.@set("deepLink", (object)new evtedor.modules.offerGenerators.DeepLinkOfferGenerator(storage, defs, random, optionSelector, this));
			map.@set("abilityCards", (object)new evtedor.modules.offerGenerators.HeroAbilityCardSetOfferGenerator(storage, defs, random, restrictions, this));
			generators = map;
		}

		/// <summary>
		/// Holds an IOfferGenerator per offer type. Values are stored as object and cast back at
		/// each use.
		/// </summary>
		public haxe.ds.StringMap generators;
		public evtedor.modules.offerGenerators.GlobalOfferGenerator globalGenerator;
		public evtedor.modules.offerGenerators.ClanBoostOfferGenerator clanBoostGenerator;

		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public RandomModule random;
		public TimeZoneModule timeZone;
		public PlayerModule player;
		public RestrictionsModule restrictions;
		public StateMapStorage mapStorage;
		public evtedor.core.TransactionManager serverCommands;
		public evtedor.modules.heroes.HeroesModule heroes;
		public evtedor.modules.chests.ChestsModule chests;
		public ConsumablesModule consumables;
		public evtedor.modules.heroes.HeroAbilitiesModule heroAbilities;
		public ActivitiesModule activties;
		public evtedor.core.TransactionManager clientEvents;
		public evtedor.core.TransactionManager statReporter;
		public OptionSelectorModule optionSelector;

		/// <summary>
		/// Walks every tier and every slot of self.offers.current and keeps the offers whose window
		/// contains time. Both ends count, so with startTime 100 and endTime 200 the times 100 and
		/// 200 are both active. Each kept offer is pushed as the result of copyObjectDynamic rather
		/// than as the stored object. When there are no current offers, the result is an empty
		/// array.
		/// </summary>
		public virtual haxe.root.Array getActiveOffers(double time) {
			object offers = getValue(getValue(getValue(storage.data, "self"), "offers"), "current");
			haxe.root.Array fields = new haxe.root.Array(new object[0]);
			if(offers == null) return fields;
			haxe.root.Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(offers);
			for(int typeIndex = 0; typeIndex < types.length; typeIndex++) {
				object offersTypes = haxe.root.Reflect.@field(offers, haxe.lang.Runtime.toString(types.__get(typeIndex)));
				haxe.root.Array offerSlots = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(offersTypes);
				for(int slotIndex = 0; slotIndex < offerSlots.length; slotIndex++) {
					object o = haxe.root.Reflect.@field(offersTypes, haxe.lang.Runtime.toString(offerSlots.__get(slotIndex)));
					// getNumber has no null guard, so every stored offer is expected to carry
					// numeric startTime and endTime fields.
					if(time < getNumber(o, "startTime")) continue;
					if(time > getNumber(o, "endTime")) continue;
					fields.push(evtedor.core.CopyObject.copyObjectDynamic(o));
				}
			}
			return fields;
		}

		/// <summary>
		/// Returns false in three cases: the type is still cooling down, the player is a non-payer
		/// asking for a type other than starter, global or deepLink, or an active offer already
		/// occupies the generator's type slot.
		/// </summary>
		public virtual bool isOfferTypeSlotAvailable(string type, double time) {
			object cooldowns = getValue(getValue(getValue(storage.data, "self"), "offers"), "cooldowns");
			object cooldown = cooldowns != null ? haxe.root.Reflect.@field(cooldowns, type) : null;
			// A missing cooldown counts as 0, so a type that has never been shown passes. The test
			// is strict, so at time equal to the stored cooldown the slot is open again.
			if((cooldown != null ? haxe.lang.Runtime.toDouble(cooldown) : 0d) > time) return false;
			// getText yields null here when the player has no recorded maxIapPurchased. Those
			// players can only receive the three listed types.
			if(getText(getValue(storage.data, "self"), "maxIapPurchased") == null && type != "starter" && type != "global" && type != "deepLink") return false;
			string offerSlot = ((evtedor.modules.offerGenerators.IOfferGenerator)generators.@get(type)).getTypeSlot();
			bool step1 = false;
			object offers = getValue(getValue(getValue(storage.data, "self"), "offers"), "current");
			if (offers != null) {
				object encodedOffers = offers;
				haxe.root.Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedOffers);
				for (int typeIndex = 0; typeIndex < types.length; typeIndex++) {
					object encodedTypes = haxe.root.Reflect.@field(encodedOffers, haxe.lang.Runtime.toString(types.__get(typeIndex)));
					haxe.root.Array slots = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedTypes);
					for (int slotIndex = 0; slotIndex < slots.length; slotIndex++) {
						object val = haxe.root.Reflect.@field(encodedTypes, haxe.lang.Runtime.toString(slots.__get(slotIndex)));
						// Only offers that are active at time block the slot. Expired or future
						// offers with the same typeSlot are ignored.
						if(getText(val, "typeSlot") != offerSlot || time < getNumber(val, "startTime") || time > getNumber(val, "endTime")) continue;
						step1 = true;
						// This break leaves only the slot loop. step1 stays true, so the result is
						// still false even though the remaining tiers are also scanned.
						break;
					}
				}
			}
			return !step1;
		}

		/// <summary>
		/// Replaces any existing deepLink offer with a freshly generated one. If current then spans
		/// more than three tiers, one whole tier other than the deepLink's is deleted to trim it
		/// back.
		/// </summary>
		public virtual void applyDeepLinkOffer(double time) {
			// Removing first means the new deepLink offer does not sit beside an older one.
			removeOfferByType("deepLink");
			((evtedor.modules.offerGenerators.IOfferGenerator)generators.@get("deepLink")).createOffer(null, null, time);
			object offers = getValue(getValue(getValue(storage.data, "self"), "offers"), "current");
			if (offers != null) {
				object encodedOffers = offers;
				// The count is of tier keys, not of offers, because fields of current are tiers.
				if(haxe.root.Reflect.fields(encodedOffers).length > 3) {
					int num1 = 0;
					int num2 = 0;
					string forDestroy = null;
					string forDestroy2 = null;
					string firstSlot = null;
					haxe.root.Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedOffers);
					for (int typeIndex = 0; typeIndex < types.length; typeIndex++) {
						string type = haxe.lang.Runtime.toString(types.__get(typeIndex));
						object encodedTypes = haxe.root.Reflect.@field(encodedOffers, type);
						haxe.root.Array slots = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedTypes);
						for (int slotIndex = 0; slotIndex < slots.length; slotIndex++) {
							string slot = haxe.lang.Runtime.toString(slots.__get(slotIndex));
							// After a deepLink offer is seen, forDestroy stays set, so every later
							// offer counts toward num2 and forDestroy2 ends as the last tier after
							// it. Offers before it count toward num1, and firstSlot is the first
							// such tier. The counts are per offer, not per tier.
							if(getText(haxe.root.Reflect.@field(haxe.root.Reflect.@field(encodedOffers, type), slot), "type") == "deepLink") {
								forDestroy = type;
							} else {
								if(forDestroy == null) {
									num1+=1;
									if(firstSlot == null) firstSlot = type;
								} else {
									num2+=1;
									forDestroy2 = type;
								}
							}
						}
					}
					if(forDestroy != null) {
						// Deletes the tier holding the most offers' worth of load on the heavier
						// side. Example with tiers A, B, C (deepLink) and D, one offer each: num1
						// = 2 and num2 = 1, so tier A, the first before the deepLink, is deleted.
						// With more offers after the deepLink, the last tier after it goes
						// instead.
						if(num2 > num1) {
							storage._delete(new haxe.root.Array(new object[]{"self", "offers", "current", forDestroy2}));
						} else {
							storage._delete(new haxe.root.Array(new object[]{"self", "offers", "current", firstSlot}));
						}
					}
				}
			}
		}

		/// <summary>
		/// Deletes every offer whose type field equals type, in any tier or slot. The emptied tier
		/// key itself is left in place.
		/// </summary>
		public virtual void removeOfferByType(string type) {
			object offers = getValue(getValue(getValue(storage.data, "self"), "offers"), "current");
			if (offers != null) {
				object encodedOffers = offers;
				// The tier and slot key lists are taken before the loops, and deletions go through
				// storage by path.
				haxe.root.Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedOffers);
				for (int typeIndex = 0; typeIndex < types.length; typeIndex++) {
					string offerType = haxe.lang.Runtime.toString(types.__get(typeIndex));
					object encodedTypes = haxe.root.Reflect.@field(encodedOffers, offerType);
					haxe.root.Array slots = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedTypes);
					for (int slotIndex = 0; slotIndex < slots.length; slotIndex++) {
						string slot = haxe.lang.Runtime.toString(slots.__get(slotIndex));
						object val = haxe.root.Reflect.@field(encodedTypes, slot);
						if(getText(val, "type") != type) continue;
						storage._delete(new haxe.root.Array(new object[]{"self", "offers", "current", offerType, slot}));
					}
				}
			}
		}

		/// <summary>
		/// Sorts the player into one of five statuses. The day counts come from
		/// offerSettings.local, and times are in milliseconds, which is why they are multiplied by
		/// 86400000 per day.
		/// </summary>
		public virtual string getUserPaymentStatus(double time) {
			string status = "notPayingNew";
			object self = getValue(storage.data, "self");
			if(getText(self, "maxIapPurchased") != null) {
				object lastPurchase = getValue(getValue(storage.data, "self"), "recentIapPurchasedTime");
				double timeFromLastPurchase = lastPurchase != null ? haxe.lang.Runtime.toDouble(lastPurchase) : 0d;
				// Example: with payingStatusChangeDays = 3, a purchase at time 0 keeps
				// "payedRecently" up to and including time 259200000. After that the status is
				// "payedLongAgo" until the payingStatusChangeDaysLong window is passed. A missing
				// recentIapPurchasedTime counts as 0.
				if(time <= timeFromLastPurchase + 86400000.0 * haxe.lang.Runtime.toInt(defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "payingStatusChangeDays"})))) {
					status = "payedRecently";
				} else if(time > timeFromLastPurchase + 86400000.0 * haxe.lang.Runtime.toInt(defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "payingStatusChangeDaysLong"})))) {
					status = "payedVeryLongAgo";
				} else {
					status = "payedLongAgo";
				}
			} else {
				object registeredSelf = getValue(storage.data, "self");
				double registerDate = registeredSelf != null ? getNumber(registeredSelf, "registerDate") : 0d;
				// A non-payer with no self object gets registerDate 0, so any time beyond the
				// setting's window gives "notPayingOld".
				status = time > registerDate + 86400000.0 * haxe.lang.Runtime.toInt(defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "notPayingStatusChangeDays"}))) ? "notPayingOld" : "notPayingNew";
			}
			haxe.Log.trace.__hx_invoke2_o(0d, "userPaymentStatus = " + status, 0d, null);
			return status;
		}

		/// <summary>
		/// Gives up quietly when the newHero slot is blocked or no tier can be found. Otherwise the
		/// chosen tier and status go to the newHero generator.
		/// </summary>
		public virtual void tryGenerateNewHeroOffer(double time) {
			if (!isOfferTypeSlotAvailable("newHero", time)) return;
			string paymentStatus = getUserPaymentStatus(time);
			// Empty exception lists mean only tiers that already hold a non-global offer are
			// excluded.
			object availableTier = getAvailableTier(paymentStatus, time, new haxe.root.Array(new object[0]), new haxe.root.Array(new object[0]));
			if (availableTier == null) return;
			((evtedor.modules.offerGenerators.IOfferGenerator)generators.@get("newHero")).createOffer(availableTier, paymentStatus, time);
		}

		/// <summary>
		/// Stores offer at current/tier/offerSlot, replacing anything already stored there. Null
		/// offers are ignored.
		/// </summary>
		public virtual void setCurrentOffer(object offer) {
			if(offer == null) return;
			haxe.Log.trace.__hx_invoke2_o(0d, "Set offer with tier " + getText(offer, "tier") + ", type " + getText(offer, "type") + " and slot " + getText(offer, "offerSlot"), 0d, null);
			storage._set(new haxe.root.Array(new object[]{"self", "offers", "current", getText(offer, "tier"), getText(offer, "offerSlot")}), offer);
			double cooldown = 0d;
			// Global offers get no extra cooldown, so their type reopens exactly at the offer's
			// endTime.
			if (getText(offer, "type") != "global") {
				object cooldownValue = defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "cooldowns", getText(offer, "type")}));
				cooldown = cooldownValue != null ? haxe.lang.Runtime.toDouble(cooldownValue) : 0d;
			}
			// Example: endTime 1000 and a configured cooldown of 500 store 1500.
			// isOfferTypeSlotAvailable then blocks this type until time reaches 1500. A type
			// missing from the cooldown settings gets 0.
			storage._set(new haxe.root.Array(new object[]{"self", "offers", "cooldowns", getText(offer, "type")}), (object)(getNumber(offer, "endTime") + cooldown));
			clientEvents.changes.push(evtedor.core.Change.ClientEvent(evtedor.client.ClientEvent.OfferGenerated(getText(offer, "tier"), getText(offer, "offerSlot"))));
		}

		/// <summary>
		/// Returns an object with a single "tier" field, or null when the occupied tiers already
		/// reach localPackMaxCount. Example: tiers of prices 5, 10, 20 and 50 give inputOrder [t5,
		/// t10, t20, t50]. With userTier t10 at index 1 and tierDeviation {"-1":1, "0":3, "1":1},
		/// the offsets give indexes 0, 1 and 2. Those whose tier is excluded or out of range are
		/// dropped, and one remaining offset is drawn by weight.
		/// </summary>
		public virtual object getAvailableTier(string paymentStatus, double time, haxe.root.Array tierExceptions, haxe.root.Array skuExceptions) {
			// The caller's array is copied so that the tiers added below do not leak back into it.
			haxe.root.Array exceptions = (haxe.root.Array)evtedor.core.CopyObject.copyObjectDynamic(tierExceptions);
			// Despite its name, this counts occupied tiers: the given exceptions plus each tier
			// that holds at least one non-global offer.
			int freeOfferSlots = exceptions.length;
			object offers = getValue(getValue(getValue(storage.data, "self"), "offers"), "current");
			if (offers != null) {
				object encodedOffers = offers;
				haxe.root.Array types = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedOffers);
				for (int typeIndex = 0; typeIndex < types.length; typeIndex++) {
					string type = haxe.lang.Runtime.toString(types.__get(typeIndex));
					object encodedTypes = haxe.root.Reflect.@field(encodedOffers, type);
					haxe.root.Array slots = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(encodedTypes);
					for (int slotIndex = 0; slotIndex < slots.length; slotIndex++) {
						object offer = haxe.root.Reflect.@field(encodedTypes, haxe.lang.Runtime.toString(slots.__get(slotIndex)));
						if(getText(offer, "type") == "global") continue;
						if(exceptions.indexOf(type, null) == -1) {
							exceptions.push(type);
							freeOfferSlots+=1;
						}
						// After the first non-global offer, the tier is settled and its other
						// slots need not be checked. Global offers do not mark a tier as occupied.
						break;
					}
				}
			}
			int maxOfferSlotsCount = haxe.lang.Runtime.toInt(defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "localPackMaxCount"})));
			if(freeOfferSlots >= maxOfferSlotsCount) return null;
			double medianPayment = getMedianPayment();
			string userTier = getUserTier(medianPayment, paymentStatus);
			haxe.root.Array inputOrder = getSortedTiers(paymentStatus);
			// getUserTier only considers tiers that getSortedTiers also keeps, so userTier is
			// found in inputOrder.
			int userTierNumInInputOrder = inputOrder.indexOf(userTier, null);
			object tierDeviation = defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "budgetSettings", userTier, paymentStatus, "tierDeviation"}));
			if(tierDeviation == null) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:458: characters 62-148)");
			}
			// The settings are copied because the filtering loop deletes keys and must not alter
			// the definitions.
			object deviation = evtedor.core.CopyObject.copyObjectDynamic(tierDeviation);
			haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(deviation);
			for(int keyIndex = 0; keyIndex < keys.length; keyIndex++) {
				string key = haxe.lang.Runtime.toString(keys.__get(keyIndex));
				// Keys are signed offsets stored as strings, parsed with parseInt and added to the
				// user's position in the price order.
				int newUserTIerNum = haxe.lang.Runtime.toInt(haxe.lang.Runtime.plus((object)userTierNumInInputOrder, haxe.root.Std.parseInt(key)));
				if(newUserTIerNum < 0 || newUserTIerNum >= inputOrder.length || exceptions.indexOf(haxe.lang.Runtime.toString(inputOrder.__get(newUserTIerNum)), null) >= 0) {
					haxe.root.Reflect.deleteField(deviation, key);
				}
			}
			string result = null;
			if(haxe.root.Reflect.fields(deviation).length > 0) {
				object picked = random.weightedRandom(haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(deviation), new DeviationWeightFunction(deviation));
				result = haxe.lang.Runtime.toString(inputOrder.__get(haxe.lang.Runtime.toInt(haxe.lang.Runtime.plus((object)userTierNumInInputOrder, haxe.root.Std.parseInt(haxe.lang.Runtime.toString(picked))))));
			} else {
				// With no usable offset, the first free tier at or above the user's tier is taken.
				for(int i = userTierNumInInputOrder; i < inputOrder.length; i++) {
					if(exceptions.indexOf(haxe.lang.Runtime.toString(inputOrder.__get(i)), null) >= 0) continue;
					result = haxe.lang.Runtime.toString(inputOrder.__get(i));
					break;
				}
				if(result == null) {
					// This loop has no break, so the free tier closest below the user's tier wins.
					for(int i = 0; i < userTierNumInInputOrder; i++) {
						if(exceptions.indexOf(haxe.lang.Runtime.toString(inputOrder.__get(i)), null) >= 0) continue;
						result = haxe.lang.Runtime.toString(inputOrder.__get(i));
					}
				}
			}
			// Every tier is excluded, so the method throws instead of returning a tier.
			if(result == null) {
				throw haxe.lang.HaxeException.wrap("Невозможно найти свободный слот под оффер");
			}
			object tier = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			haxe.root.Reflect.setField(tier, "tier", result);
			return tier;
		}

		/// <summary>
		/// Returns the budgetSettings tier keys that have an entry for paymentStatus, sorted
		/// ascending by productValues[tier].usdPrice. Each kept tier therefore needs a
		/// productValues entry.
		/// </summary>
		public virtual haxe.root.Array getSortedTiers(string paymentStatus) {
			haxe.root.Array inputOrder = new haxe.root.Array(new object[0]);
			object productValues = defs._get(new haxe.root.Array(new object[]{"productValues"}));
			object budgetSettings = defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "budgetSettings"}));
			haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(budgetSettings);
			for(int keyIndex = 0; keyIndex < keys.length; keyIndex++) {
				string key = haxe.lang.Runtime.toString(keys.__get(keyIndex));
				if(!haxe.root.Reflect.hasField(haxe.root.Reflect.@field(budgetSettings, key), paymentStatus)) continue;
				inputOrder.push(key);
			}
			inputOrder.sort(new TierPriceComparator(productValues));
			return inputOrder;
		}

		/// <summary>
		/// Picks the tier with the highest price not above medianPayment, falling back to the
		/// cheapest tier. Example: prices 5, 10 and 20 with a median of 12 give the tier priced 10,
		/// and a median of 3 gives the tier priced 5.
		/// </summary>
		public virtual string getUserTier(double medianPayment, string paymentStatus) {
			object productValues = defs._get(new haxe.root.Array(new object[]{"productValues"}));
			object outputOrder = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			object budgetSettings = defs._get(new haxe.root.Array(new object[]{"offerSettings", "local", "budgetSettings"}));
			haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(budgetSettings);
			for(int keyIndex = 0; keyIndex < keys.length; keyIndex++) {
				string key = haxe.lang.Runtime.toString(keys.__get(keyIndex));
				if(!haxe.root.Reflect.hasField(haxe.root.Reflect.@field(budgetSettings, key), paymentStatus)) continue;
				object val = haxe.root.Reflect.@field(productValues, key);
				// Prices are truncated to int and used as keys. When two tiers share a price, the
				// first one met in key order keeps the slot.
				if(!haxe.root.Reflect.hasField(outputOrder, haxe.root.Std.@string((object)(int)getNumber(val, "usdPrice")))) {
					haxe.root.Reflect.setField(outputOrder, haxe.root.Std.@string((object)(int)getNumber(val, "usdPrice")), key);
				}
			}
			haxe.root.Array numbers = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(outputOrder);
			// The keys are strings, so they are sorted by parsed value; a text sort would put "10"
			// before "5".
			numbers.sort(new PriceKeyComparator());
			string resultTier = haxe.lang.Runtime.toString(haxe.root.Reflect.@field(outputOrder, haxe.lang.Runtime.toString(numbers.__get(0))));
			for(int numIndex = 0; numIndex < numbers.length; numIndex++) {
				int number = haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(haxe.lang.Runtime.toString(numbers.__get(numIndex))));
				// The numbers are ascending, so each match overwrites the last and the final
				// result is the largest price not above the median.
				if(medianPayment >= number) {
					resultTier = haxe.lang.Runtime.toString(haxe.root.Reflect.@field(outputOrder, haxe.root.Std.@string((object)number)));
				}
			}
			return resultTier;
		}

		/// <summary>
		/// Computes the average spend per purchase, total money spent divided by purchase count.
		/// Example: 3 purchases totalling 30 give 10. With no purchases the result is 0, and a
		/// missing total counts as 0.
		/// </summary>
		public virtual double getMedianPayment() {
			object counter = getValue(getValue(storage.data, "self"), "counterIapPurchased");
			int count = counter != null ? haxe.lang.Runtime.toInt(counter) : 0;
			object spent = getValue(getValue(storage.data, "self"), "moneySpentIapPurchased");
			double result = 0d;
			if(count != 0) {
				int totalSpent = spent != null ? haxe.lang.Runtime.toInt(spent) : 0;
				result = (double)totalSpent / (double)count;
			}
			return result;
		}

		/// <summary>
		/// Gives null when obj is null instead of failing, which lets calls be chained through
		/// paths that may be missing.
		/// </summary>
		internal static object getValue(object obj, string name) {
			return obj != null ? haxe.lang.Runtime.getField(obj, name, haxe.lang.FieldLookup.hash(name), true) : null;
		}

		/// <summary>
		/// Unlike getValue this has no null guard. The result is whatever getField_f gives for the
		/// field.
		/// </summary>
		internal static double getNumber(object obj, string name) {
			return haxe.lang.Runtime.getField_f(obj, name, haxe.lang.FieldLookup.hash(name), true);
		}

		internal static string getText(object obj, string name) {
			return haxe.lang.Runtime.toString(getValue(obj, name));
		}
	}

	/// <summary>
	/// Gives weightedRandom the weight of a deviation key by reading that key's value from the
	/// filtered deviation object.
	/// </summary>
	public class DeviationWeightFunction : haxe.lang.Function
	{
		public object deviation;

		public DeviationWeightFunction(object deviation) : base(1, 1) {
			this.deviation = deviation;
		}

		public override double __hx_invoke1_f(double floatArg, object dynArg) {
			// The Haxe function ABI passes the argument either as a float or as an object.
			// undefined in dynArg marks the float form, which is then turned into a key string.
			string key = dynArg == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object)floatArg) : haxe.lang.Runtime.toString(dynArg);
			return haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(deviation, key));
		}
	}

	/// <summary>
	/// Sort callback for getSortedTiers that orders tier names by their productValues usdPrice. It
	/// returns -1, 0 or 1, and equal prices compare as 0.
	/// </summary>
	public class TierPriceComparator : haxe.lang.Function
	{
		public object productValues;

		public TierPriceComparator(object productValues) : base(2, 1) {
			this.productValues = productValues;
		}

		public override double __hx_invoke2_f(double floatArg1, object dynArg1, double floatArg2, object dynArg2) {
			string x = dynArg1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object)floatArg1) : haxe.lang.Runtime.toString(dynArg1);
			string y = dynArg2 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object)floatArg2) : haxe.lang.Runtime.toString(dynArg2);
			double xPrice = OffersModule.getNumber(haxe.root.Reflect.@field(productValues, x), "usdPrice");
			double yPrice = OffersModule.getNumber(haxe.root.Reflect.@field(productValues, y), "usdPrice");
			if(xPrice < yPrice) {
				return -1;
			}
			if(xPrice > yPrice) {
				return 1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Sort callback that orders price keys by their parseInt value, so string keys sort
	/// numerically.
	/// </summary>
	public class PriceKeyComparator : haxe.lang.Function
	{
		public PriceKeyComparator() : base(2, 1) {
		}

		public override double __hx_invoke2_f(double floatArg1, object dynArg1, double floatArg2, object dynArg2) {
			string a = dynArg1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object)floatArg1) : haxe.lang.Runtime.toString(dynArg1);
			string b = dynArg2 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object)floatArg2) : haxe.lang.Runtime.toString(dynArg2);
			int first = haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(a));
			int second = haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(b));
			if(first < second) {
				return -1;
			}
			if(first > second) {
				return 1;
			}
			return 0;
		}
	}
}
