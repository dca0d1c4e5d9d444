/*
 * Exposes the stored state of a player object through protected accessors, each of which is a
 * single statement returning its backing field, with no computation, check or side effect. No
 * field is assigned in these methods, so they can be called in any order and any number of times
 * without changing state. Being protected, they are reachable only from this class and types
 * derived from it. Results of reference type, such as the arrays, are the very instances the
 * object holds, so a caller that edits them edits the player's state.
 */
using System;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
#pragma warning disable 109

namespace lanvetor.rambo.gameData {
    public partial class PlayerData : IDispatcher {
        /// <summary>
        /// Nullable&lt;bool&gt; has three states: null, true or false. A caller must test HasValue,
        /// or compare with true, before reading Value, because reading Value on null throws
        /// InvalidOperationException.
        /// </summary>
        protected Nullable<bool> _get_isTermsOfUseAccepted() {
            return this._isTermsOfUseAccepted;
        }

        protected BattleResult _get_lastBattleResult() {
            return this._lastBattleResult;
        }

        protected Nullable<int> _get_lastClanWarId() {
            return this._lastClanWarId;
        }

        /// <summary>
        /// The result is null whenever the field holds no value; no default time is filled in here.
        /// </summary>
        protected Nullable<double> _get_lastEventActivity() {
            return this._lastEventActivity;
        }

        protected Nullable<int> _get_lastHeroId() {
            return this._lastHeroId;
        }

        /// <summary>
        /// In these dictionary types the third type argument is Nullable of the value type when
        /// values are int, bool or double, and is the value type itself when values are classes
        /// such as ResearchItem. The same pattern holds for every dictionary getter in this file.
        /// </summary>
        protected DispatchingDictionary<string, int, Nullable<int>> _get_levels() {
            return this._levels;
        }

        protected LotteryDataDef _get_lotteryData() {
            return this._lotteryData;
        }

        protected LayoutData _get_mapLayouts() {
            return this._mapLayouts;
        }

        protected PlayerData_matchmakingCooldownedIds _get_matchmakingCooldownedIds() {
            return this._matchmakingCooldownedIds;
        }

        /// <summary>
        /// Both the string and its data object come straight from their fields, and nothing here
        /// keeps the two in step with each other.
        /// </summary>
        protected string _get_maxIapPurchased() {
            return this._maxIapPurchased;
        }

        protected IapPurchasedPriceData _get_maxIapPurchasedData() {
            return this._maxIapPurchasedData;
        }

        protected DispatchingDictionary<string, ResearchItem, ResearchItem> _get_mines() {
            return this._mines;
        }

        protected DispatchingDictionary<string, MiniGameData, MiniGameData> _get_miniGames() {
            return this._miniGames;
        }

        protected MissionsData _get_missions() {
            return this._missions;
        }

        protected Nullable<int> _get_moneySpentIapPurchased() {
            return this._moneySpentIapPurchased;
        }

        protected DispatchingDictionary<int, NpcChainEventReward, NpcChainEventReward> _get_npcChainRewards() {
            return this._npcChainRewards;
        }

        protected DispatchingDictionary<string, NpcChainScore, NpcChainScore> _get_npcChainScores() {
            return this._npcChainScores;
        }

        protected DispatchingDictionary<string, ChainEvent, ChainEvent> _get_npcChains() {
            return this._npcChains;
        }

        protected OffersData _get_offers() {
            return this._offers;
        }

        /// <summary>
        /// Arrays are reference types, so this returns the stored array itself rather than a copy.
        /// Writing to an element, for example result[0] = other, changes what later calls return.
        /// </summary>
        protected OpenChestResultInfo[] _get_openChestResults() {
            return this._openChestResults;
        }

        protected PlayerData_options _get_options() {
            return this._options;
        }

        protected DispatchingDictionary<int, PendingPaymentData, PendingPaymentData> _get_pendingPayments() {
            return this._pendingPayments;
        }

        protected Nullable<bool> _get_pendingSubscriptionPayment() {
            return this._pendingSubscriptionPayment;
        }

        protected PiggyBankData _get_piggyBank() {
            return this._piggyBank;
        }

        protected Player _get_player() {
            return this._player;
        }

        protected Nullable<double> _get_previousSessionStartTime() {
            return this._previousSessionStartTime;
        }

        protected string _get_primaryLocation() {
            return this._primaryLocation;
        }

        protected string _get_primaryMap() {
            return this._primaryMap;
        }

        /// <summary>
        /// Unlike the nullable timestamps beside it, this is a plain double, so it cannot be null.
        /// A caller therefore has no null state to tell a missing seed from a seed of 0.
        /// </summary>
        protected double _get_randomSeed() {
            return this._randomSeed;
        }

        /// <summary>
        /// Like the other Nullable&lt;int&gt; counters, this returns null rather than 0 when no
        /// value is held, so arithmetic on it such as result + 1 also gives null.
        /// </summary>
        protected Nullable<int> _get_realSpent() {
            return this._realSpent;
        }

