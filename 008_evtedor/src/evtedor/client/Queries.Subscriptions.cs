/*
 * Answers read-only client questions about subscriptions, insurance, the piggy bank, free
 * recruitment, custom colors, activated features and rentable heroes. Most methods forward their
 * arguments unchanged to a module reached through the shared context. A few combine module calls
 * with reads from the definition tree in context.defs or from raw storage data, then filter or
 * reshape the result. Time-dependent queries pass the caller's time value straight through, so the
 * answers depend on the caller supplying it. When a required definition is missing, those methods
 * throw a wrapped exception instead of returning a default.
 */
namespace evtedor.client {
	using System;
	
	public partial class Queries {
		/// <summary>
		/// Returns the net hire cost: the recruit calculation's cost minus its refund via
		/// ResourceTools.sub when a refund field is present, otherwise the cost object as returned.
		/// </summary>
		public virtual object getNpcChainUnitHireCost (string eventId, int squadId, string unitDefId) {
			object recruit = this.context.modules.npcChain.calculateUnitRecruit(eventId, squadId, unitDefId);
			// The recruit result is untyped, so cost and refund are read as dynamic fields and may
			// be null.
			object cost = global::haxe.lang.Runtime.getField(recruit, "cost", 1103412813, true);
			object refund = global::haxe.lang.Runtime.getField(recruit, "refund", 2146215032, true);
			if (( refund != null )) {
				cost = ResourceTools.sub(cost, refund);
			}
			
			return cost;
		}
		
		
		public virtual object getNpcChainTroopHireCost (string eventId, object buffer) {
			// The raw buffer is wrapped in a TroopBuffer, and that wrapper is what
			// calculateTroopRecruit receives.
			global::evtedor.TroopBuffer testBuffer = new global::evtedor.TroopBuffer(buffer);
			return this.context.modules.npcChain.calculateTroopRecruit(eventId, testBuffer);
		}
		
		
		public virtual bool checkInsuranceActive (double time) {
			return this.context.modules.insurance.isActive(time);
		}
		
		
		public virtual int getInsuranceMaxAmount (double time) {
			return this.context.modules.insurance.getLimit(time);
		}
		
		
		public virtual int getInsuranceConsumableAmount (double time) {
			return this.context.modules.insurance.getConsumableCount(time);
		}
		
		
		public virtual bool checkInsuranceAvailable () {
			return this.context.modules.insurance.isAvailable();
		}
		
		
		public virtual double getNextSubscriptionMilestone (double now) {
			return this.context.modules.subscriptions.getNextSubscriptionMilestone(now);
		}
		
		
		public virtual bool checkPiggyBankAvailable (double time) {
			return this.context.modules.piggyBank.isAvailable(time);
		}
		
		
		public virtual object getPiggyBankResourcesCapacity (double time) {
			return this.context.modules.piggyBank.getResourcesCapacity(time);
		}
		
		
		public virtual bool canOpenPiggyBank (double time) {
			return this.context.modules.piggyBank.canOpen(time);
		}
		
		
		public virtual int getPiggyBankTotalLocksCount (double time) {
			return this.context.modules.piggyBank.getTotalLocksCount(time);
		}
		
		
		/// <summary>
		/// Reads storage data directly rather than asking the piggy bank module. It walks
		/// self.piggyBank.openedLocksCount and returns 0 when any step is missing; for example,
		/// when self exists but has no piggyBank field, the result is 0.
		/// </summary>
		public virtual int getPiggyBankOpenedLocksCount () {
			object self = global::haxe.lang.Runtime.getField(this.context.modules.piggyBank.context.storage.data, "self", 1280347020, true);
			object piggyBank = ( (self != null) ? (global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true)) : null );
			object openedLocksCount = ( (piggyBank != null) ? (global::haxe.lang.Runtime.getField(piggyBank, "openedLocksCount", 2144716176, true)) : null );
			if (openedLocksCount != null) {
				return global::haxe.lang.Runtime.toInt(openedLocksCount);
			}
			