        protected Nullable<double> _get_recentIapPurchasedTime() {
            return this._recentIapPurchasedTime;
        }

        protected double _get_registerDate() {
            return this._registerDate;
        }

        protected DispatchingDictionary<int, SubscriptionPaymentData, SubscriptionPaymentData> _get_registeredSubscriptionPayments() {
            return this._registeredSubscriptionPayments;
        }

        protected DispatchingDictionary<string, int, Nullable<int>> _get_reputation() {
            return this._reputation;
        }

        protected DispatchingDictionary<string, int, Nullable<int>> _get_resourceLimits() {
            return this._resourceLimits;
        }

        protected ResourceSaleData _get_resourceSale() {
            return this._resourceSale;
        }

        protected Nullable<double> _get_resourceSaleCooldown() {
            return this._resourceSaleCooldown;
        }

        protected DispatchingDictionary<string, int, Nullable<int>> _get_resourceSalePickupRes() {
            return this._resourceSalePickupRes;
        }

        protected DispatchingDictionary<string, int, Nullable<int>> _get_resourcesRate() {
            return this._resourcesRate;
        }

        protected RestorableResourcesData _get_restorableResources() {
            return this._restorableResources;
        }

        protected RewardedVideoData _get_rewardedVideoData() {
            return this._rewardedVideoData;
        }

        protected Nullable<int> _get_sacrificedHeroesCount() {
            return this._sacrificedHeroesCount;
        }

        protected DispatchingDictionary<string, SaleData, SaleData> _get_sales() {
            return this._sales;
        }

        protected ActivitiesSchedulerData _get_scheduledActivities() {
            return this._scheduledActivities;
        }

        /// <summary>
        /// Session numbers are a plain int here but Nullable&lt;int&gt; in
        /// _get_tutorDoneSessionNumber. Comparing the two lifts the comparison to nullable, and it
        /// yields false whenever the tutorial value is null.
        /// </summary>
        protected int _get_sessionNumber() {
            return this._sessionNumber;
        }

        protected double _get_sessionStartTime() {
            return this._sessionStartTime;
        }

        protected DispatchingDictionary<int, Squad, Squad> _get_squads() {
            return this._squads;
        }

        protected DispatchingDictionary<string, Statue, Statue> _get_statues() {
            return this._statues;
        }

        protected DispatchingDictionary<string, SubscriptionData, SubscriptionData> _get_subscriptions() {
            return this._subscriptions;
        }

        /// <summary>
        /// This is a two-level lookup: the outer string key selects an inner dictionary, and that
        /// inner dictionary maps string keys to OfferData. A caller has to get both levels to reach
        /// an offer, and the outer entry may be absent.
        /// </summary>
        protected DispatchingDictionary<string, DispatchingDictionary<string, OfferData, OfferData>, DispatchingDictionary<string, OfferData, OfferData>> _get_tempIapOffers() {
            return this._tempIapOffers;
        }

        protected ProductSaleType _get_tempIapSale() {
            return this._tempIapSale;
        }

        protected Tournament _get_tournament() {
            return this._tournament;
        }

        protected DispatchingDictionary<string, TroopTemplate, TroopTemplate> _get_troopsTemplates() {
            return this._troopsTemplates;
        }

        protected Nullable<int> _get_tutorDoneSessionNumber() {
            return this._tutorDoneSessionNumber;
        }

        protected Nullable<int> _get_tutorialBattleCnt() {
            return this._tutorialBattleCnt;
        }

        protected string _get_tutorialCapturedCellId() {
            return this._tutorialCapturedCellId;
        }

        protected DispatchingDictionary<string, int, Nullable<int>> _get_tutorialSessionListeners() {
            return this._tutorialSessionListeners;
        }

        protected string _get_tutorialStage() {
            return this._tutorialStage;
        }

        /// <summary>
        /// The queue array is returned by reference, like the array from _get_openChestResults, so
        /// reordering or overwriting its entries changes the stored queue.
        /// </summary>
        protected string[] _get_tutorialStageQueue() {
            return this._tutorialStageQueue;
        }

        /// <summary>
        /// Values are bool, with Nullable&lt;bool&gt; as the third type argument, following the
        /// pattern of the int and double dictionaries.
        /// </summary>
        protected DispatchingDictionary<string, bool, Nullable<bool>> _get_tutorialStagesDone() {
            return this._tutorialStagesDone;
        }

        protected Nullable<double> _get_tzOffset() {
            return this._tzOffset;
        }

        /// <summary>
        /// Mutator values are double, so this follows the Nullable&lt;double&gt; pattern of the
        /// other value-typed dictionaries.
        /// </summary>
        protected DispatchingDictionary<string, double, Nullable<double>> _get_unitMutators() {
            return this._unitMutators;
        }

        protected DispatchingDictionary<string, ResearchItem, ResearchItem> _get_units() {
            return this._units;
        }

        /// <summary>
        /// Strings are immutable, so returning the field directly cannot let a caller alter the
        /// stored id. The result may still be null when the field is unset.
        /// </summary>
        protected string _get_userId() {
            return this._userId;
        }

    }
}