			return 0;
		}
		
		
		public virtual bool isPiggyBankLocked (double time) {
			return this.context.modules.piggyBank.isLocked(time);
		}
		
		
		public virtual bool isPiggyBankLocksIgnored (double time) {
			return this.context.modules.piggyBank.isLocksIgnored(time);
		}
		
		
		public virtual bool checkFreeRecruitmentSpeedupAvailable () {
			return this.context.modules.freeRecruitingModule.isAvailable();
		}
		
		
		public virtual bool checkFreeRecruitmentSpeedupActive (double time) {
			return this.context.modules.freeRecruitingModule.isActive(time);
		}
		
		
		public virtual int getFreeRecruitmentSpeedUpAttemptsCount (double time) {
			return this.context.modules.freeRecruitingModule.getSpeedUpAttempts(time);
		}
		
		
		public virtual int getFreeRecruitmentAttemptCost (double time) {
			return this.context.modules.freeRecruitingModule.getSpeedUpCost(time);
		}
		
		
		public virtual int getFreeRecruitmentMaxAttempts (double time) {
			return this.context.modules.freeRecruitingModule.getLimit(time);
		}
		
		
		public virtual double getFreeRecruitmentPromoCooldown () {
			return this.context.modules.freeRecruitingModule.getPromoCooldown();
		}
		
		
		public virtual string getSubscriptionWithFeature (string featureId) {
			return this.context.modules.subscriptions.getSubscriptionWithFeature(featureId);
		}
		
		
		/// <summary>
		/// Both custom-colors checks reach activatedFeatures through the customColors module's
		/// context and use the fixed feature id "customColors"; the active check also passes time.
		/// </summary>
		public virtual bool isCustomColorsAvailable () {
			return this.context.modules.customColors.context.modules.activatedFeatures.isFeatureAvailable("customColors");
		}
		
		
		public virtual bool isCustomColorsActive (double time) {
			return this.context.modules.customColors.context.modules.activatedFeatures.isFeatureActive("customColors", time);
		}
		
		
		public virtual bool getRecolorChatMessageState (double time) {
			return this.context.modules.customColors.getRecolorChatMessageState(time);
		}
		
		
		public virtual string getChatMessageColorId (double time) {
			return this.context.modules.customColors.getChatMessageColorId(time);
		}
		
		
		/// <summary>
		/// Returns the current tier level boxed as an int via Runtime.toInt, or null when the
		/// module reports no tier, which is why the return type is object.
		/// </summary>
		public virtual object getAdditionalRewardsTierLevel (double time) {
			object tierInfo = this.context.modules.additionalRewardsModule.getCurrentTierLevel(time);
			if (tierInfo != null) {
				int result = 0;
				if (tierInfo != null) {
					result = global::haxe.lang.Runtime.toInt(tierInfo);
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:1220: characters 37-53)");
				}
				
				return result;
			}
			
			return null;
		}
		
		
		public virtual global::haxe.root.Array getDefActiveNews (double time) {
			return this.context.modules.inbox.getDefActiveNews(time);
		}
		
		
		/// <summary>
		/// Asks the subscriptions module for the feature ids of a subscription tier and keeps only
		/// those that activatedFeatures reports as available, in the order Reflect.fields yields
		/// them; the result is empty when none qualify.
		/// </summary>
		public virtual global::haxe.root.Array getAvailableSubscriptionFeaturesIds (string subscriptionId, int tierLevel) {
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			int index = 0;
			// The query object carries subscriptionId as an object field and tierLevel as a
			// numeric field, and the feature ids are the field names of the returned object.
			global::haxe.root.Array featureIds = global::haxe.root.Reflect.fields(this.context.modules.subscriptions.getSubscriptionFeaturesIds(new global::haxe.lang.DynamicObject(new int[]{2006253656}, new object[]{subscriptionId}, new int[]{223077634}, new double[]{tierLevel})));
			while (( index < featureIds.length )) {
				string featureId = global::haxe.lang.Runtime.toString(featureIds.__get(index));
				 ++ index;
				if (this.context.modules.activatedFeatures.isFeatureAvailable(featureId)) {
					result.push(featureId);
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Looks up the subscription definition and throws if it is absent, indexes its tiers by
		/// tierLevel, and returns that tier's highlightedRewards in order, keeping only rewards
		/// that are unrestricted or whose restriction passes.
		/// </summary>
		public virtual global::haxe.root.Array getSubscriptionHighlightedRewards (string subscriptionId, int tierLevel) {
			object subscriptionDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"subscriptions", subscriptionId}));
			if (subscriptionDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:1259: characters 35-89)");
			}
			
			global::haxe.root.Array rewards = new global::haxe.root.Array(new object[]{});
			int index = 0;
			global::haxe.root.Array highlightedRewards = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(subscriptionDef, "tiers", 271563025, true)) ).__get(tierLevel), "highlightedRewards", 275206865, true)) );
			while (( index < highlightedRewards.length )) {
				object reward = highlightedRewards.__get(index);
				 ++ index;
				object restriction = global::haxe.lang.Runtime.getField(reward, "restriction", 996864012, true);
				object fixedRestriction = ( ( restriction != null ) ? (restriction) : null );
				// A reward without a restriction field is always included; otherwise
				// restrictions.areRestrictionsMet decides.
				if (( ( fixedRestriction == null ) || this.context.modules.restrictions.areRestrictionsMet(fixedRestriction) )) {
					rewards.push(reward);
				}
				
			}
			
			return rewards;
		}
		
		
		public virtual object getLastSubscriptionRecordByGroup (string productId, string platform, double time) {
			return this.context.modules.subscriptions.getLastRecordByGroup(productId, platform, time);
		}
		
		
		/// <summary>
		/// Passes null as the tier argument, whereas the tier variant below passes tierLevel to the
		/// same module method.
		/// </summary>
		public virtual bool isSubscriptionFreeTrialAvailable (string subscriptionId) {
			return this.context.modules.subscriptions.isFreeTrialAvailable(subscriptionId, null);
		}
		
		
		public virtual bool isSubscriptionTierFreeTrialAvailable (string subscriptionId, int tierLevel) {
			return this.context.modules.subscriptions.isFreeTrialAvailable(subscriptionId, tierLevel);
		}
		
		
		public virtual global::haxe.root.Array getSubscriptionProducts (string subscriptionId, int tierLevel) {
			return this.context.modules.subscriptions.getSubscriptionProducts(subscriptionId, tierLevel);
		}
		
		
		public virtual bool isSubscriptionActive (string subscriptionId, double time) {
			return this.context.modules.subscriptions.isSubscriptionActiveInstanced(subscriptionId, time);
		}
		
		
		public virtual bool isTrialProduct (string productId, double time) {
			return this.context.modules.subscriptions.isTrialProduct(productId, time);
		}
		
		
		public virtual bool isSubscriptionOnPause (string subscriptionId, double time) {
			return this.context.modules.subscriptions.isSubscriptionOnPause(subscriptionId, time);
		}
		
		
		public virtual object getActiveSubscriptionTier (string subscriptionId, double time) {
			return this.context.modules.subscriptions.getActiveSubscriptionTier(subscriptionId, time);
		}
		
		
		public virtual string getActiveSubscriptionProductId (string subscriptionId, double time) {
			return this.context.modules.subscriptions.getActiveSubscriptionProductId(subscriptionId, time);
		}
		
		
		public virtual string getCurrentSubscriptionProductIdForPlatform (string subscriptionId, string platform, double time) {
			return this.context.modules.subscriptions.getCurrentSubscriptionProductIdForPlatform(subscriptionId, platform, time);
		}
		
		
		/// <summary>
		/// Builds a nested map from subscription key to feature id to a list of distinct chest ids,
		/// covering only features whose activatedFeatures definition has type "DailyGift". For each
		/// such feature, the chests come from the definition tier chosen by the player's current
		/// feature tier level at time, not from the subscription tier being iterated, and are
		/// gathered over every sender in rewardByLevel. For example, senders A {c1,c2} and B
		/// {c2,c3} give [c1,c2,c3].
		/// </summary>
		public virtual object getAllSubscriptionsDailyRewardChests (double time) {
			object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Holds the whole subscriptions definition map; its field names are iterated as
			// packName.
			object dailyRewards = this.context.defs._get(new global::haxe.root.Array(new object[]{"subscriptions"}));
			object activatedFeatures = global::haxe.lang.Runtime.getField(this.context.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures"})), "features", 316108029, true);
			int packIndex = 0;
			global::haxe.root.Array packNames = global::haxe.root.Reflect.fields(dailyRewards);
			while (( packIndex < packNames.length )) {
				string packName = global::haxe.lang.Runtime.toString(packNames.__get(packIndex));
				 ++ packIndex;
				object packChestsByFeature = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				int tierIndex = 0;
				global::haxe.root.Array tiers = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(dailyRewards, packName), "tiers", 271563025, true)) );
				while (( tierIndex < tiers.length )) {
					int featureIndex = 0;
					// The post-increment here advances tierIndex, since the tier loop has no other
					// increment.
					global::haxe.root.Array featureIds = global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(tiers.__get(tierIndex++), "features", 316108029, true));
					while (( featureIndex < featureIds.length )) {
						string featureId = global::haxe.lang.Runtime.toString(featureIds.__get(featureIndex));
						 ++ featureIndex;
						// Features of any other type are skipped and get no entry in the pack.
						if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(activatedFeatures, featureId), "type", 1292432058, true)) != "DailyGift") {
							continue;
						}
						
						global::haxe.root.Array chestsIds = new global::haxe.root.Array(new object[]{});
						int tierLevel = this.context.modules.activatedFeatures.getFeatureTierLevel(featureId, time);
						// The feature tier is picked by getFeatureTierLevel, and rewardByLevel
						// maps sender ids to objects that may hold a chests map.
						object chestsBySender = global::haxe.lang.Runtime.getField(( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_DailyGiftDef(global::haxe.root.Reflect.field(activatedFeatures, featureId)), "tiers", 271563025, true)) ).__get(tierLevel), "rewardByLevel", 710315134, true);
						int senderIndex = 0;
						global::haxe.root.Array senderIds = global::haxe.root.Reflect.fields(chestsBySender);
						while (( senderIndex < senderIds.length )) {
							string senderId = global::haxe.lang.Runtime.toString(senderIds.__get(senderIndex));
							 ++ senderIndex;
							object senderChests = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(chestsBySender, senderId), "chests", 974865042, true);
							// A sender without a chests field contributes nothing.
							if (senderChests != null) {
								int chestIndex = 0;
								global::haxe.root.Array chestKeys = global::haxe.root.Reflect.fields(senderChests);
								while (( chestIndex < chestKeys.length )) {
									string chestId = global::haxe.lang.Runtime.toString(chestKeys.__get(chestIndex));
									 ++ chestIndex;
									// The indexOf check removes duplicates across senders while
									// keeping first-seen order.
									if (( chestsIds.indexOf(chestId, null) == -1 )) {
										chestsIds.push(chestId);
									}
									
								}
								
							}
							
						}
						
						// setField replaces any entry already stored for this feature id in the
						// pack.
						global::haxe.root.Reflect.setField(packChestsByFeature, featureId, chestsIds);
					}
					
				}
				
				// Every subscription key gets an entry, which is an empty object when it has no
				// DailyGift features.
				global::haxe.root.Reflect.setField(result, packName, packChestsByFeature);
			}
			
			return result;
		}
		
		
		public virtual bool isActivatedFeatureActive (string featureId, double time) {
			return this.context.modules.activatedFeatures.isFeatureActive(featureId, time);
		}
		
		
		public virtual int getActivatedFeatureTierLevel (string featureId, double time) {
			return this.context.modules.activatedFeatures.getFeatureTierLevel(featureId, time);
		}
		
		
		public virtual bool isSubscriptionAvailable (string subscriptionId) {
			return this.context.modules.subscriptions.isSubscriptionAvailable(subscriptionId);
		}
		
		
		public virtual object getRentableHeroRemainingUnlockTime (int heroId, double time) {
			return this.context.modules.heroes.getRentableHeroRemainingUnlockTime(heroId, time);
		}
		
		
		public virtual object getOwnerRentableHeroRemainingUnlockTime (int heroId, double time) {
			return this.context.modules.heroes.getOwnerRentableHeroRemainingUnlockTime(heroId, time);
		}
		
		
		public virtual bool isHeroAvailable (int heroId, double time) {
			return this.context.modules.heroes.isHeroAvailable(heroId, time);
		}
		
		
		public virtual bool hasAvailableFeatureWithType (string type) {
			return this.context.modules.activatedFeatures.hasAvailableFeatureWithType(type);
		}
		
		
		public virtual string getPausedSubscriptionPlatform (string subscriptionId, double time) {
			return this.context.modules.subscriptions.getPausedSubscriptionPlatform(subscriptionId, time);
		}
		
		
		public virtual global::haxe.root.Array getCurrentSubscriptionPlatforms (string subscriptionId, double time) {
			return this.context.modules.subscriptions.getCurrentSubscriptionPlatforms(subscriptionId, time);
		}
		
		
		public virtual string getPausedSubscriptionPeriod (string subscriptionId, double time) {
			return this.context.modules.subscriptions.getPausedSubscriptionPeriod(subscriptionId, time);
		}
		
		
		public virtual int getPausedSubscriptionTierLevel (string subscriptionId, double time) {
			return this.context.modules.subscriptions.getPausedSubscriptionTierLevel(subscriptionId, time);
		}
		
		
		public virtual global::haxe.root.Array getActivatedFeatureRentableHeroes (string featureId) {
			return this.context.modules.rentableHeroesGranter.getRentableHeroesInFeature(featureId);
		}
		
		
		public virtual global::haxe.root.Array getAllAvailableFeaturesWithType (string type) {
			return this.context.modules.activatedFeatures.getAllAvailableFeatureWithType(type);
		}
		
		
		public virtual object getLowestTierWithRentableHero (string featureId, string heroDefId) {
			return this.context.modules.rentableHeroesGranter.getLowestTierWithRentableHero(featureId, heroDefId);
		}
		
		
		public virtual object getRentableHeroStateId (string heroDefId) {
			return this.context.modules.heroes.getRentableHeroStateId(heroDefId);
		}
		
		
		/// <summary>
		/// Returns unlockDelay divided by a factor. unlockDelay is
		/// heroes[heroDefId].rentable.unlockDelay; the factor is the value stored under heroDefId
		/// in the heroes map of the feature's tier. That tier index is read from the subscription
		/// tier's features map under featureId. For example, an unlockDelay of 3600 with a factor
		/// of 2 gives 1800. The method throws when the hero definition, the feature definition or
		/// the rentable block is missing.
		/// </summary>
		public virtual double getRentableHeroUnlockTime (string heroDefId, string featureId, string subscriptionId, int subscriptionTier) {
			object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId}));
			if (heroDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:1410: characters 23-65)");
			}
			
			object tierDef = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.context.defs._get(new global::haxe.root.Array(new object[]{"subscriptions"})), subscriptionId), "tiers", 271563025, true)) ).__get(subscriptionTier);
			object featureDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", featureId}));
			if (featureDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:1414: characters 26-88)");
			}
			
			// The feature definition's tier is selected by the number that the subscription tier
			// assigns to featureId, so the subscription tier decides which rent tier applies.
			object rentableHeroesFeatureDef = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_HeroRentDef(featureDef), "tiers", 271563025, true)) ).__get(global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(tierDef, "features", 316108029, true), featureId)));
			object heroesPlaceholder = global::haxe.lang.Runtime.getField(heroDef, "rentable", 1720980691, true);
			if (heroesPlaceholder != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:1417: characters 16-39)");
			}
			
			double unlockDelay = global::haxe.lang.Runtime.getField_f(heroesPlaceholder, "unlockDelay", 397352479, true);
			object defHeroesPlaceholders = global::haxe.lang.Runtime.getField(rentableHeroesFeatureDef, "heroes", 138740456, true);
			// Reads the hero's factor from the feature tier's heroes map as a double.
			double timeSubscriptionDecreasesUnlockTime = global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(defHeroesPlaceholders, heroDefId));
			return ( unlockDelay / timeSubscriptionDecreasesUnlockTime );
		}
		
	}
}
